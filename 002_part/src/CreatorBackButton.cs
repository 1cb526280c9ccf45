/*
 * Back button for the robot creator. Its label and click sound follow GeneralManager's creator
 * state: in the Initial state it reads "Menu" with the stronger sound, otherwise "Back" with the
 * normal one. Update relabels it only while it is almost transparent. A click acts only when the
 * button is fully opaque, and hands control to DoCreatorBackButton.
 */
using UnityEngine;

public class CreatorBackButton : MonoBehaviour {
	
	public void Update(){
		GameObject generalManager = GameObject.Find("GeneralManager");
		if(generalManager){
			// Relabelling only below 0.1 alpha means the text never changes while the player can
			// see the button.
			if(renderer.material.color.a < 0.1f){
				if(generalManager.GetComponent<GeneralManager>().CurrentCreatorState == CreatorStateEnum.Initial){
					LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
					GetComponent<TextMesh>().text = localeManager.GetText("Menu");
                    GetComponent<ButtonMouseOver>().StrongerSound = true;
				}else{
					LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
					GetComponent<TextMesh>().text = localeManager.GetText("Back");
                    GetComponent<ButtonMouseOver>().StrongerSound = false;
				}
			}			
		}
	}
	
	public void OnMouseUp () {
		// Ignores clicks while the button is fading in or out.
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			// The coroutine runs on the GeneralManager, so it does not depend on this button
			// staying alive.
			generalManager.StartCoroutine(generalManager.DoCreatorBackButton());
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        GetComponent<TextMesh>().text = localeManager.GetText("Back");
        GetComponent<ButtonMouseOver>().StrongerSound = false;

        GameObject generalManager = GameObject.Find("GeneralManager");
        // The Back defaults are set first and replaced by Menu only when the manager exists and is
        // in the Initial state.
        if (generalManager && generalManager.GetComponent<GeneralManager>().CurrentCreatorState == CreatorStateEnum.Initial)
        {
            GetComponent<TextMesh>().text = localeManager.GetText("Menu");
            GetComponent<ButtonMouseOver>().StrongerSound = true;
        }
    }
}
