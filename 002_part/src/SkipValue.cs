/*
 * Sets its TextMesh to the localized "SkipValue" text when the language changes.
 */
using UnityEngine;

public class SkipValue : MonoBehaviour {
    
	public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("SkipValue");
    }
}
