/*
 * A click at full opacity starts GeneralManager.DismissUse. Its label is the localized
 * "ChangeType" text, set when the language changes.
 */
using UnityEngine;

public class UseRobotNo : MonoBehaviour {
	
	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			generalManager.StartCoroutine(generalManager.DismissUse());		
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("ChangeType");
    }
}
