/*
 * Seeds the three PlayerPrefs keys that ShopCharater and ReClothes read, with SJS, 0 and 0, only
 * when a key is missing, so saved choices are kept.
 */
using UnityEngine;

public class ValueShop : MonoBehaviour {
    public const string TypeCharacter = "TypeCharacter";
    public const string TypeBoy = "TypeBoy";
    public const string IdSCharacter = "IdSCharacter";

	// Use this for initialization
	void Awake () {
	    if(!PlayerPrefs.HasKey(TypeCharacter))
        {
            PlayerPrefs.SetString(TypeCharacter,"SJS");
        }

        if (!PlayerPrefs.HasKey(TypeBoy))
        {
            PlayerPrefs.SetInt(TypeBoy,0);
        }

        if (!PlayerPrefs.HasKey(IdSCharacter))
        {
            PlayerPrefs.SetInt(IdSCharacter, 0);
        }

    }
	
}
