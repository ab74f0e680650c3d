/*
 * At Start, shows every GameObject in m_listbt when the saved Buyed flag is 1 and hides them all
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomCharater : MonoBehaviour
{
    public List<GameObject> m_listbt;
    void Start()
    {
        // A missing key is stored as 0, so a first run hides the whole list.
        if (!PlayerPrefs.HasKey("Buyed"))
        {
            PlayerPrefs.SetInt("Buyed", 0);
        }
            if (PlayerPrefs.GetInt("Buyed") == 1)
        {
            foreach (GameObject item in m_listbt)
            {
                item.SetActive(true);
            }

        }
        else
        {
            foreach (GameObject item in m_listbt)
            {
                item.SetActive(false);
            }

        }
    }
}
