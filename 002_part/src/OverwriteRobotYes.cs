using UnityEngine;

public class OverwriteRobotYes : MonoBehaviour {
	
	public void OnMouseUp () {
		// ConfirmOverwrite is a plain call, not a coroutine; the label reuses "SaveRobotYes".
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			generalManager.ConfirmOverwrite();		
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("SaveRobotYes");
    }
}
