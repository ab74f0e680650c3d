/*
 * Drives level selection across two screens and a confirm window. Progress comes from PlayerPrefs
 * keys PassBigLevel (default 1) and PassLittleLevel (default 0), which
 * PassLevelControlUI.PassLevel advances after a win. A big-level button stores a 1-based index and
 * fills the second screen's icons; a little-level button stores a 1-based index and opens the
 * window, where difficulty can be stepped and LoadLevel pays any ticket cost, hands the choice to
 * ScreenDataControl and loads the game scene. The button handlers only set fields, so later steps
 * read whatever was last clicked.
 */
using UnityEngine;

public class MapControlUI : MonoBehaviour
{
    public GameObject LevelBack1;
    public GameObject LevelBack2;
    public GameObject LoadLevelWindow;
    public GameObject[] MapForms;
       
    /// <summary>
    /// These arrays are indexed by little level minus one and need at least as many entries as
    /// CombatIconBack and the largest little-level count.
    /// </summary>
    public GameObject[] CombatIconOn;   /// 12个简单关卡的数组
    public UILabel[] CombatNewLabel;    /// 12个NEW
    public GameObject[] CombatIconOff; /// 12个简单关卡锁数组
    public GameObject[] CombatIconBack; /// 12个简单关卡阴影数组

    public UILabel WindowLoadLevelLab;
    public UILabel WindowUnlockLevelLab;
    public UILabel WindowModelLab;
    public GameObject WindowFightGa;    /// 进入战斗Btn
    public GameObject WindowLevelChaGa;

    public GameObject SenYuExplainGa;

    public WarningWindowUI WarningWindow;

    /// <summary>
    /// The progress frontier: the highest big level reached and how many of its little levels are
    /// cleared, reloaded from PlayerPrefs each time OnClickCombatIcon runs.
    /// </summary>
    private int PassBigLevel;   /// 当前解锁的关卡
    private int PassLittleLevel;

    /// <summary>
    /// Not reset when the window reopens, so the last chosen difficulty carries over.
    /// </summary>
    private ScreenRankEnum myRank;  /// 当前要进入的关卡难度
    private int atOnClickBigLevelIndex; /// 关卡爱好选择处的大关卡
    private int atOnClickLittleLevelIndex;  /// 关卡爱好选择处的小关卡

    private ScreenDataControl myScreenData;
    private CharacterProperty myC_property;
    private CharacterKnapsack myKnapsack;

	void Start ()
    {
        myScreenData = GameObject.Find("_InitCharacter").GetComponent<ScreenDataControl>();
        myC_property = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
        myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();

        OnClickCombatIcon();
    }

    /// <summary>
    /// 按钮所触发的方法 显示关卡选择界面 并更新内容
    /// </summary>
    public void OnClickCombatIcon()
    {
        LevelBack1.SetActive(true);
        LevelBack2.SetActive(false);
        LoadLevelWindow.SetActive(false);

        PassBigLevel = PlayerPrefs.GetInt("PassBigLevel",1);
        PassLittleLevel = PlayerPrefs.GetInt("PassLittleLevel",0);

        // Only reached big levels are checked, each against the unlock level of its first little
        // level; e.g. PassBigLevel 3 tests big levels 1, 2 and 3 and hides MapForms[0..2] where
        // the character qualifies. Forms are only hidden here, never shown again.
        for (int i = 0; i < PassBigLevel; i++)
        {
            if (myC_property.C_property.Level >= myScreenData.RetuenLevelUnlockLevel(i + 1, 1))
            { 
                MapForms[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// A大关卡按钮的方法 
    /// </summary>
    public void OnClickBigLevelA()
    {
        atOnClickBigLevelIndex = 1;
        SelectLevel();
    }

    /// <summary>
    /// B大关卡按钮的方法
    /// </summary>
    public void OnClickBigLevelB()
    {
        atOnClickBigLevelIndex = 2;
        SelectLevel();
    }

    /// <summary>
    /// C大关卡按钮的方法
    /// </summary>
    public void OnClickBigLevelC()
    {
        atOnClickBigLevelIndex = 3;
        SelectLevel();
    }

    /// <summary>
    /// D大关卡按钮的方法
    /// </summary>
    public void OnClickBigLevelD()
    {
        atOnClickBigLevelIndex = 4;
        SelectLevel();
    }

    /// <summary>
    /// E大关卡按钮的方法
    /// </summary>
    public void OnClickBigLevelE()
    {
        atOnClickBigLevelIndex = 5;
        SelectLevel();
    }

    /// <summary>
    /// F大关卡按钮的方法
    /// </summary>
    public void OnClickBigLevelF()
    {
        atOnClickBigLevelIndex = 6;
        SelectLevel();
    }

    public void OnClickBigLevelG()
    {
        atOnClickBigLevelIndex = 7;
        SelectLevel();
    }


    /// <summary>
    /// 1小关卡按钮的方法
    /// </summary>
    public void OnClickLittleLevelA()
    {
        atOnClickLittleLevelIndex = 1;
        LoadLevelWindowPopup();
    }
    /// <summary>
    /// 2小关卡按钮的方法
    /// </summary>
    public void OnClickLittleLevelB()
    {
        atOnClickLittleLevelIndex = 2;
        LoadLevelWindowPopup();
    }
    /// <summary>
    /// 3小关卡按钮的方法
    /// </summary>
    public void OnClickLittleLevelC()
    {
        atOnClickLittleLevelIndex = 3;
        LoadLevelWindowPopup();
    }
    /// <summary>
    /// 4小关卡按钮的方法
    /// </summary>
    public void OnClickLittleLevelD()
    {
        atOnClickLittleLevelIndex = 4;
        LoadLevelWindowPopup();
    }
    /// <summary>
    /// 5小关卡按钮的方法
    /// </summary>
    public void OnClickLittleLevelE()
    {
        atOnClickLittleLevelIndex = 5;
        LoadLevelWindowPopup();
    }
    /// <summary>
    /// 6小关卡按钮的方法
    /// </summary>
    public void OnClickLittleLevelF()
    {
        atOnClickLittleLevelIndex = 6;
        LoadLevelWindowPopup();
    }
    /// <summary>
    /// 7小关卡按钮的方法
    /// </summary>
    public void OnClickLittleLevelG()
    {
        atOnClickLittleLevelIndex = 7;
        LoadLevelWindowPopup();
    }
    /// <summary>
    /// 8小关卡按钮的方法
    /// </summary>
    public void OnClickLittleLevelH()
    {
        atOnClickLittleLevelIndex = 8;
        LoadLevelWindowPopup();
    }
    /// <summary>
    /// 9小关卡按钮的方法
    /// </summary>
    public void OnClickLittleLevelI()
    {
        atOnClickLittleLevelIndex = 9;
        LoadLevelWindowPopup();
    }

    /// <summary>
    /// 升级挑战难度
    /// </summary>
    public void UpRankLevel()
    {
        // Steps ScreenRankEnum by numeric value, relying on Common being lowest and SenYu highest;
        // the clamp keeps repeated presses at the end.
        myRank += 1;
        if (myRank > ScreenRankEnum.SenYu) { myRank = ScreenRankEnum.SenYu; }
        UpdateLoadLevelWindowUI();
    }

    /// <summary>
    /// 降低挑战难度
    /// </summary>
    public void DownRankLevel()
    {
        myRank -= 1;
        if (myRank < ScreenRankEnum.Common) { myRank = ScreenRankEnum.Common; }
        UpdateLoadLevelWindowUI();
    }

    /// <summary>
    /// 显示第二界面
    /// </summary>
    private void SelectLevel()
    {
        LevelBack1.SetActive(false);
        LevelBack2.SetActive(true);
        int LittleLevelSize = myScreenData.RetuenLittleSize(atOnClickBigLevelIndex);


        // Every slot is cleared first so icons left from a big level with more little levels
        // disappear.
        for (int i = 0; i < CombatIconBack.Length; i++)
        {
            CombatIconOn[i].SetActive(false);
            CombatIconOff[i].SetActive(false);
            CombatIconBack[i].SetActive(false);
        }

        // At the frontier big level, little levels up to and including PassLittleLevel are
        // playable and that last one is flagged new; e.g. PassLittleLevel 2 lights slots 0–2 and
        // marks slot 2 (level 3) "New level", provided the character level meets each unlock
        // level.
        if (atOnClickBigLevelIndex == PassBigLevel)
        {
            for (int j = 0; j < LittleLevelSize; j++)
            {
                // MaxPassLittleLevel caps how many slots are laid out even when the big level
                // reports more.
                if (j == myScreenData.MaxPassLittleLevel) { break; }

                if (j < PassLittleLevel + 1 && myC_property.C_property.Level >=
                    myScreenData.RetuenLevelUnlockLevel(atOnClickBigLevelIndex, (j + 1)))
                {
                    CombatIconOn[j].SetActive(true);
                    CombatNewLabel[j].text = string.Empty;
                    if (j >= PassLittleLevel && PassBigLevel == atOnClickBigLevelIndex)
                    {
                        CombatNewLabel[j].text = "New level";
                        CombatIconOn[j].GetComponent<UISprite>().color = new Color(0.3f, 1, 1);
                        CombatIconOn[j].GetComponent<UIButton>().defaultColor = new Color(0.3f, 1, 1);
                    }
                }
                else
                {
                    CombatIconOff[j].SetActive(true);
                }

                CombatIconBack[j].SetActive(true);
            }
            return;
        }

        

        // Any other big level checks only the character level per little level; the white tint
        // undoes the cyan highlight a slot may keep from the frontier view.
        for (int k = 0; k < LittleLevelSize; k++)
        {
            if (myC_property.C_property.Level >=
                    myScreenData.RetuenLevelUnlockLevel(atOnClickBigLevelIndex, (k + 1)))
            {
                CombatNewLabel[k].text = string.Empty;
                CombatIconOn[k].GetComponent<UISprite>().color = Color.white;
                CombatIconOn[k].SetActive(true);
            }
            else
            {
                CombatIconOff[k].SetActive(true);
            }

            CombatIconBack[k].SetActive(true);
        }
    }

    /// <summary>
    /// 刷新关卡信息
    /// </summary>
    private void UpdateLoadLevelWindowUI()
    {
        // Shows the pair as big-little, e.g. big 2 and little 5 give "2-5".
        WindowLoadLevelLab.text = atOnClickBigLevelIndex.ToString() + "-" + atOnClickLittleLevelIndex.ToString();
        WindowUnlockLevelLab.text = "Unlock Level: " + myScreenData.RetuenLevelUnlockLevel(atOnClickBigLevelIndex,
            atOnClickLittleLevelIndex).ToString();

        switch (myRank)
        {
            case ScreenRankEnum.Common:
                WindowModelLab.text = "Ordinary war"; break;
            case ScreenRankEnum.KuJing:
                WindowModelLab.text = "Plight of Chi"; break;
            case ScreenRankEnum.TianJiang:
                WindowModelLab.text = "Mighty beast"; break;
            case ScreenRankEnum.SenYu:
                WindowModelLab.text = "Yan Sen Hell"; break;
        }

        if (myRank == ScreenRankEnum.SenYu) { SenYuExplainGa.SetActive(true); }
        else { SenYuExplainGa.SetActive(false); }

       

        // The fight button needs both the level requirement and a lit slot in the second screen,
        // so a slot beyond saved progress stays unplayable even at high character level;
        // WindowLevelChaGa appears only for a level shortfall.
        if (myC_property.C_property.Level >= myScreenData.RetuenLevelUnlockLevel(atOnClickBigLevelIndex,
                atOnClickLittleLevelIndex) && CombatIconOn[atOnClickLittleLevelIndex - 1].activeSelf)
        { WindowFightGa.SetActive(true); }
        else { WindowFightGa.SetActive(false); }

        if (myC_property.C_property.Level >= myScreenData.RetuenLevelUnlockLevel(atOnClickBigLevelIndex,
              atOnClickLittleLevelIndex)) { WindowLevelChaGa.SetActive(false); }
        else { WindowLevelChaGa.SetActive(true); }
    }

    /// <summary>
    /// load关卡默认显示函数
    /// </summary>
    private void LoadLevelWindowPopup()
    {
        LoadLevelWindow.SetActive(true);
        UpdateLoadLevelWindowUI();
    }

    /// <summary>
    /// UI关卡选择中获取关卡后，将UI界面隐藏
    /// </summary>
    public void LoadLevelWindowHide()
    {
        LoadLevelWindow.SetActive(false);
    }


    /// <summary>
    /// 按钮触发方法 配置关卡信息 载入关卡
    /// </summary>
    public void LoadLevel()
    {
        // SenYu costs 5 tickets; the count is checked before deducting, so a short balance only
        // shows the warning and nothing loads.
        if (myRank == ScreenRankEnum.SenYu)
        {
            if (myKnapsack.GetPropValue(PropEnum.Ticket)<5)
            {
                WarningWindow.ShowWindow("Warning", "Not enough ticket！");
                return;
            }
            myKnapsack.SetProp(PropEnum.Ticket, myKnapsack.GetPropValue(PropEnum.Ticket) - 5);
        }

        // The chosen big/little index and difficulty are stored on ScreenDataControl before the
        // scene load is started.
        myScreenData.InitLevelProperty(atOnClickBigLevelIndex, atOnClickLittleLevelIndex, myRank);


        WindowFightGa.GetComponent<LoadScreen>().LoadGameScreen();
    }
}
