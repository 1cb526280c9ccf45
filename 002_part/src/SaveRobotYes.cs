/*
 * "Yes" answer of the save prompt: a click at full opacity starts GeneralManager.ShowSaveSlots.
 * Its label uses the localized "SaveRobotYes" text.
 */
using UnityEngine;

public class SaveRobotYes : MonoBehaviour {
	
	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			generalManager.StartCoroutine(generalManager.ShowSaveSlots());		
		}
	}

	public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("SaveRobotYes");
    }	
}
