/*
 * Runs the shop's character picker over four inspector lists of ready-made models, one list per
 * class and sex, with one model active at a time. Start restores the class, sex and index from
 * PlayerPrefs. The Next and Back handlers cycle the index for the current class, and the toggles
 * switch class or sex. Each handler hides everything through HidenAll, then activates the chosen
 * model, records it in m_currcharater and hands it to RotationCar. SetValueCharaterbuyOK writes
 * the choice back to the PlayerPrefs keys that ReClothes reads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// MKJ is the member paired with the stored string "MJK".
/// </summary>
public enum TypeCharater
{
    MKJ,
    SJS
}

public class ShopCharater : MonoBehaviour {


    /// <summary>
    /// The cycling handlers index the MJK lists 0 to 7 and the SJS lists 0 to 9, so they need at
    /// least 8 and 10 entries.
    /// </summary>
    public List<GameObject> m_listCharacterMJKgirl;
    public List<GameObject> m_listCharacterMJKBoy;

    public List<GameObject> m_listCharacterSJSgirl;
    public List<GameObject> m_listCharacterSJSBoy;

    public bool m_isBoy = false;
    /// <summary>
    /// Each class keeps its own index, so switching class and back restores the earlier pick.
    /// </summary>
    public int indexMJK = 0;
    public int indexSJS = 0;
    public GameObject m_currcharater;

    /// <summary>
    /// RotationCar on the same object; its m_Rotation receives the model being shown.
    /// </summary>
    RotationCar m_rotation;

    public Toggle m_togboy;
    public Toggle m_toggirl;
    public Toggle m_toglesjs;
    public Toggle m_tolgmjk;

    public TypeCharater m_type;

    void Awake()
    {
        m_rotation = GetComponent<RotationCar>();
    }
    void Start()
    {
        // Only the saved class's index is loaded from IdSCharacter, and the other index keeps its
        // inspector value. If TypeCharacter holds neither string, m_type keeps its inspector value
        // too.
        if (PlayerPrefs.GetString("TypeCharacter") == "MJK")
        {
        
            m_type = TypeCharater.MKJ;
            indexMJK =PlayerPrefs.GetInt("IdSCharacter");
         }
        else if (PlayerPrefs.GetString("TypeCharacter") == "SJS")
        {
            m_type = TypeCharater.SJS;
            indexSJS = PlayerPrefs.GetInt("IdSCharacter");

        }

        // TypeBoy 1 means boy; any other value means girl.
        if (PlayerPrefs.GetInt("TypeBoy") == 1)
        {
            m_isBoy = true;
        }
        else
        {
            m_isBoy = false;
        }

       
        SwitchModel();
    }

    /// <summary>
    /// Steps forward with wrap: for MJK, 7 goes to -1 and then 0; for SJS, 9 goes to 0.
    /// </summary>
    public void ClickNextCharater()
    {
        HidenAll();
        switch(m_type)
        {
            case TypeCharater.MKJ:
                if(indexMJK>=7)
                {
                    indexMJK = -1;
                }
                indexMJK++;

                if(m_isBoy)
                {
                    m_listCharacterMJKBoy[indexMJK].SetActive(true);
                    m_rotation.m_Rotation = m_listCharacterMJKBoy[indexMJK];
                    m_currcharater = m_listCharacterMJKBoy[indexMJK];
                }
                else
                {
                    m_listCharacterMJKgirl[indexMJK].SetActive(true);
                    m_rotation.m_Rotation = m_listCharacterMJKgirl[indexMJK];
                    m_currcharater = m_listCharacterMJKgirl[indexMJK];
                }
                break;
            case TypeCharater.SJS:
                if (indexSJS >= 9)
                {
                    indexSJS = -1;
                }
                indexSJS++;

                if (m_isBoy)
                {
                    m_listCharacterSJSBoy[indexSJS].SetActive(true);
                    m_rotation.m_Rotation = m_listCharacterSJSBoy[indexSJS];
                    m_currcharater = m_listCharacterSJSBoy[indexSJS];
                }
                else
                {
                    m_listCharacterSJSgirl[indexSJS].SetActive(true);
                    m_rotation.m_Rotation = m_listCharacterSJSgirl[indexSJS];
                    m_currcharater = m_listCharacterSJSgirl[indexSJS];
                }
                break;
        }

    }

    /// <summary>
    /// Steps back with wrap: for MJK, 0 becomes 8 and then 7; for SJS, 0 becomes 10 and then 9.
    /// </summary>
    public void ClickBackCharater()
    {
        HidenAll();
        switch (m_type)
        {
            case TypeCharater.MKJ:
             
                if (indexMJK<=0)
                {
                    indexMJK = 8;
                }
                indexMJK--;

                // The MJK index is saved at once here, without waiting for SetValueCharaterbuyOK.
                PlayerPrefs.SetInt("IdSCharacter", indexMJK);
                if (m_isBoy)
                {
                    m_listCharacterMJKBoy[indexMJK].SetActive(true);
                    m_rotation.m_Rotation = m_listCharacterMJKBoy[indexMJK];
                    m_currcharater = m_listCharacterMJKBoy[indexMJK];
                }
                else
                {
                    m_listCharacterMJKgirl[indexMJK].SetActive(true);
                    m_rotation.m_Rotation = m_listCharacterMJKgirl[indexMJK];
                    m_currcharater = m_listCharacterMJKgirl[indexMJK];
                }
                break;
            case TypeCharater.SJS:
                if (indexSJS <= 0)
                {
                   indexSJS =10;
                }
                indexSJS--;

                if (m_isBoy)
                {
                    m_listCharacterSJSBoy[indexSJS].SetActive(true);
                    m_rotation.m_Rotation = m_listCharacterSJSBoy[indexSJS];
                    m_currcharater = m_listCharacterSJSBoy[indexSJS];
                }
                else
                {
                    m_listCharacterSJSgirl[indexSJS].SetActive(true);
                    m_rotation.m_Rotation = m_listCharacterSJSgirl[indexSJS];
                    m_currcharater = m_listCharacterSJSgirl[indexSJS];
                }
                break;
        }
    }

    /// <summary>
    /// Changes only the shown sex; TypeBoy is written later by SetValueCharaterbuyOK.
    /// </summary>
    public void ChangeBoyOrGirl(bool isboy)
    {
        m_isBoy = isboy;
        SwitchModel();
    }
    /// <summary>
    /// The class string is saved immediately with that class's index, so ReClothes and the next
    /// Start see a matching pair even if SetValueCharaterbuyOK is never called.
    /// </summary>
    public void ChangerMJKorSJS(bool isMJK)
    {
        
        if(isMJK)
        {
            m_type = TypeCharater.MKJ;
            PlayerPrefs.SetString("TypeCharacter", "MJK");
            PlayerPrefs.SetInt("IdSCharacter", indexMJK);
        }
        else
        {
            m_type = TypeCharater.SJS;
            PlayerPrefs.SetString("TypeCharacter", "SJS");
            PlayerPrefs.SetInt("IdSCharacter", indexSJS);
        }
        SwitchModel();
    }

    /// <summary>
    /// Redraws from the current state without changing any index; Start and both toggles call it.
    /// </summary>
    public void SwitchModel()
    {
        HidenAll();
        switch (m_type)
        {
            case TypeCharater.MKJ:
                
                if(m_isBoy)
                {
                    m_listCharacterMJKBoy[indexMJK].SetActive(true);

                    m_rotation.m_Rotation = m_listCharacterMJKBoy[indexMJK];
                    m_currcharater = m_listCharacterMJKBoy[indexMJK];
                }
                else
                {
                    m_listCharacterMJKgirl[indexMJK].SetActive(true);
                    m_rotation.m_Rotation = m_listCharacterMJKgirl[indexMJK];
                    m_currcharater = m_listCharacterMJKgirl[indexMJK];
                }
                break;
            case TypeCharater.SJS:
                if (m_isBoy)
                {
                    m_listCharacterSJSBoy[indexSJS].SetActive(true);

                    m_rotation.m_Rotation = m_listCharacterSJSBoy[indexSJS];
                    m_currcharater = m_listCharacterSJSBoy[indexSJS];
                }
                else
                {
                    m_listCharacterSJSgirl[indexSJS].SetActive(true);

                    m_rotation.m_Rotation = m_listCharacterSJSgirl[indexSJS];
                    m_currcharater = m_listCharacterSJSgirl[indexSJS];
                }
                break;
        }
    }

    /// <summary>
    /// Deactivates every model in all four lists; rotated models are set back to zero rotation, so
    /// the next one shown faces the default way.
    /// </summary>
    public void HidenAll()
    {
        foreach (GameObject c in m_listCharacterMJKBoy)
        {
            c.transform.rotation = Quaternion.Euler(Vector3.zero);
            c.SetActive(false);
        }
        foreach (GameObject c in m_listCharacterMJKgirl)
        {
            c.SetActive(false);
        }

        foreach (GameObject c in m_listCharacterSJSBoy)
        {
            c.transform.rotation = Quaternion.Euler(Vector3.zero);
            c.SetActive(false);
        }
        foreach (GameObject c in m_listCharacterSJSgirl)
        {
            c.transform.rotation = Quaternion.Euler(Vector3.zero);
            c.SetActive(false);
        }

    }

    /// <summary>
    /// Writes IdSCharacter from the current class's index and TypeBoy as 1 or 0; ChangerMJKorSJS
    /// has already saved TypeCharacter. ReClothes.Start reads all three keys.
    /// </summary>
    public void SetValueCharaterbuyOK()
    {

        switch (m_type)
        {
            case TypeCharater.MKJ:

                PlayerPrefs.SetInt("IdSCharacter", indexMJK);
                if (m_isBoy)
                {
                    PlayerPrefs.SetInt("TypeBoy", 1);
                    
                }
                else
                {
                    PlayerPrefs.SetInt("TypeBoy", 0);
                }
                break;
            case TypeCharater.SJS:

                PlayerPrefs.SetInt("IdSCharacter", indexSJS);
                if (m_isBoy)
                {
                    PlayerPrefs.SetInt("TypeBoy", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("TypeBoy", 0);
                }
                break;
        }
    }
  
}
