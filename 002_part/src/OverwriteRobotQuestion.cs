using UnityEngine;

public class OverwriteRobotQuestion : MonoBehaviour {
	
	public void ChangeLanguage()
    {
        // Fills the overwrite question from the current locale's strings.
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("OverwriteRobotQuestion");
    }
}
