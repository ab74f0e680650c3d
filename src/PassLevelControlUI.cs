/*
 * Handles the end of a won level: PassLevel saves progress and starts a slow-motion phase, then
 * Update counts down a delay, shows the card panel and runs a return timer. Common cards cost
 * nothing and advanced cards cost gold; each flip rolls gold or a random equipment item for the
 * character's level and writes it into the icon and name slots of the card index set by the
 * Common/Advanced handlers. When the timer ends, common card 0 is flipped if none was, then after
 * 1.2 s the panel hides and the return-to-town button appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PassLevelControlUI : MonoBehaviour
{
    public GameObject FanPaiGa;             /// 抽卡界面
    public GameObject BoxCollideShadeCommon;    /// 普通抽卡碰撞体遮罩
    public GameObject BoxCollideShadeAdvanced;  /// 高级抽卡碰撞体遮罩
    public GameObject ReturnTownGa;         /// 返回主城按钮
    public UISprite[] CommonGoodsIcon;      /// 普通抽卡物品的图片
    public UISprite[] AdvancedGoodsIcon;    /// 高级抽卡物品的图片
    public UILabel[] CommonGoodsName;       /// 普通抽卡物品的名字
    public UILabel[] AdvancedGoodsName;     /// 高级抽卡物品的名字
    public UILabel[] AdvancedGoldLab;       /// 高级抽卡消耗金币的数量显示
    public UIPlayTween DefaultCommonPai;
    public UILabel SurplusTimeLabel;

    public float TimeScale = 0.2f;               /// 过关减速时间倍率
    public float FanPaiDelayTime;           /// 过卡延迟时间
    public float SurplusTime;               /// 返回主城倒计时
    public float SlowSpeedTimeS;            /// 过关抽卡减速时间

    private ScreenDataControl myScreenData;

    private int FanPanCommonIndex;              /// 获取是哪一张抽卡模型
    private int FanPanAdvancedIndex;            /// 获取是哪一张抽卡模型
    private CharacterKnapsack myKnapsack;       /// 角色背包的脚本
    private CharacterProperty myC_property;     /// 角色属性脚本
    private float atSurplusTime;                /// 返回主城剩余倒计时
    private float atSlowSpeedTimeS;             /// 过关抽卡减速时间
    private float atFanPaiDelayTime;            /// 过卡延迟时间
    private bool isFanPai;                      /// 是否过关了
    private bool isCommonFanPai;                     /// 判断玩家是否点击了普通抽卡以后自动播放动画

    // Use this for initialization
    void Start ()
    {
        myScreenData = GameObject.Find("_InitCharacter").GetComponent<ScreenDataControl>();
        myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
        myC_property = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();

        for (int i = 0; i < AdvancedGoldLab.Length; i++)
        { AdvancedGoldLab[i].text = "Cost " + (myC_property.C_property.Level * 150 + 200).ToString() + " gold"; }

        FanPaiGa.SetActive(false);
        ReturnTownGa.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (atSurplusTime > 0)
        {
            // The cast truncates, so 4.7 seconds left shows "4S".
            SurplusTimeLabel.text = "Remaining time：" + ((int)atSurplusTime).ToString() + "S";     /// 显示倒计时
            atSurplusTime -= Time.deltaTime;
            if (atSurplusTime <= 0)
            {
                // isCommonFanPai is set by FanPaiCommon, so a manual common flip suppresses this
                // automatic one.
                if (!isCommonFanPai) { DefaultCommonPai.Play(true); Common1(); }
                StartCoroutine(WaitSetActive(1.2f, FanPaiGa, false));
                StartCoroutine(WaitSetActive(1.2f, ReturnTownGa, true));
                FanPaiGa.GetComponent<UIPlayTween>().Play(false);
            }
        }
        // Time.deltaTime is scaled, so with TimeScale 0.2 and SlowSpeedTimeS 1 the slow phase
        // lasts about 5 real seconds.
        if (atSlowSpeedTimeS > 0) { Time.timeScale = TimeScale; atSlowSpeedTimeS -= Time.deltaTime; }
        // Needs the slow timer strictly below zero; isFanPai limits this branch to once per win,
        // and timeScale is forced back to 1 on every frame of the delay.
        if (atSlowSpeedTimeS < 0 && isFanPai)
        {            
            if (atFanPaiDelayTime > 0) { atFanPaiDelayTime -= Time.deltaTime; }            
            // Clearing isFanPai ends the delay phase; from the next frame the countdown branch
            // above runs.
            if (atFanPaiDelayTime <= 0) { atSurplusTime = SurplusTime; isFanPai = false; FanPaiGa.SetActive(true); }
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// 在战斗中胜利时候触发的方法
    /// </summary>
	public void PassLevel()
	{
        Debug.Log("Win");
        AdmobControl.Instance.showInterstitial();

        // Stored progress is read once, so the checks below compare against pre-win values even
        // after earlier writes in this method.
        int PlayerPrePassBigLevel = PlayerPrefs.GetInt("PassBigLevel", 1);
        int PlayerPrePassLittleLevel = PlayerPrefs.GetInt("PassLittleLevel", 0);

        // Progress only moves forward: stored (2, 3) and a win at (2, 4) sets little to 4; a win
        // at (3, 1) sets (3, 1); a win at (1, 9) changes nothing.
        if (myScreenData.atBigLevelIndex > PlayerPrePassBigLevel)
        {
            PlayerPrefs.SetInt("PassBigLevel", myScreenData.atBigLevelIndex);
            PlayerPrefs.SetInt("PassLittleLevel", myScreenData.atLittleLevelIndex);
        }

        if (myScreenData.atBigLevelIndex == PlayerPrePassBigLevel && myScreenData.atLittleLevelIndex > PlayerPrePassLittleLevel)
        {
            PlayerPrefs.SetInt("PassLittleLevel", myScreenData.atLittleLevelIndex);
        }

        // Clearing the last little level of the stored big level opens (big + 1, 0), except on the
        // final big level; e.g. winning (2, 9) when big level 2 has 9 gives (3, 0), overwriting
        // the little value set just above.
        if (myScreenData.atBigLevelIndex == PlayerPrePassBigLevel &&
            myScreenData.atLittleLevelIndex == myScreenData.RetuenLittleSize(PlayerPrePassBigLevel) 
            && myScreenData.atBigLevelIndex != myScreenData.MaxPassBigLevelSize)
        {
            PlayerPrefs.SetInt("PassBigLevel", (myScreenData.atBigLevelIndex + 1));
            PlayerPrefs.SetInt("PassLittleLevel", 0);
        }
            
        // Arms Update's slow-motion, delay and card-panel sequence.
        isFanPai = true;
        atSlowSpeedTimeS = SlowSpeedTimeS;
        atFanPaiDelayTime = FanPaiDelayTime;
    }

    #region 普通抽卡碰撞体

    /// <summary>
    /// Each card handler records which of the four slots was tapped (0–3) before flipping it.
    /// </summary>
    public void Common1()
    {
        FanPanCommonIndex = 0;
        FanPaiCommon();
    }
    public void Common2()
    {
        FanPanCommonIndex = 1;
        FanPaiCommon();
    }
    public void Common3()
    {
        FanPanCommonIndex = 2;
        FanPaiCommon();
    }
    public void Common4()
    {
        FanPanCommonIndex = 3;
        FanPaiCommon();
    }
    #endregion

    #region 高级抽卡碰撞体
    public void Advanced1()
    {
        FanPanAdvancedIndex = 0;
        FanPaiAdvanced();
    }
    public void Advanced2()
    {
        FanPanAdvancedIndex = 1;
        FanPaiAdvanced();
    }
    public void Advanced3()
    {
        FanPanAdvancedIndex = 2;
        FanPaiAdvanced();
    }
    public void Advanced4()
    {
        FanPanAdvancedIndex = 3;
        FanPaiAdvanced();
    }
    #endregion

    /// <summary>
    /// 随机获取到的普通抽卡道具
    /// </summary>
    private void FanPaiCommon()
    {
        isCommonFanPai = true;
        BoxCollideShadeCommon.SetActive(true);      /// 遮罩开启      
        // Integer Random.Range excludes the upper bound, so rolls run 1..49: 1–30 (30 of 49) give
        // gold, the rest equipment.
        int RandomChance = Random.Range(1, 50);
        if (RandomChance >= 1 && RandomChance <= 30)
        {
            // The upper bound is exclusive, e.g. level 10 gives 1000..1399 gold.
            int GoldInt = Random.Range(myC_property.C_property.Level * 80 + 200, myC_property.C_property.Level * 120 + 200);
            CommonGoodsIcon[FanPanCommonIndex].spriteName = "Gold";
            CommonGoodsName[FanPanCommonIndex].text = "Gold " + GoldInt.ToString();
            myC_property.AddGold(GoldInt);
        }
        else
        {
            Equip myEquip = new Equip();
            EquipTypeEnum myType = (EquipTypeEnum)(Random.Range(0, System.Enum.GetValues(typeof(EquipTypeEnum)).Length));
            // Level is rounded down to a multiple of 5, e.g. 13 gives 10 and 4 gives 0.
            int myLevel = myC_property.C_property.Level - myC_property.C_property.Level % 5;

            EquipQualityEnum myQuality = EquipQualityEnum.White;
            Color myColor = Color.white;
            // Second roll, also 1..49: white 25, blue 22, purple 2 out of 49.
            RandomChance = Random.Range(1, 50);
            if (RandomChance >= 1 && RandomChance <= 25) { myQuality = EquipQualityEnum.White; }
            else if (RandomChance >= 26 && RandomChance <= 47) { myQuality = EquipQualityEnum.Blue; }
            else { myQuality = EquipQualityEnum.PurPle; }
            myEquip.InitEquip(myType, myLevel, myQuality);

            switch (myEquip.EquipQuality)
            {
                case EquipQualityEnum.White:
                    myColor = new Color(1, 1, 1);
                    break;
                case EquipQualityEnum.Blue:
                    myColor = new Color(0.19f, 0.39f, 1);
                    break;
                case EquipQualityEnum.PurPle:
                    myColor = new Color(0.58f, 0.24f, 1);
                    break;
            }

            CommonGoodsIcon[FanPanCommonIndex].spriteName = myEquip.EquipSpriteIconName;
            CommonGoodsName[FanPanCommonIndex].text = ConvertNameItem.Instance.ConverAll(myEquip.EquipName);
            CommonGoodsName[FanPanCommonIndex].color = myColor;
            myKnapsack.AddEquip(myEquip);
        }
    }

    /// <summary>
    /// 高级抽卡
    /// </summary>
    private void FanPaiAdvanced()
    {
        int NeededGold = myC_property.C_property.Level * 150 + 200;
        // Short gold ends the method before anything changes, so no mask appears and nothing is
        // granted.
        if (myC_property.Gold < NeededGold) { return; }
        myC_property.ReduceGold(NeededGold);
        BoxCollideShadeAdvanced.SetActive(true);
        int RandomChance = Random.Range(1, 50);
        // Gold on 1–20 (20 of 49), paid from Level*100+200 up to Level*150+199, below the card's
        // cost.
        if (RandomChance >= 1 && RandomChance <= 20)
        {
            int GoldInt = Random.Range(myC_property.C_property.Level * 100 + 200, myC_property.C_property.Level * 150 + 200);
            AdvancedGoodsIcon[FanPanAdvancedIndex].spriteName = "Gold";
            AdvancedGoodsName[FanPanAdvancedIndex].text = "Gold: " + GoldInt.ToString();
            myC_property.AddGold(GoldInt);
        }
        else
        {
            Equip myEquip = new Equip();
            EquipTypeEnum myType = (EquipTypeEnum)(Random.Range(0, System.Enum.GetValues(typeof(EquipTypeEnum)).Length));
            int myLevel = myC_property.C_property.Level - myC_property.C_property.Level % 5;

            EquipQualityEnum myQuality = EquipQualityEnum.White;
            Color myColor = Color.white;
            RandomChance = Random.Range(1, 50);
            // Better odds than the common draw: white 20, blue 23, purple 6 out of 49.
            if (RandomChance >= 1 && RandomChance <= 20) { myQuality = EquipQualityEnum.White; }
            else if (RandomChance >= 21 && RandomChance <= 43) { myQuality = EquipQualityEnum.Blue; }
            else { myQuality = EquipQualityEnum.PurPle; }
            myEquip.InitEquip(myType, myLevel, myQuality);

            switch (myEquip.EquipQuality)
            {
                case EquipQualityEnum.White:
                    myColor = new Color(1, 1, 1);
                    break;
                case EquipQualityEnum.Blue:
                    myColor = new Color(0.19f, 0.39f, 1);
                    break;
                case EquipQualityEnum.PurPle:
                    myColor = new Color(0.58f, 0.24f, 1);
                    break;
            }
            AdvancedGoodsIcon[FanPanAdvancedIndex].spriteName = myEquip.EquipSpriteIconName;
            AdvancedGoodsName[FanPanAdvancedIndex].text = ConvertNameItem.Instance.ConverAll( myEquip.EquipName);
            AdvancedGoodsName[FanPanAdvancedIndex].color = myColor;
            myKnapsack.AddEquip(myEquip);           
        }
    }

    private IEnumerator WaitSetActive (float waitTime, GameObject ga,bool state)
    {
        // WaitForSeconds runs on scaled time; when this starts, timeScale has already been set
        // back to 1.
        yield return new WaitForSeconds(waitTime);
        ga.SetActive(state);
    }
}
