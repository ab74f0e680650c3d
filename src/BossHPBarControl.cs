/*
 * Draws a boss health display split into stacked bars of fixed size. UpdateBossBar turns current
 * HP into a count of full bars plus a fraction. Each frame, Update lets a trailing back bar drain
 * toward that point, refilling it and counting down once per bar lost. InitBoosBar must run before
 * UpdateBossBar because it sets the HP per bar and shows the hidden root. EnemyProperty calls
 * InitBoosBar when a boss starts and UpdateBossBar on each hit.
 */
using UnityEngine;

public class BossHPBarControl : MonoBehaviour {
	public GameObject ShowGa;
	public Color[] BarColorList;			/*条可用颜色*/
	public UIProgressBar HPBar;				/*游戏中生命条*/
	public UIProgressBar HPBarBack;			/*背景生命条*/
	public UIProgressBar HPBarBackShade;	/*背景生命条阴影*/
	public UISprite HPBackSprite;			/*生命背景条*/
	public UISprite HPBackSpriteShade;		/*生命背景阴影*/
	public UILabel HPLabel;					/*生命条数据*/
	public UILabel BossName;				/*Boss名字*/
	/// <summary>
	/// Drain rate of the back bar in fill units per second; Update overwrites it every frame from
	/// the gap in bar counts.
	/// </summary>
	public float BarBackReduceSpeed = 0.1f;	/*当前速度*/
	
	public int OneInBarHPQuantity;			/*生命条对应生命血量*/
	private int atHPColorIndex;				/*当前HpBar集合索引*/
	private int atBackHPColorIndex;			/*当前BackHpBar集合索引*/
	private int atSpriteHPColorIndex;		/*当前SpriteBackHpBar集合索引*/
	public int atHPQuantity;				/*当前HP血量*/
	public int atBackHPQuantity;			/*当前背景血量*/

	/// <summary>
	/// Wraps a bar count into BarColorList, so the list needs at least one colour, and a negative
	/// value picks the last colour: with five colours, 7 gives 2 and -1 gives 4.
	/// </summary>
	public int AtHpColorIndex{
		get{
			return atHPColorIndex;
		}
		set{
			if(value < 0)
			{
				value = BarColorList.Length - 1;
			}
			value = value % BarColorList.Length;
			atHPColorIndex = value;
		}
	}

	public int AtBackHpColorIndex{
		get{
			return atBackHPColorIndex;
		}
		
		set{
			if(value < 0)
			{
				value = BarColorList.Length - 1;
			}
			value = value % BarColorList.Length;
			atBackHPColorIndex = value;
		}
	}
	
	public int AtSpriteHPColorIndex{
		get{
			return atSpriteHPColorIndex;
		}
		
		set{
			if(value < 0)
			{
				value = BarColorList.Length - 1;
			}
			value = value % BarColorList.Length;
			atSpriteHPColorIndex = value;
		}
	}

	void Start () {
		ShowGa.SetActive (false);
	}
	
	/*根据传入的值得到血量显示*/
	void Update () {
		HPBarBackShade.value = HPBarBack.value;

		AtHpColorIndex = atHPQuantity;
		AtBackHpColorIndex = atBackHPQuantity;
		// One colour behind the back bar, so the sprite under it shows the next bar down; a back
		// index of 0 wraps to the last colour.
		AtSpriteHPColorIndex = AtBackHpColorIndex - 1;

		if ((HPBar.value < HPBarBack.value) || (atBackHPQuantity > atHPQuantity)) {
			HPBarBack.value -= Time.deltaTime * BarBackReduceSpeed;
			// Refills only while whole bars remain to drain, so the back count steps down once per
			// emptied bar until it meets atHPQuantity.
			if (HPBarBack.value < 0.01f && atBackHPQuantity != 0 && atBackHPQuantity > atHPQuantity) {
					HPBarBack.value = 1;
					atBackHPQuantity--;
				}
				}

		HPBar.foregroundWidget.color = BarColorList [AtHpColorIndex];
		HPBarBack.foregroundWidget.color = BarColorList [AtBackHpColorIndex];
		HPBackSprite.color = BarColorList [AtSpriteHPColorIndex];

		// While bars remain to drain, the back bar, its shade and the two background sprites move
		// from depths 1 to 4 up to 5 to 8.
		HPBarBack.foregroundWidget.depth = atBackHPQuantity > atHPQuantity ? 7 : 3;
		HPBarBackShade.foregroundWidget.depth = atBackHPQuantity > atHPQuantity ? 8 : 4;
		HPBackSprite.depth = atBackHPQuantity > atHPQuantity ? 5 : 1;
		HPBackSpriteShade.depth = atBackHPQuantity > atHPQuantity ? 6 : 2;

		if (atBackHPQuantity == 0) {
						HPBackSprite.color = new Color (0, 0, 0, 0);
				}
		// The dark shade shows only while more than one whole bar separates the two counts.
		HPBackSpriteShade.color = (Mathf.Abs(atHPQuantity - atBackHPQuantity) > 1 ? new Color(0 , 0 , 0 , 0.8f) : new Color(0 , 0 , 0 , 0));

		HPLabel.text = "X" + atBackHPQuantity.ToString();

		int hpLaterBack = Mathf.Abs (atHPQuantity - atBackHPQuantity);
		if (hpLaterBack == 0) {
				BarBackReduceSpeed = 0.1f;
				}
		// Later checks override earlier ones: a gap of 12 bars ends at 2, a gap of 3 at 1, and
		// with no gap the speed is 1 only if the front bar is empty.
		if ((hpLaterBack >= 1 || (hpLaterBack == 0 && HPBar.value == 0))) {
				BarBackReduceSpeed = 1f;
				}
		if (hpLaterBack >= 5) {
				BarBackReduceSpeed = 1.5f;
				}
		if (hpLaterBack >= 10) {
				BarBackReduceSpeed = 2f;
				}
		if (hpLaterBack >= 15) {
				BarBackReduceSpeed = 3f;
				}
		if (hpLaterBack >= 20) {
				BarBackReduceSpeed = 4f;
				}
		
		HPBar.foregroundWidget.gameObject.SetActive(HPBar.value == 0 ? false : true);
		HPBarBack.foregroundWidget.gameObject.SetActive(HPBarBack.value == 0 ? false : true);
		HPBarBackShade.foregroundWidget.gameObject.SetActive(HPBarBackShade.value == 0 ? false : true);
	}

	/*更新boss信息*/
	public void UpdateBossBar(int curHP , int maxHP)
	{
		// With 6900 HP per bar, 15000 HP gives 2 full bars and a fill of 1200/6900, about 0.17.
		HPBar.value = (float)(curHP % OneInBarHPQuantity) / (float)OneInBarHPQuantity;
		atHPQuantity = curHP / OneInBarHPQuantity;			
	}

	/*初始化boss血量*/
	public void InitBoosBar(int curHP , int maxHP , string bossName , int level)
	{
		BossName.text = "Boss：LV." + level.ToString ();
		switch (level) {
		case 1:
				OneInBarHPQuantity = 500;break;
		case 2:
				OneInBarHPQuantity = 800;break;
		default:
				OneInBarHPQuantity = 5000;break;
		}
		// Bar size comes from max HP and level: maxHP 12000 at level 2 gives 12000/2*1.2-300 =
		// 6900 HP per bar.
		OneInBarHPQuantity = (int)((float)maxHP /(float)level * 1.2f) - 300;
		HPLabel.text = "X" + (curHP / OneInBarHPQuantity).ToString();
		HPBar.value = (float)(curHP % OneInBarHPQuantity) / (float)OneInBarHPQuantity;
		HPBarBack.value = HPBar.value;
		atHPQuantity = curHP / OneInBarHPQuantity;
		atBackHPQuantity = atHPQuantity;
		ShowGa.gameObject.SetActive (true);
	}
}
