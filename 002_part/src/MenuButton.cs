/*
 * Leaves a fight for the title screen. A click first unpauses through PauseButton if it reports
 * Paused, then hides and moves that button. GoToMenu then stops the music, fades the camera to
 * black while fading the cubes, match texts and this button, and saves the arcade level in arcade
 * mode. Finally it destroys the GUI, manager and robot objects, restores the time scale and loads
 * TitleScreen. ChangeLanguage updates whichever TextMesh or GUIText is attached.
 */
using UnityEngine;
using System.Collections;

public class MenuButton : MonoBehaviour {
	
	public void Start(){}
	
	public void Update(){}

	public void OnMouseUp(){
		if(GameObject.Find("PauseButton")){
			if(GameObject.Find("PauseButton").GetComponent<PauseButton>().Paused){
				// Reuses the pause button's own click handler to leave the paused state, only when
				// it is paused.
				GameObject.Find("PauseButton").GetComponent<PauseButton>().OnMouseUp();
			}
			iTween.FadeTo(GameObject.Find("PauseButton"), 0, 0.01f);
			GameObject.Find("PauseButton").transform.position = new Vector3(100, 100, 100);
		}
		StartCoroutine(GoToMenu());
	}

	private IEnumerator GoToMenu(){
		if(GameObject.Find("MusicManager")){
      		GameObject.Find("MusicManager").GetComponent<MusicManager>().StopAllCoroutines();
		}
		// Waits a frame after stopping MusicManager's coroutines before ending the clip.
		yield return new WaitForEndOfFrame();
		
		MusicManager musicManager = (MusicManager)FindObjectOfType(typeof(MusicManager));
		musicManager.EndClip();
		
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(3);
		// Snaps the fade to clear in 0.01 s, then fades to black over 2 s on the next frame; the 2
		// s wait below lets this finish before the scene changes.
		iTween.CameraFadeTo(0, 0.01f);
		yield return new WaitForEndOfFrame();
		iTween.CameraFadeTo(1, 2);
		
		if(GameObject.Find("Cube1")){
			iTween.FadeTo(GameObject.Find("Cube1"), 0, 1f);
		}
		if(GameObject.Find("Cube2")){
			iTween.FadeTo(GameObject.Find("Cube2"), 0, 1f);
		}
		if(GameObject.Find("MatchText")){
			iTween.FadeTo(GameObject.Find("MatchText"), 0, 1f);
		}
		if(GameObject.Find("VSText")){
			iTween.FadeTo(GameObject.Find("VSText"), 0, 1f);
		}
		iTween.FadeTo(gameObject, 0, 1f);
			
    	yield return new WaitForSeconds(2);
		
		GeneralManager gm = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
		SaveManager sm = (SaveManager)FindObjectOfType(typeof(SaveManager));
		
		// The arcade level is saved only in arcade mode, before GeneralManager is destroyed below.
		if(gm.ArcadeMode){
			sm.SaveArcadeLevel(gm.ArcadeLevel);
		}
		
		if(GameObject.Find("GUI")){
			Destroy(GameObject.Find("GUI"));
		}
		if(GameObject.Find("GameManager")){
			Destroy(GameObject.Find("GameManager"));
		}
		if(GameObject.Find("GeneralManager")){
			Destroy(GameObject.Find("GeneralManager"));
		}
		if(GameObject.Find("Robot1")){
			Destroy(GameObject.Find("Robot1"));
		}
		if(GameObject.Find("Robot2")){
			Destroy(GameObject.Find("Robot2"));
		}
		// Restores normal time before loading, since the fight may have changed the time scale.
		Time.timeScale = 1;
		Application.LoadLevel("TitleScreen");
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        if (GetComponent<TextMesh>())
        {
            TextMesh t = this.GetComponent<TextMesh>();
            t.text = localeManager.GetText("Menu");
        }
        if (guiText)
        {
            guiText.text = localeManager.GetText("Menu");
        }
    }
}// END CLASS
