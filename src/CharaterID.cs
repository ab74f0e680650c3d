/*
 * Sets one character's ownership from a saved PlayerPrefs flag each time the component is enabled,
 * then shows the buy or the select button on ManagerOwerCharater.Instance to match; BuyCompelete
 * stores the flag as 1 and swaps the two buttons.
 */
using UnityEngine;

public class CharaterID : MonoBehaviour
{
    public bool m_owned;
    public string Playpref_charater;
    public bool m_isfree;
    public int m_goldneedUnlock;

    void OnEnable()
    {
        if (!PlayerPrefs.HasKey(Playpref_charater))
        {
            PlayerPrefs.SetInt(Playpref_charater, 0);
        }
        // Free characters are rewritten to 1 on every enable, so they always count as owned.
        if (m_isfree)
        {
            PlayerPrefs.SetInt(Playpref_charater, 1);
        }
        if(PlayerPrefs.GetInt(Playpref_charater) == 1)
        {
            m_owned=true;
            ManagerOwerCharater.Instance.m_btbuy.SetActive(false);
            ManagerOwerCharater.Instance.m_btsellect.SetActive(true);
        }
        else
        {
            ManagerOwerCharater.Instance.m_btbuy.SetActive(true);
            // With m_goldneedUnlock at 500 the label reads Buy 500$.
            ManagerOwerCharater.Instance.m_txtbuy.text = "Buy " + m_goldneedUnlock + "$";
            ManagerOwerCharater.Instance.m_btsellect.SetActive(false);
            m_owned = false;
        }
    }

    public void BuyCompelete()
    {
        PlayerPrefs.SetInt(Playpref_charater,1);
        ManagerOwerCharater.Instance.m_btbuy.SetActive(false);
        ManagerOwerCharater.Instance.m_btsellect.SetActive(true);
    }
}
