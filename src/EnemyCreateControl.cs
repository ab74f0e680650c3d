/*
 * Spawns a stage's enemies as the player walks right. When the character passes a camera limit
 * point, that segment's wave is created once, and reaching the last segment also spawns the boss.
 * EnemySumNumber is a static count, reset in Start and raised for each spawn; while it reads zero
 * outside the final segment, the movement limits past every triggered segment open. Start reads
 * the background index, width and segment count from ScreenDataControl, so that stage data must
 * already be loaded. Update also plays a background voice clip at random intervals.
 */
using UnityEngine;

public class EnemyCreateControl : MonoBehaviour {
	public static int EnemySumNumber;							/*敌人总数量*/
	public UITexture BackTexture;								/*背景图片纹理*/
	private CharacterAttackControl myCharacterAttackControl;	/*人物攻击脚本*/
	private CharacterControl myControl;							/*人物控制脚本*/
	private ScreenDataControl myScreendata;						/*关卡数据脚本*/
	private CameraControl myCameraCoontrol;						/*窗口控制脚本*/
	private Transform AtCharacterPosi;							/*人物当前位置*/

	private const int MaxLevelSize = 5;							/*最大关卡数*/
	/// <summary>
	/// One flag per segment, sized CameraPosiSize - 1 in Start, so each wave spawns only once.
	/// </summary>
	private bool[] IsCreateMonster;								/*判断是否进入场景*/
	private int AtLevelIndex;									/*当前所在怪物索引*/
	private bool isCreateBoss;									/*Boss是否产生*/

	public int MinPlayerBackSoundTime = 10;						/*最低随机人声*/
	public int MaxPlayerBackSoundTime = 25;						/*最高随机人声*/
	private float atPlayerBackSoundTime;						/*当前随机人声时间*/

	/*初始化*/
	void Start () 
	{
		/*脚本资源初始化*/
		myCharacterAttackControl = GameObject.Find ("CharacterControl").GetComponent<CharacterAttackControl> ();
		myControl = GameObject.Find ("CharacterControl").GetComponent<CharacterControl> ();
		AtCharacterPosi = GameObject.Find ("CharacterControl").GetComponent<CharacterControl> ().AtCharacterPrefab.transform;
		myScreendata = GameObject.Find ("_InitCharacter").GetComponent<ScreenDataControl> ();
		myCameraCoontrol = GameObject.Find ("MoveCamera").GetComponent<CameraControl> ();
		/*创建新容器*/
		IsCreateMonster = new bool[myScreendata.CameraPosiSize - 1];
		/*设置关卡背景*/
		string path = "Texture/Back/Back" + (myScreendata.BackTextureIndex + 1).ToString ();
		Texture2D IndexTexture = Resources.Load (path , typeof (Texture2D)) as Texture2D;
		BackTexture.mainTexture = IndexTexture;
		/*设置背景大小*/
		BackTexture.SetAnchor (BackTexture.transform.parent.gameObject , 0 , 0 , myScreendata.AnchorsRight , 0);
		/*随机声音*/
		atPlayerBackSoundTime = Random.Range (MinPlayerBackSoundTime , MaxPlayerBackSoundTime);
		EnemySumNumber = 0;
	}

	/*行动*/
	void Update () 
	{
		InCharacterLevel ();
		PlayerBackSound ();
	}

	/*当人物进入新的一层视野创建新怪物*/
	void InCharacterLevel()
	{
		for (int i = 0 ; i < MaxLevelSize ; i++) 
		{
			// LimitPosi[i + 1] is the entry point of segment i; AtLevelIndex becomes the 1-based
			// segment number that CreateEnemy uses to pick spawn counts.
			if (AtCharacterPosi.position.x >= myCameraCoontrol.LimitPosi[i+1].x && IsCreateMonster[i] == false) 
			{
				IsCreateMonster[i] = true;
				AtLevelIndex = i + 1;
				CreateEnemy (myCameraCoontrol.LimitPosi[i+1]);
			}
		}
		// In the final segment no limits are opened here.
		if (EnemySumNumber == 0 && AtLevelIndex != myScreendata.CameraPosiSize - 1) 
		{
			for (int i = 0 ; i < IsCreateMonster.Length ; i++) 
			{
				if (IsCreateMonster[i]) 
				{
					// Offset by two: segment i's wave gates the limit at IsLimitMove[i + 2].
					myCameraCoontrol.IsLimitMove[i + 2] = true;
				}
			}	
		}
		// isCreateBoss makes this run once. The boss is placed 0.5 below the last limit point,
		// turned like the wave enemies, tagged for CleanBoss, and counted in EnemySumNumber.
		if (AtLevelIndex == myScreendata.CameraPosiSize - 1 && isCreateBoss == false) 
		{
			isCreateBoss = true;
			GameObject newEnemyModel = Instantiate (myScreendata.AtLevelBossMonster.Model , Vector3.zero , Quaternion.identity) as GameObject;
			newEnemyModel.transform.parent = transform;
			newEnemyModel.transform.localPosition = myCameraCoontrol.LimitPosi[myScreendata.CameraPosiSize - 1] - new Vector3(0f,0.5f,0f);
			newEnemyModel.transform.localEulerAngles = new Vector3(0f,90f,0f);
			newEnemyModel.transform.localScale = myScreendata.AtLevelBossMonster.ModelScale;
			newEnemyModel.tag = "BossTag";
			newEnemyModel.name = myScreendata.AtLevelBossMonster.Name;
			newEnemyModel.GetComponent<EnemyProperty>().InitProperty(myScreendata.AtLevelBossMonster.Level , myScreendata.AtLevelBossMonster.HPMultiply
			, myScreendata.AtLevelBossMonster.ATKMultiply , myScreendata.AtLevelBossMonster.DEFMultiply , true , myScreendata.Rank);

			myCharacterAttackControl.EnemyList.Add(newEnemyModel);

			EnemySumNumber++;
		}
	}

	/*创建敌人，下一个小关门*/
	void CreateEnemy(Vector3 posi)
	{
		// The spawn area spans 1.75 either side of the limit point and runs vertically from the
		// top movement bound down to the point's y; with posi.x = 10 the x range is 8.25 to 11.75.
		Vector3 limitBase = new Vector3 (posi.x - 1.75f , myControl.MoveLeftUP.position.y , 0);
		Vector3 limitMax = new Vector3 (posi.x + 1.75f, posi.y, 0);
		Vector3 createPosi;

		/*判断区*/
		foreach (MonsterProperty oneMonster in myScreendata.AtLevelMonsters) 
		{
			/*分门域*/
			createPosi = new Vector3 (Random.Range (limitBase.x , limitMax.x) , Random.Range (limitBase.y , limitMax.y) , 0);

			/*分人数*/
			for (int j = 0 ; j < oneMonster.CreateSize[AtLevelIndex - 1] ; j++) 
			{
				/*分人物*/
				Vector3 EnemyPosi = new Vector3 (Random.Range(createPosi.x - 0.4f , createPosi.x + 0.4f) , 
				                                 Random.Range(createPosi.y - 0.4f , createPosi.y + 0.4f) , 0);

				// Clamps into the player's movement rectangle: MoveLeftUP gives the left and top
				// edges, MoveRightDown the right and bottom.
				if(EnemyPosi.x <= myControl.MoveLeftUP.position.x)
				{
					EnemyPosi.x = myControl.MoveLeftUP.position.x;
				}
				if(EnemyPosi.x >= myControl.MoveRightDown.x)
				{
					EnemyPosi.x = myControl.MoveRightDown.x;
				}
				if(EnemyPosi.y <= myControl.MoveRightDown.y)
				{
					EnemyPosi.y = myControl.MoveRightDown.y;
				}
				if(EnemyPosi.y >= myControl.MoveLeftUP.position.y)
				{
					EnemyPosi.y = myControl.MoveLeftUP.position.y;
				}

				GameObject newEnemyModel = Instantiate (oneMonster.Model , Vector3.zero , Quaternion.identity) as GameObject;
				newEnemyModel.transform.parent = transform;
				newEnemyModel.transform.localPosition = EnemyPosi;
				newEnemyModel.transform.localEulerAngles = new Vector3(0f,90f,0f);
				newEnemyModel.transform.localScale = oneMonster.ModelScale;
				newEnemyModel.name = oneMonster.Name;
				newEnemyModel.GetComponent<EnemyProperty>().InitProperty(oneMonster.Level , oneMonster.HPMultiply
				, oneMonster.ATKMultiply , oneMonster.DEFMultiply , false , myScreendata.Rank);
				
				myCharacterAttackControl.EnemyList.Add(newEnemyModel);
				
				EnemySumNumber++;
			}		 	
		}
	}

	/*清除敌人方法一面*/
	public void CleanAnyEnemy()
	{
		// Calls Death on every object currently tagged EnemyTag; CleanBoss does the same for
		// BossTag.
		GameObject[] allEnemy = GameObject.FindGameObjectsWithTag("EnemyTag");
		for (int i = 0 ; i < allEnemy.Length ; i++) 
		{
			allEnemy[i].GetComponent<EnemyAttackControl>().Death();
		}
	}

	/*清除敌人方法一面*/
	public void CleanBoss()
	{
		GameObject[] allbOSS = GameObject.FindGameObjectsWithTag("BossTag");
		for (int i = 0 ; i < allbOSS.Length ; i++) 
		{
			allbOSS[i].GetComponent<EnemyAttackControl>().Death();
		}
	}

	/*播放随机人声*/
	void PlayerBackSound()
	{
		// Random.Range with ints excludes the upper bound, so with the defaults the wait is 10 to
		// 24 seconds, counted down by frame time.
		if (atPlayerBackSoundTime <= 0f) 
		{
			Camera.main.audio.PlayOneShot(myScreendata.ScreenBackSound , 0.7f);
			atPlayerBackSoundTime = Random.Range (MinPlayerBackSoundTime , MaxPlayerBackSoundTime);
		}
		else
		{
			atPlayerBackSoundTime -= Time.deltaTime;
		}
	}
}
