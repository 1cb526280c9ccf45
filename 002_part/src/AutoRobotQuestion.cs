/*
 * Fills the attached TextMesh with the localized "AutoRobotQuestion" string on each ChangeLanguage
 * call.
 */
using UnityEngine;

public class AutoRobotQuestion : MonoBehaviour {
	public void ChangeLanguage (){
		LocaleManager lm = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		GetComponent<TextMesh>().text = lm.GetText("AutoRobotQuestion");
	}
}
