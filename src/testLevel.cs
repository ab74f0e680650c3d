/*
 * Test hook: Start empties the boss and monster data on ScreenDataControl, and LoadLevel then
 * rebuilds it from a1 and a2 at Common rank.
 */
using UnityEngine;

public class testLevel : MonoBehaviour {
         	
    public int a1;
    public int a2;
    ScreenDataControl screenData;
	
///修改关卡 怪物使用的属性方式
	void Start () {
        screenData = GameObject.Find("_InitCharacter").GetComponent<ScreenDataControl>();
        screenData.AtLevelBossMonster = new MonsterProperty();
        screenData.AtLevelMonsters.Clear();
	}

    public void LoadLevel()
    {
        screenData.InitLevelProperty(a1, a2, ScreenRankEnum.Common);
    }
	
	void Update () {
	
	}
}
