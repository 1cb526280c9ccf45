/*
 * Sets its TextMesh to the localized "LoadRobotQuestion" prompt when the language changes.
 */
using UnityEngine;

public class LoadRobotQuestion : MonoBehaviour {
	
	public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("LoadRobotQuestion");
    }
}
