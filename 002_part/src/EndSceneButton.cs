/*
 * Sets this object's GUIText to the localized "EndSceneButton" string.
 */
using UnityEngine;

public class EndSceneButton : MonoBehaviour {
	
	public void ChangeLanguage() {
		LocaleManager lm = (LocaleManager) FindObjectOfType(typeof(LocaleManager));
		
		guiText.text = lm.GetText("EndSceneButton");
	}
}
