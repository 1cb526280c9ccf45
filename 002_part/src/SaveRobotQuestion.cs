/*
 * Sets its TextMesh to the localized "SaveRobotQuestion" prompt when the language changes.
 */
using UnityEngine;

public class SaveRobotQuestion : MonoBehaviour {
	
	public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("SaveRobotQuestion");
    }
}
