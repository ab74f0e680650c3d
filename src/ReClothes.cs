/*
 * Builds the in-scene preview of the player's fighter and keeps a hidden copy of it on the shared
 * character object. Start finds the clothes, property and knapsack components on the
 * "_InitCharacter" object and applies the class, sex and index that the shop saved in PlayerPrefs.
 * After that, every button handler changes state on CharacterReClothes and then calls
 * UpdateInstantiateModel. That method destroys and respawns the preview and dresses it with weapon
 * and hair. SetCharacterPrefab then clones the dressed preview into CharacterProperty.
 */
using UnityEngine;
using System.Collections;

public class ReClothes : MonoBehaviour
{


    /// <summary>
    /// Spawn point: each respawned preview takes this position and rotation.
    /// </summary>
    public Transform ModelPosi;

    public UIToggle ManToggle;
    public UIToggle WomanToggle;

    private CharacterReClothes myClothes;
    private CharacterProperty myProperty;
    private CharacterKnapsack myKnapsack;
    public CustomCharater m_charaterbt;
    public GameObject AtInstantiateModel
    {
        get { return atInstantiateModel; }
        set { atInstantiateModel = value; }
    }

    /// <summary>
    /// The one live preview instance; every rebuild destroys it before spawning the next.
    /// </summary>
    GameObject atInstantiateModel;

    /// <summary>
    /// True selects the _Man members of AtCharacterTypeEnum. SetMan sets it, SetWoman clears it,
    /// and ClickMJK and ClickSJS read it.
    /// </summary>
    bool isMan;

    /// <summary>
    /// One flag per model index 0 to 7, set by UpdateIsOwnModel from owned orange weapons;
    /// DownModel skips indexes whose flag is false.
    /// </summary>
    bool[] IsOwnModel = new bool[8];

    void Start()
    {
        myClothes = GameObject.Find("_InitCharacter").GetComponent<CharacterReClothes>();
        myProperty = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
        myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
        UpdateIsOwnModel();

        // This first instance is destroyed again by the UpdateInstantiateModel call at the end of
        // Start.
        AtInstantiateModel = Instantiate(myClothes.AtCharacterPrefab, ModelPosi.position, ModelPosi.rotation) as GameObject;

        // This only sets which toggle starts checked; the model's sex is applied later by SetBoy.
        if(myClothes.AtCharacterType == AtCharacterTypeEnum.MJK_Man || myClothes.AtCharacterType == AtCharacterTypeEnum.SJS_Man)
        {
            ManToggle.startsActive = true;
        }
        else
        {
            WomanToggle.startsActive = true;
        }
        
       GameObject go = Resources.Load("Prefabs/1", typeof(GameObject)) as GameObject ;

        // Reapplies the saved class. isMan is still false here unless SetMan has already run,
        // so this picks the _Woman member, and SetBoy sets the sex 0.1 s later.
        if (PlayerPrefs.GetString("TypeCharacter") == "MJK")
        {
            if (isMan)
            {
                myClothes.AtCharacterType = AtCharacterTypeEnum.MJK_Man;
            }
            else
            {
                myClothes.AtCharacterType = AtCharacterTypeEnum.MJK_Woman;

            }
        }
        else if (PlayerPrefs.GetString("TypeCharacter") == "SJS")
        {
            if (isMan)
            {
                myClothes.AtCharacterType = AtCharacterTypeEnum.SJS_Man;
            }
            else
            {
                myClothes.AtCharacterType = AtCharacterTypeEnum.SJS_Woman;
            }
           
        }

        // TypeBoy 1 means man and any other value means woman, matching what ShopCharater saves.
        if(PlayerPrefs.GetInt("TypeBoy") ==1)
        {
            StartCoroutine(SetBoy(1));
        }
        else
        {
            StartCoroutine(SetBoy(0));
        }
        Debug.Log(PlayerPrefs.GetInt("IdSCharacter"));
        // The saved index is applied before the rebuild so the respawned preview uses it.
        myClothes.UpdateModelSelect(PlayerPrefs.GetInt("IdSCharacter"));

        UpdateInstantiateModel();

    }

    /// <summary>
    /// Waits 0.1 s, so it runs after Start has returned, then applies the sex through SetMan or
    /// SetWoman, each of which rebuilds the preview.
    /// </summary>
    IEnumerator SetBoy(int id)
    {
        yield return new WaitForSeconds(0.1f);
        if (id ==1)
        {
            SetMan();
        }
        else
        {
            SetWoman();
        }
       


    }

    /// <summary>
    /// Same as SetBoy, but takes the sex from an AtCharacterTypeEnum member and uses a delay chosen
    /// by the caller.
    /// </summary>
    IEnumerator SetDefaultManWoman(AtCharacterTypeEnum myType, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (myType == AtCharacterTypeEnum.MJK_Man || myType == AtCharacterTypeEnum.SJS_Man)
        {
            SetMan();
        }
        else
        {
            SetWoman();
        }
    }

    /// <summary>
    /// Keeps the class and flips only the sex, e.g. SJS_Woman becomes SJS_Man; a type that is
    /// already _Man is left as it is.
    /// </summary>
    public void SetMan()
    {
        isMan = true;

        if (myClothes.AtCharacterType == AtCharacterTypeEnum.SJS_Woman)
        {
            myClothes.AtCharacterType = AtCharacterTypeEnum.SJS_Man;
        }
        if (myClothes.AtCharacterType == AtCharacterTypeEnum.MJK_Woman)
        {
            myClothes.AtCharacterType = AtCharacterTypeEnum.MJK_Man;
        }

        UpdateInstantiateModel();
    }

    public void SetWoman()
    {
        isMan = false;

        if (myClothes.AtCharacterType == AtCharacterTypeEnum.SJS_Man)
        {
            myClothes.AtCharacterType = AtCharacterTypeEnum.SJS_Woman;
        }
        if (myClothes.AtCharacterType == AtCharacterTypeEnum.MJK_Man)
        {
            myClothes.AtCharacterType = AtCharacterTypeEnum.MJK_Woman;
        }

        UpdateInstantiateModel();
    }

    /// <summary>
    /// Switches the class while keeping the current sex from isMan.
    /// </summary>
    public void ClickMJK()
    {
        myClothes.AtCharacterType = isMan ? AtCharacterTypeEnum.MJK_Man : AtCharacterTypeEnum.MJK_Woman;

        UpdateInstantiateModel();
    }

    public void ClickSJS()
    {
        myClothes.AtCharacterType = isMan ? AtCharacterTypeEnum.SJS_Man : AtCharacterTypeEnum.SJS_Woman;

        UpdateInstantiateModel();
    }



    /// <summary>
    /// Steps the model index back with wrap, e.g. 0 becomes 7; unlike DownModel it does not consult
    /// IsOwnModel.
    /// </summary>
    public void UpModel()
    {
      
        int i = myClothes.AtCharacterIndex;

        i--;
        if (i < 0)
        {
            i = 7;
        }

        myClothes.UpdateModelSelect(i);

        UpdateInstantiateModel();
    }

    public void DownModel()
    {
        int i = myClothes.AtCharacterIndex;

        // Walks forward at most 8 steps with wrap from 7 to 0 and stops at the first owned index;
        // index 0 is accepted even when unowned. Example from 5 with nothing owned: 6, 7, then 0.
        for (int j = 0; j < 8; j++)
        {
            i++;
            if (i > 7)
            {
                i = 0;
            }

            if (IsOwnModel[i])
            {
                myClothes.AtCharacterIndex = i;
                break;
            }
            else
            {
                if (i == 0)
                {
                    myClothes.AtCharacterIndex = i;
                    break;
                }
            }
        }

        Debug.Log("Changer");
        // The loop always breaks, since 8 steps always reach 0, so i here equals the stored
        // AtCharacterIndex.
        myClothes.UpdateModelSelect(i);

        UpdateInstantiateModel();
    }

    /// <summary>
    /// Hair changes rebuild the whole preview, as every other change does.
    /// </summary>
    public void UpHairModel()
    {
        myClothes.HairModelIndex--;
        UpdateInstantiateModel();
    }

    public void DownHairModel()
    {
        myClothes.HairModelIndex++;
        UpdateInstantiateModel();
    }

    public void UpHairTexture()
    {
        myClothes.HairTextureIndex--;
        UpdateInstantiateModel();
    }

    public void DownHairTexture()
    {
        myClothes.HairTextureIndex++;
        UpdateInstantiateModel();
    }

    void UpdateIsOwnModel()
    {
        // Only orange weapons count. Level 10 maps to index 1 and other levels map to level/10 −
        // 1, e.g. level 30 gives index 2.
        foreach (Equip i in myKnapsack.GetEquipList(EquipTypeEnum.Weapon))
        {
            if (i.EquipQuality == EquipQualityEnum.Orange)
            {
                if (i.EquipLevel == 10)
                {
                    IsOwnModel[1] = true;
                }
                else
                {
                    IsOwnModel[(i.EquipLevel / 10) - 1] = true;
                }
            }
        }
    }

    /// <summary>
    /// Order matters: the weapon and hair are applied to the new preview before SetCharacterPrefab
    /// clones it, so the clone carries them.
    /// </summary>
    void UpdateInstantiateModel()
    {
        if (AtInstantiateModel != null)
        {
            Destroy(AtInstantiateModel);
        }

        AtInstantiateModel = Instantiate(myClothes.AtCharacterPrefab, ModelPosi.position, ModelPosi.rotation) as GameObject;

        AtInstantiateModel.GetComponent<CharacterAutoReClothes>().SetCharacterWeaponModel(myClothes.AtCharacterWeaponModel);

        UpdateModelClothes();

        SetCharacterPrefab(AtInstantiateModel);
    }

    void UpdateModelClothes()
    {
        Mesh hairModelMesh = myClothes.GetHairMesh();
        Texture2D hairModelTexture = myClothes.GetHairTexture();
        
        AtInstantiateModel.GetComponent<CharacterAutoReClothes>().ClothesHair(hairModelMesh, hairModelTexture, myClothes.HairModelIndex);
    }

    void SetCharacterPrefab(GameObject ga)
    {

        // Keeps a single copy under the property object by destroying the previous one first.
        if (myProperty.CharacterPrefab != null)
        {
            Destroy(myProperty.CharacterPrefab);
        }

        // The clone is placed at y = 1,000,000, far from the preview, then named and parented to
        // the property object.
        myProperty.CharacterPrefab = Instantiate(ga, new Vector3(0, 1000000, 0), Quaternion.identity) as GameObject;
        myProperty.CharacterPrefab.name = "CharacterPrefabModel";
        myProperty.CharacterPrefab.transform.parent = myProperty.gameObject.transform;

        // The equipped weapon's level and quality are passed to myClothes only after the clone
        // exists.
        Equip itemEquip = myProperty.GetEquip(EquipTypeEnum.Weapon);
        myClothes.UpdateWeaponModel(itemEquip.EquipLevel, itemEquip.EquipQuality);

    }
}
