/*
 * Handles a dropped pickup that waits until the character's transform is within 0.15 units on x
 * and y, then applies its effect once. Equipment goes into the knapsack, HP or MP is restored up
 * to the maximum, and a ticket becomes a prop. InitGoods sets the label, icon and kind, and
 * dropEquip must be filled before an equipment pickup. After pickup the object plays its animation
 * and is destroyed after 0.8 s. Until then Update counts down playerDropEffectDelayTime before
 * enabling DropEffectGa.
 */
using UnityEngine;

public class DropGoods : MonoBehaviour {

	public UILabel GoodsName;
	public UISprite GoodsIconSpriteName;
	public Animation DropAnim;
	public GameObject DropEffectGa;
	public float playerDropEffectDelayTime;
	private DropGoodsEnum myDropGood;
	
	private Transform AtCharacterPosi;
    private CharacterKnapsack myKnapsack;
	private CharacterControl myControl;
	
	private float tempDropEffectTime;
	private bool isDrop;
	private bool isInfo;
	
	[HideInInspector]
	public Equip dropEquip=new Equip();//临时保存掉落装备数据
	
	// Use this for initialization
	void Start () {
        // Objects are found by scene name. If either object is missing, GetComponent on the null
        // result throws here.
        myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
		myControl=GameObject.Find("CharacterControl").GetComponent<CharacterControl>();
		AtCharacterPosi=GameObject.Find("CharacterControl").GetComponent<CharacterControl>().AtCharacterPrefab.transform;
 	}
	
	/// <summary>
	/// The name is converted before display. The null checks let prefabs without a label or icon
	/// use this overload.
	/// </summary>
	public void InitGoods(string goodsName,string goodsIconSpriteName,Color goodsColor,DropGoodsEnum dropgood)
	{
		if(GoodsName!=null)
		{
			GoodsName.text= ConvertNameItem.Instance.ConverAll(goodsName);
		}
		if(GoodsName!=null)
		{
			GoodsName.color=goodsColor;
		}
		if(GoodsIconSpriteName!=null)
		{
			GoodsIconSpriteName.spriteName=goodsIconSpriteName;
		}
		myDropGood=dropgood;
	}
	
	public void InitGoods(DropGoodsEnum dropgood)
	{
		myDropGood=dropgood;
	}
	
	// Update is called once per frame
	void Update () {
		JumpDrop();
	}
	
	void JumpDrop()
	{
		// Only x and y are compared, so differences in z never block pickup. isDrop makes the
		// effect apply at most once.
		if(!isDrop&&Vector2.Distance(new Vector2(transform.position.x,transform.position.y),new Vector2(AtCharacterPosi.position.x,AtCharacterPosi.position.y))<=0.15f)
		{
			//容错处理
			if(myDropGood==DropGoodsEnum.Equip)
			{
                // While the bag is full, the message is sent once. isInfo is reset in the else
                // branch when the character leaves range, so a later approach warns again.
                if (!myKnapsack.IsKnapsackVolume(dropEquip.EquipType))
				{
					if(!isInfo)
					{ 
					 	Messenger.Broadcast<string>( "AddInfo","Backpack is full，Pickup failed");
					}
					isInfo=true;
					return;
				}
			}
			
			tempDropEffectTime=playerDropEffectDelayTime;
			DropAnim.Play();
			// Update keeps running during the 0.8 s delay. The isDrop flag stops a second pickup
			// in that time.
			Destroy(gameObject,0.8f);
			if(!isDrop)
			{
				switch(myDropGood)
				{
					case DropGoodsEnum.Equip:
						 myKnapsack.AddEquip(dropEquip);
					 	Messenger.Broadcast<string>( "AddInfo","Picked up "+ConvertNameItem.Instance.ConverAll(dropEquip.EquipName)+ " equipment");
						 Camera.main.audio.PlayOneShot(Resources.Load("Sound/按钮/捡起小东西") as AudioClip);
					break;
					case DropGoodsEnum.HP:
						// The heal is 15–30% of MaxHp, truncated, then clamped to the missing
						// amount. Example: MaxHp 200, CurHp 180, roll 0.2 gives 40, which exceeds
						// 200, so hp becomes 20.
						int hp=(int) ( myControl.myC_property.C_property.MaxHp*Random.Range(0.15f,0.3f));
						if(hp+myControl.myC_property.C_property.CurHp>myControl.myC_property.C_property.MaxHp)
						{
							hp=myControl.myC_property.C_property.MaxHp-myControl.myC_property.C_property.CurHp;
						}
						myControl.AddHP(hp);
					 	Messenger.Broadcast<string>( "AddInfo","Picked up Healing salve");
						 myControl.myC_hdTextControl.InstanceText("+"+hp.ToString(),Color.red);
						 Camera.main.audio.PlayOneShot(Resources.Load("Sound/按钮/恢复血") as AudioClip,0.5f);
					break;
					case DropGoodsEnum.MP:
						// Same clamping as HP, with a 20–35% roll on MaxMp.
						int mp=(int) (myControl.myC_property.C_property.MaxMp*Random.Range(0.2f,0.35f));
						if(mp+myControl.myC_property.C_property.CurMp>myControl.myC_property.C_property.MaxMp)
						{
							mp=myControl.myC_property.C_property.MaxMp-myControl.myC_property.C_property.CurMp;
						}
						myControl.AddMP(mp);
					 	Messenger.Broadcast<string>( "AddInfo","Picked up Mana bottle ");
						 myControl.myC_hdTextControl.InstanceText("+"+mp.ToString(),Color.blue);
						 Camera.main.audio.PlayOneShot(Resources.Load("Sound/按钮/恢复魔") as AudioClip);
					break;
					case DropGoodsEnum.Ticket:
						 myKnapsack.AddProp(PropEnum.Ticket);
						 Camera.main.audio.PlayOneShot(Resources.Load("Sound/按钮/捡起小东西") as AudioClip);
					break;
				}	
			}
			isDrop=true;	
		}
		else
		{
			isInfo=false;	
		}
		
		if(isDrop)
		{
			// The countdown starts from the value set at pickup. Example: a delay of 0.3 enables
			// the effect about 0.3 s after pickup.
			tempDropEffectTime-=Time.deltaTime;
			if(tempDropEffectTime<=0&&DropEffectGa!=null)
			{
				DropEffectGa.SetActive(true);
			}
		}
	}
}
