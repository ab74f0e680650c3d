/*
 * Drives an enemy health bar with a trailing back bar. UpdateBar sets the front bar to the current
 * fraction, and each frame the back bar drains toward it, so recent damage shows as a shrinking
 * strip. UpdateRota flips the fill direction and the name to match the enemy's facing. InitBarName
 * writes the level and display name into the label.
 */
using UnityEngine;
using System.Collections.Generic;

public class HPBarUI : MonoBehaviour {
	public UIProgressBar bar;
	public UIProgressBar barBack;
	public float BarBackReduceSpeed = 0.1f;
	public UILabel LaName;
	
	private static Dictionary<string, int> cz;
	
	void Update() {
		// The back bar only falls, at BarBackReduceSpeed per second, and it does not rise when the
		// front bar grows. At 0.1, a full-length gap takes ten seconds to close.
		if (bar.value < barBack.value) {
			barBack.value -= Time.deltaTime * BarBackReduceSpeed;
		}
		
		// Foregrounds are hidden when empty so no sliver remains at zero.
		bar.foregroundWidget.gameObject.SetActive(bar.value == 0 ? false : true);
		barBack.foregroundWidget.gameObject.SetActive(barBack.value == 0 ? false : true);
	}
	
	public void UpdateRota(float angle) {
		// An angle of exactly zero takes the right-to-left branch.
		if (angle > 0) {
			bar.fillDirection = UIProgressBar.FillDirection.LeftToRight;
			LaName.transform.localEulerAngles = Vector3.zero;
			barBack.fillDirection = UIProgressBar.FillDirection.LeftToRight;
		} else {
			bar.fillDirection = UIProgressBar.FillDirection.RightToLeft;
			LaName.transform.localEulerAngles = new Vector3(0, 180, 0);
			barBack.fillDirection = UIProgressBar.FillDirection.RightToLeft;
		}
	}
	
	public void UpdateBar(int atValue, int maxValue) {
		// 30 of 120 gives 0.25.
		bar.value = (float)atValue / (float)maxValue;
	}
	
	public void InitBarName(string myName, int level) {
		
		string atName = string.Empty;
		
		// Maps known enemy names to display names. An unknown name leaves the name empty, giving a
		// label such as "5.".
		switch (myName) {
			case "小飞龙":
				atName = "Small dragon";
				break;
			case "小幽灵":
				atName = "Small ghost";
				break;
			case "木乃伊胎":
				atName = "Mummy tires";
				break;
			case "哥布林仔":
				atName = "Goblin ";
				break;
			case "小骷髅":
				atName = "Small skull";
				break;
			case "冰源熊仔":
				atName = "Ice bear";
				break;
			case "变异木乃伊":
				atName = "Variation of mummies";
				break;
			case "骷髅兵":
				atName = "Skeleton soldier";
				break;
			case "骷髅弓箭兵":
				atName = "Skeletal Archer";
				break;
			case "幽灵将军":
				atName = "Ghost General";
				break;
			case "亡灵骷髅":
				atName = "Undead Skull";
				break;
			case "骷髅盾牌兵":
				atName = "Skeleton shield soldier";
				break;
			case "低级暗黑精灵":
				atName = "Low Dark Wizard";
				break;
			case "中级暗黑精灵":
				atName = "Dark Wizard";
				break;
			case "高级暗黑精灵":
				atName = "Advanced Dark Wizard";
				break;
			case "低级野蛮兽":
				atName = "Low-level savage beast";
				break;
			case "中级野蛮兽":
				atName = "Savage beast";
				break;
			case "高级野蛮兽":
				atName = "Advanced savage beast";
				break;
			case "低级钢铁巨魔":
				atName = "Low-level steel troll";
				break;
			case "中级钢铁巨魔":
				atName = "Iron Troll";
				break;
			case "高级钢铁巨魔":
				atName = "Advanced Steel Troll";
				break;
			case "低级矮人剑客":
				atName = "Low Dwarf Swordsman";
				break;
			case "中级矮人剑客":
				atName = "Dwarf Swordsman";
				break;
			case "高级矮人剑客":
				atName = "Advanced Dwarf Swordsman";
				break;
		}
		
		LaName.text = level.ToString() + "." + atName;
	}
}
