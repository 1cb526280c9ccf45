/*
 * "No" answer of the save prompt: a click at full opacity starts GeneralManager.DismissSave. Its
 * label uses the localized "SaveRobotNo" text.
 */
using UnityEngine;

public class SaveRobotNo : MonoBehaviour {
	
	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			generalManager.StartCoroutine(generalManager.DismissSave());		
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("SaveRobotNo");
    }
}
