/*
 * Keeps the player HUD. It shows HP and MP bars, each with a back bar that drains toward it, value
 * labels, potion counts, EXP fill, level, shortcut skill icons and floating text spawned at the
 * character. Start sets the icons from saved shortcut names, Update animates the back bars, and
 * CharacterControl calls the update methods when values change.
 */
using UnityEngine;

public class CharacterHDTextControl : MonoBehaviour {
	
	//快捷键图标(依次3个)
	public UISprite[] ShortcutsSkillIcon;
	
	//BarBack跟随Bar减少的速度
	public float BarBackReduceSpeed = 1;


	//HP条
	public UIProgressBar HPBar;
	/// <summary>
	/// When the front bar drops, this one shrinks at BarBackReduceSpeed per second; when the front
	/// rises, it snaps up to match.
	/// </summary>
	public UIProgressBar HPBarBack;
	
	//MP条
	public UIProgressBar MPBar;
	public UIProgressBar MPBarBack;
	
	//EXP条
	public UISprite EXPSprite;
	
	//等级
	public UILabel LevelLabel;
	
	//HP值
	public UILabel HPLabel;
	//MP值
	public UILabel MPLabel;
	
	
	//HP药水数量UI
	public UILabel HPCountLabel;
	//MP药水数量UI
	public UILabel MPCountLabel;
	
	//加减HP的冒泡文字
	public GameObject HDTextGa;
	
	private Transform atCharacterTransform;
	private CharacterControl myC_control;
	
	// Use this for initialization
	void Start () {
		atCharacterTransform = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>().CharacterPrefab.transform;
		myC_control = GameObject.Find("CharacterControl").GetComponent<CharacterControl>();
		
		//设置快捷键技能icon
		for(int i=0;i<ShortcutsSkillIcon.Length;i++)
		{
			// Filled slots get their icon name from the attack control's parameter lookup, and
			// empty slots are hidden.
			string skill = PlayerPrefs.GetString("Skill" + (i+1).ToString() + "IsShortcuts");
			if(skill != string.Empty)
			{
				ShortcutsSkillIcon[i].spriteName = myC_control.myC_AttackControl.ReturnParamString(myC_control.myC_property.CharacterType,skill,"图标Name") ;
			}
			else
			{
				ShortcutsSkillIcon[i].gameObject.SetActive(false);
			}
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if(HPBar.value < HPBarBack.value)
		{
			// At speed 1, a back bar at 0.8 behind a front at 0.5 takes 0.3 s; an overshoot below
			// the front is snapped back on the next frame.
			HPBarBack.value -= Time.deltaTime * BarBackReduceSpeed;
		}
		else
		{
			HPBarBack.value = HPBar.value;
		}
		
		if(MPBar.value < MPBarBack.value)
		{
			MPBarBack.value -= Time.deltaTime * BarBackReduceSpeed;
		}
		else
		{
			MPBarBack.value = MPBar.value;
		}
		
		//这个组件有BUG  当hpba.value == 0时会报错
		HPBar.foregroundWidget.gameObject.SetActive(HPBar.value == 0?false:true);
		HPBarBack.foregroundWidget.gameObject.SetActive(HPBarBack.value == 0?false:true);
		MPBar.foregroundWidget.gameObject.SetActive(MPBar.value == 0?false:true);
		MPBarBack.foregroundWidget.gameObject.SetActive(MPBarBack.value == 0?false:true);
	}
	
	public void UpdateHPBar(int atValue,int maxValue)
	{
		// The value is the current/max ratio, so 75/300 gives 0.25.
		HPBar.value = (float)atValue/(float)maxValue;
		
		HPLabel.text = atValue.ToString() + "/" + maxValue.ToString();
	}
	
	public void UpdateMPBar(int atValue,int maxValue)
	{
		MPBar.value = (float)atValue/(float)maxValue;
		
		MPLabel.text = atValue.ToString() + "/" + maxValue.ToString();
	}
	
	//更新HP计数UI
	public void UpdateHPCount(int val)
	{
		HPCountLabel.text = "X" + val.ToString();
	}
	//更新MP计数UI
	public void UpdateMPCount(int val)
	{
		MPCountLabel.text = "X" + val.ToString();
	}
	
	
	public void UpdateEXPBar(int atValue,int maxValue)
	{
		// Fill goes from 0 to 1 in the same way as the bars.
		EXPSprite.fillAmount = (float)atValue/maxValue;
	}
	
	public void UpdateLevelUI(int atValue)
	{
		LevelLabel.text = "LV." + atValue.ToString();
	}
	
	//实例冒泡文字
	public void InstanceText(string textStr,Color color)
	{
		GameObject text = Instantiate(HDTextGa,Vector3.zero,Quaternion.identity) as GameObject;
		// Placed 0.5 units above the character in its local space, then detached so the text keeps
		// its world position as the character moves.
		text.transform.parent = atCharacterTransform;
		text.transform.localPosition = new Vector3(0,0.5f,0);
		text.transform.parent = null;
		text.name = "HDText";
		
		text.GetComponent<HPTextUI>().InitHDText(textStr,color);
	}
}
