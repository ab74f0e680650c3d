/*
 * Styles one inventory item from the Equip on the same object: Start sets the icon sprite and
 * tints the background by quality, and ShowProperty, the item's click handler, passes that Equip
 * to the property panel.
 */
using UnityEngine;

public class KnapsackGoodsShowUI : MonoBehaviour
{
    public UISprite Icon;
    public UISprite FixOut;
    public UISprite Back;

    private Equip myEquip;
    private EquipPropertyPanelUI myPropertyPanelUI;

	void Start ()
    {
        // Without an Equip component Start stops here, leaving myEquip and the panel reference
        // unset.
        if (GetComponent<Equip>() == null) { return; }
        myEquip = GetComponent<Equip>();
        myPropertyPanelUI = GameObject.Find("Equip_Property_Panel").GetComponent<EquipPropertyPanelUI>();
        Icon.spriteName = myEquip.EquipSpriteIconName;
        Color mycolor = Color.white;
        // White is kept for any quality not listed; the same colours tint card rewards in
        // PassLevelControlUI.
        switch (myEquip.EquipQuality)
        {
            case EquipQualityEnum.White:
                mycolor = new Color(1, 1, 1);
                break;
            case EquipQualityEnum.Blue:
                mycolor = new Color(0.19f, 0.39f, 1);
                break;
            case EquipQualityEnum.PurPle:
                mycolor = new Color(0.58f, 0.24f, 1);
                break;
            case EquipQualityEnum.Orange:
                mycolor = new Color(1, 0.62f, 0);
                break;
            case EquipQualityEnum.Red:
                mycolor = new Color(1, 0, 0);
                break;
            default:
                break;
        }
        Back.color = mycolor;
    }

    /// <summary>
    /// 装备UI的点击事件
    /// </summary>
    public void ShowProperty()
    {
        myPropertyPanelUI.ShowEquipPropertyPanel(myEquip);
    }
}
