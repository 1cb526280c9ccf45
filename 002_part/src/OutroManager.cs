/*
 * Runs the ending cutscene as one Start coroutine, a timed chain of about 115 seconds of waits. It
 * swaps localized story lines into the DialogText GUIText, fades the cubes and the camera, plays
 * music and stingers when SoundOn is set, and drives the character animations. The white cube,
 * black cube and wanted object are looked up after the first wait and reused later. After the last
 * text it submits a stat and loads TitleScreen, so every object it finds by name must be present
 * for the whole run.
 */
using UnityEngine;
using System.Collections;

public class OutroManager : MonoBehaviour {
	
	CharacterCube whiteCube;
	CharacterCube blackCube;
	WantedObject wantedObject;

	// Use this for initialization
	public IEnumerator Start () {
		// Always fade out the cubes at beginning
		iTween.FadeTo(GameObject.Find ("OtherCubes1"), 0, 0.01f);
		iTween.FadeTo(GameObject.Find ("OtherCubes2"), 0, 0.01f);
		iTween.FadeTo(GameObject.Find ("OtherCubes3"), 0, 0.01f);
		iTween.FadeTo(GameObject.Find ("OtherCubes4"), 0, 0.01f);
		GameObject pinkCube = GameObject.Find ("PinkCube");
		// Hide pink Cube
		pinkCube.transform.localScale = Vector3.zero;
		// Cache the Music Manager
		MusicManager mm = GameObject.Find("MusicManager").GetComponent<MusicManager>();
		// Fade in the camera from black
		iTween.CameraFadeAdd();
		// The camera fade overlay turns opaque almost at once, and after one second it clears over
		// 3 seconds.
		iTween.CameraFadeDepth(0);
		iTween.CameraFadeTo(1f, 0.01f);
		// Get the locale manager and the GUI text for displaying the story
		LocaleManager lm = GetComponent<LocaleManager>();
		GUIText txt = GameObject.Find ("DialogText").guiText;
		txt.text = string.Empty;
		// Wait till initial fade in to start actual outro
		yield return new WaitForSeconds(1f);
		iTween.CameraFadeTo(0f,3f);
		
		// Initialize caches for outro
		whiteCube = GameObject.Find ("WhiteCube").GetComponent<CharacterCube>();
		blackCube = GameObject.Find ("BlackCube").GetComponent<CharacterCube>();
		wantedObject = GameObject.Find ("WantedObject").GetComponent<WantedObject>();

		// Looping is off for the stingers and middle clip, and is turned back on before the last
		// clip so that it loops.
		mm.audio.loop = false;
		// Stab to create suspension
		if (PlayerPrefsX.GetBool("SoundOn")){
			iTween.Stab(gameObject, iTween.Hash("audioclip", mm.clipVS,"volume", 0.6f,"delay",0.01f));
		}
		// Wait five seconds while story finishes being displayed
		yield return new WaitForSeconds(5f);
		txt.text = lm.GetText("StoryOutro1");
		yield return new WaitForSeconds(5f);
		// Stab to create suspension
		if (PlayerPrefsX.GetBool("SoundOn")){
			iTween.Stab(gameObject, iTween.Hash("audioclip", mm.clipVS,"volume", 0.6f,"delay",0.01f));
		}
		txt.text = lm.GetText("StoryOutro2");
		yield return new WaitForSeconds(5f);
		txt.text = lm.GetText("StoryOutro3");
		iTween.FadeTo(GameObject.Find ("OtherCubes1"), 1, 5f);
		iTween.FadeTo(GameObject.Find ("OtherCubes2"), 1, 5f);
		iTween.FadeTo(GameObject.Find ("OtherCubes3"), 1, 5f);
		iTween.FadeTo(GameObject.Find ("OtherCubes4"), 1, 5f);
		yield return new WaitForSeconds(3f);
		mm.StartClip(mm.clipOutroA);
		// Stop emission for the particle effects and zoom camera	
		yield return new WaitForSeconds(4f);
		txt.text = lm.GetText("StoryOutro4");
		// The particles stop and the orthographic camera zooms to size 1 on the wanted object;
		// later it returns to size 6 on the Dummy target.
		wantedObject.GetComponentInChildren<ParticleEmitter>().emit = false;
		Camera.mainCamera.GetComponent<Camera2D>().ChangeTarget(wantedObject.transform);
		Camera.mainCamera.orthographicSize = 1;
		yield return new WaitForSeconds(5f);
		// Fade out object, zoom back camera and end music
		txt.text = lm.GetText("StoryOutro5");
		iTween.FadeTo(wantedObject.gameObject, 0, 3f);
		yield return new WaitForSeconds(5f);
		wantedObject.GetComponentInChildren<ParticleEmitter>().emit = false;
		Camera.mainCamera.GetComponent<Camera2D>().ChangeTarget(GameObject.Find("Dummy").transform);
		Camera.mainCamera.orthographicSize = 6;
		mm.EndClip();
		
		// Show pink Cube
		txt.text = string.Empty;
		// From here the pink cube walks in for 8 seconds, stops, and then trades Look, Talk and
		// TalkInjured animations with the injured cubes.
		yield return new WaitForSeconds(4f);
		txt.text = lm.GetText("StoryOutro6");
		pinkCube.GetComponent<CharacterCube>().WalkLeft();
		yield return new WaitForSeconds(8f);
		txt.text = string.Empty;
		pinkCube.GetComponent<CharacterCube>().Stop();
		yield return new WaitForSeconds(1f);
		pinkCube.GetComponent<AnimaMultiSprite>().PlayAnimation("Look");
		yield return new WaitForSeconds(2f);
		txt.text = lm.GetText("StoryOutro7");
		pinkCube.GetComponent<AnimaMultiSprite>().PlayAnimation("Talk");
		yield return new WaitForSeconds(6f);
		txt.text = lm.GetText("StoryOutro8");
		pinkCube.GetComponent<AnimaMultiSprite>().PlayAnimation("Idle");
		whiteCube.GetComponent<AnimaMultiSprite>().PlayAnimation("TalkInjured");
		blackCube.GetComponent<AnimaMultiSprite>().PlayAnimation("TalkInjured");
		yield return new WaitForSeconds(6f);
		txt.text = lm.GetText("StoryOutro9");
		pinkCube.GetComponent<AnimaMultiSprite>().PlayAnimation("Talk");
		whiteCube.GetComponent<AnimaMultiSprite>().PlayAnimation("InjuredIdle");
		blackCube.GetComponent<AnimaMultiSprite>().PlayAnimation("InjuredIdle");
		yield return new WaitForSeconds(6f);
		mm.audio.loop = true;
		mm.StartClip(mm.clipOutroB,0.4f,1.5f);
		txt.text = lm.GetText("StoryOutro10");
		yield return new WaitForSeconds(6f);
		txt.text = lm.GetText("StoryOutro11");
		yield return new WaitForSeconds(6f);
		txt.text = string.Empty;
		pinkCube.GetComponent<AnimaMultiSprite>().PlayAnimation("GetHappy");
		yield return new WaitForSeconds(3f);
		whiteCube.GetComponent<AnimaMultiSprite>().PlayAnimation("GetHappy");
		blackCube.GetComponent<AnimaMultiSprite>().PlayAnimation("GetHappy");
		yield return new WaitForSeconds(3f);
		txt.text = lm.GetText("StoryOutro12");
		yield return new WaitForSeconds(6f);
		
		// Fade out camera
		iTween.CameraFadeTo(1f, 3f);
		yield return new WaitForSeconds(3f);
		
		// The last two texts appear over a black screen; the stat is sent only if the coroutine
		// runs this far without being stopped.
		txt.text = lm.GetText("StoryOutro13");
		yield return new WaitForSeconds(7f);
		txt.text = lm.GetText("TheEnd");
		
		Kongregate.SubmitStat("WatchedOutroNoSkip", 1);
		
		// The end text stays 15 seconds before the title screen loads.
		yield return new WaitForSeconds(15f);
		
		// Return to title screen
		Application.LoadLevel("TitleScreen");
	}
	
	public void Update () {
	}
}
