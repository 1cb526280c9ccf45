/*
 * A click at full opacity starts GeneralManager.RegenerateRobot. Its label is the localized
 * "UseRobotNew" text, set when the language changes.
 */
using UnityEngine;

public class UseRobotNew : MonoBehaviour {
	
	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			generalManager.StartCoroutine(generalManager.RegenerateRobot());		
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("UseRobotNew");
    }
}
