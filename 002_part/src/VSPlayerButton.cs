/*
 * On release, ends the music and sets GeneralManager for a two-player match with no arcade, CPU or
 * continue. It then fades the camera out and loads the RobotCreator scene.
 */
using UnityEngine;
using System.Collections;

public class VSPlayerButton : MonoBehaviour {

	void OnMouseUp() {
		StartCoroutine(LoadRobotCreator());
	}
	
	IEnumerator LoadRobotCreator() {
		
		MusicManager mm = (MusicManager) FindObjectOfType(typeof(MusicManager));
		mm.EndClip();
		
		GeneralManager gm = (GeneralManager) FindObjectOfType(typeof(GeneralManager));
		gm.CpuDifficulty = 0;
		gm.VersusCPU = false;
		gm.ArcadeMode = false;
		gm.Continuing = false;
		
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(0);
		yield return new WaitForEndOfFrame();
		
		iTween.CameraFadeTo(1, 2);
		// The scene loads after 1.5 s, before the 2 s fade has finished.
		yield return new WaitForSeconds(1.5f);
		
		Application.LoadLevel("RobotCreator");
	}

	public void ChangeLanguage() {
		LocaleManager manager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		
		TextMesh mesh = this.GetComponent<TextMesh>();
		
		mesh.text = manager.GetText("VSPlayer");
	}
}
