using UnityEngine;

public class OverwriteRobotNo : MonoBehaviour {
	
	public void OnMouseUp () {
		// Acts only at full opacity and cancels the overwrite; its label reuses the "SaveRobotNo"
		// string.
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			generalManager.StartCoroutine(generalManager.DismissOverwrite());		
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("SaveRobotNo");
    }
}
