/*
 * Sets its GUIText to the localized "SkipSceneButton" string on ChangeLanguage.
 */
using UnityEngine;

public class SkipSceneButton : MonoBehaviour {
	
	public void ChangeLanguage(){
		LocaleManager lm = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		guiText.text = lm.GetText("SkipSceneButton");	
	}
}
