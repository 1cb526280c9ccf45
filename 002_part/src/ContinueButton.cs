/*
 * Ends the music clip on mouse release, fades the camera to black, destroys the GUI, GameManager
 * and Robot2 objects if present, and reloads the Fight scene. ChangeLanguage sets the TextMesh to
 * the localized "Continue" text.
 */
using UnityEngine;
using System.Collections;

public class ContinueButton : MonoBehaviour {

	public void Start(){}
	
	public void Update(){}

	public void OnMouseUp(){
		StartCoroutine(ReloadFight());
	}	
	
	private IEnumerator ReloadFight(){
		MusicManager musicManager = (MusicManager)FindObjectOfType(typeof(MusicManager));
		musicManager.EndClip();
		
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(3);
		// Waits one frame after adding the fade overlay before starting the 2 s fade. The 1.5 s
		// wait lets most of the fade play before objects vanish.
		yield return new WaitForEndOfFrame();
		iTween.CameraFadeTo(1, 2);
		yield return new WaitForSeconds(1.5f);
		
		if(GameObject.Find("GUI")){
			Destroy(GameObject.Find("GUI"));
		}
		if(GameObject.Find("GameManager")){
			Destroy(GameObject.Find("GameManager"));
		}
		if(GameObject.Find("Robot2")){
			Destroy(GameObject.Find("Robot2"));
		}
		Application.LoadLevel("Fight");	
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        TextMesh t = this.GetComponent<TextMesh>();
        t.text = localeManager.GetText("Continue");
    }
}// END CLASS
