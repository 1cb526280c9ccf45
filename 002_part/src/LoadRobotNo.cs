/*
 * "No" answer of the load prompt: a click at full opacity starts GeneralManager.DismissLoad. Its
 * label reuses the localized "SaveRobotNo" text.
 */
using UnityEngine;

public class LoadRobotNo : MonoBehaviour {
	
	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			generalManager.StartCoroutine(generalManager.DismissLoad());		
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("SaveRobotNo");
    }
}
