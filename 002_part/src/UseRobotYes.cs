/*
 * A click at full opacity starts GeneralManager.ConfirmUse. Its label is the localized
 * "UseRobotYes" text, set when the language changes.
 */
using UnityEngine;

public class UseRobotYes : MonoBehaviour {
	
	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			generalManager.StartCoroutine(generalManager.ConfirmUse());		
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("UseRobotYes");
    }
}
