/*
 * "Yes" answer of the load prompt: a click at full opacity calls GeneralManager.ConfirmLoad
 * directly, not as a coroutine. Its label reuses "SaveRobotYes".
 */
using UnityEngine;

public class LoadRobotYes : MonoBehaviour {
	
	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			generalManager.ConfirmLoad();		
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("SaveRobotYes");
    }
}
