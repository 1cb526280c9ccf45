/*
 * Sets its TextMesh to the localized "SelectCharacter" title when the language changes.
 */
using UnityEngine;

public class SelectCharacterTitle : MonoBehaviour {
	
	public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("SelectCharacter");
    }
}
