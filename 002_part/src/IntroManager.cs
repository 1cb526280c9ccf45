/*
 * Plays the intro cutscene as one long Start coroutine. Each step sets the dialog text from
 * LocaleManager keys "Story1" to "Story14", commands the white and black CharacterCube objects,
 * tweens objects and the camera, and switches music clips. Fixed waits between the steps set all
 * of the timing. Awake first decides whether the page URL is allowed. If it is not, Start shows a
 * locked message, waits, opens a page and stops there. Scene objects are looked up by name, so
 * their names must match those used here.
 */
using UnityEngine;
using System.Collections;

public class IntroManager : MonoBehaviour {

	// Variables
	// PRAGMA MARK - Variables -
		public bool enableSiteLock = false;
		
		/// <summary>
		/// These fields are filled in Start after the logo fades, so they stay null during the
		/// first seconds.
		/// </summary>
		private CharacterCube whiteCube;
		private CharacterCube blackCube;
		private WantedObject wantedObject;
		
		/// <summary>
		/// Set in Awake, which Unity runs before Start, so Start reads its final value.
		/// </summary>
		private bool fromLegalPlace = false;
	// PRAGMA MARK - Functions -
		// Use this for initialization
		public void Awake() {
			// <SITELOCK>
				if( enableSiteLock ) {
					// Checks the full page URL with plain substring tests, and any single match
					// sets the flag.
					if( Application.absoluteURL.Contains("webportal.example") || 
						Application.absoluteURL.Contains("puzzlehub.example") ||
						Application.absoluteURL.Contains("contest.mirror.example") ||
						Application.absoluteURL.Contains("questsite.example") || 
						Application.absoluteURL.Contains("partnersite.example") ) {
							fromLegalPlace = true;
					}
				} else {
					// With the lock disabled, every run is treated as allowed.
					fromLegalPlace = true;
				}
			// </SITELOCK>
		}
		
		
		public IEnumerator Start () {
			GameObject.Find("MusicManager").GetComponent<MusicManager>().EndClip();
			
			// These three calls add a fade overlay at depth 0 and make it opaque almost at once,
			// so the scene starts black. The later CameraFadeTo(0, 3) call reveals it.
			iTween.CameraFadeAdd();
			iTween.CameraFadeDepth(0);
			iTween.CameraFadeTo(1.0f, 0.01f);
			
			LocaleManager lm = GetComponent<LocaleManager>();
			
			GUIText txt = GameObject.Find("DialogText").guiText;
			txt.text = string.Empty;
			
			
			// <SITELOCK>
				if( !fromLegalPlace ) {
					txt.text = "This game is sitelocked.\nIf you want to play, go here!";
					GameObject.Find("BraroMex").transform.position = new Vector3(0.5f, 0.15f, 0.0f);
							
					MusicManager lockedMusic = GameObject.Find("MusicManager").GetComponent<MusicManager>();
					lockedMusic.EndClip();
					
					// Moves "Skip" far off screen to (100, 100) so it cannot be used on the locked
					// screen.
					GameObject.Find("Skip").transform.position = new Vector3(100.0f, 100.0f, 0.0f);
					
					yield return new WaitForSeconds(30.0f);
					
					Application.OpenURL("http://webportal.example/contest/");
					// After the page opens, yield break ends the coroutine, so none of the intro
					// runs.
					yield return 0;
					yield break;
				}
			// </SITELOCK>
			yield return new WaitForSeconds(1.0f);
		
			
			MusicManager mm = GameObject.Find("MusicManager").GetComponent<MusicManager>();
			// Turns looping off so intro clip A plays only once.
			mm.audio.loop = false;
			mm.StartClip(mm.clipIntroA,1.0f,0.01f);
			// Fade "A Quest Intertwined In Gears And Cogs"
				iTween.FadeTo(GameObject.Find("Logo"), 1.0f, 3.0f);
				// Each wait matches the 3 s fade. The extra 0.5 s after fading out leaves the logo
				// fully hidden before the text appears.
				yield return new WaitForSeconds(3.0f);
				iTween.FadeTo(GameObject.Find("Logo"), 0.0f, 3.0f);
				
				yield return new WaitForSeconds(3.5f);
				
				txt.text = lm.GetText("Story1");
				
				yield return new WaitForSeconds(3.0f);
				
	
			// Get references to the cubes.
				whiteCube = GameObject.Find("WhiteCube").GetComponent<CharacterCube>();
				blackCube = GameObject.Find("BlackCube").GetComponent<CharacterCube>();
				wantedObject = GameObject.Find("WantedObject").GetComponent<WantedObject>();
			
			
			// Intro where the White Cube explains the basics
				
				txt.text = lm.GetText("Story2");
				
				// The white cube walks in while the 3 s fade from black runs.
				whiteCube.WalkRight();
				
				iTween.CameraFadeTo( 0.0f, 3.0f);
				yield return new WaitForSeconds(3.0f);
				
				txt.text = string.Empty;
		
				yield return new WaitForSeconds(4.0f);
				
				// The stop takes effect at the end of the cube's current walk cycle, not right
				// here.
				whiteCube.Stop();
				
				txt.text = lm.GetText("Story3");
				
				
				// Setting z to -1 brings the dialog text in front of the scene.
				txt.transform.position = new Vector3(txt.transform.position.x,txt.transform.position.y, -1.0f);
				
				blackCube.WalkLeft();
				yield return new WaitForSeconds(7.0f);
				blackCube.Stop();
				
				yield return new WaitForSeconds(3.0f);
				
				whiteCube.TalkHappy();
				blackCube.TalkHappy();
				
				txt.text = lm.GetText("Story4");
				
				yield return new WaitForSeconds(4.0f);
				
				whiteCube.Idle();
				blackCube.Idle();
				
				
			// Blacky moves closer to demonstrate the distance kills it.
				
				
				Vector3 oripos = blackCube.transform.position;
				
				yield return new WaitForSeconds(1.0f);
				
				blackCube.WalkLeft();
				yield return new WaitForSeconds(1.0f);
				blackCube.Stop();
				
				yield return new WaitForSeconds(1.0f);
				// Sets the turn target 1.5 units right of and 0.8 units above the white cube.
				Vector3 wPos = whiteCube.transform.position + (Vector3.right * 1.5f) + (Vector3.up * 0.8f);
				// Started on blackCube, so the coroutine runs on that cube's object.
				blackCube.StartCoroutine( blackCube.TurnAround( wPos ) );
				
				yield return new WaitForSeconds(2.0f);
				
				// GOING TO KILL YOU
				
				txt.text = lm.GetText("Story5");
				
				// Speed is zeroed before both cubes walk right. The white cube's AffectTheRest
				// then drives WantedObject left and scrolls the background, so the cubes appear to
				// travel.
				whiteCube.GetComponent<Character2DMovement>().Speed = 0.0f;
				blackCube.GetComponent<Character2DMovement>().Speed = 0.0f;
			
				whiteCube.WalkRight();			
				blackCube.WalkRight();			
				
				whiteCube.AffectTheRest = true;
				
				yield return new WaitForSeconds(6.0f);
			
				whiteCube.Stop();
				blackCube.Stop();
				yield return new WaitForSeconds(1.0f);
				wantedObject.Stop();
				// Zeroing the scroll here means the background stops even if the last walk frame
				// had left it scrolling at -65.
				GameObject.Find("BGKIntro").GetComponent<CineBackground>().AutoSpeedX = 0.0f;
				
				txt.text = lm.GetText("Story6");
				
				mm.EndClip();
				
				yield return new WaitForSeconds(2.0f);
				
				wantedObject.GetComponentInChildren<ParticleEmitter>().emit = true;
				Camera.mainCamera.GetComponent<Camera2D>().ChangeTarget(wantedObject.transform);
				Camera.mainCamera.orthographicSize = 1f;
				
				mm.CrossFade(mm.clipIntroB);
				
				yield return new WaitForSeconds(1.0f);
				
				txt.text = lm.GetText("Story7");
				
				yield return new WaitForSeconds(6.0f);
				
				txt.text = lm.GetText("Story8");
				iTween.FadeTo(GameObject.Find("CubesFront"), 1f, 3f);
				// Adds 4 to each axis of the "CubesFront" scale over 8 s. Its fade-out starts 4 s
				// later, while it is still growing.
				iTween.ScaleAdd(GameObject.Find("CubesFront"), iTween.Hash("amount", new Vector3(1f,1f,1f)*4f, "time", 8f, "easetype",iTween.EaseType.linear));
				
				yield return new WaitForSeconds(4.0f);
				iTween.FadeTo(GameObject.Find("CubesFront"), 0f, 2f);
				wantedObject.GetComponentInChildren<ParticleEmitter>().emit = false;
				Camera.mainCamera.GetComponent<Camera2D>().ChangeTarget(GameObject.Find("Dummy").transform);
				Camera.mainCamera.orthographicSize = 6f;
				yield return new WaitForSeconds(2.0f);
			
				txt.text = string.Empty;
				yield return new WaitForSeconds(3.0f);
				mm.EndClip();
				
				// "We'll see about that. Together we will fight for a better future\nWhich begins by destroying you"
				txt.text = lm.GetText("Story9");
				whiteCube.TalkHappy();
		
				yield return new WaitForSeconds(3.0f);
			
				txt.text = string.Empty;
				whiteCube.Idle();
				
				blackCube.GetMad();
				
				yield return new WaitForSeconds(1.0f);
				
				// Moves forward and gets mad because he hit and the Wanted Object ?!
				blackCube.GetComponent<Character2DMovement>().Speed = 2.0f;
				// Speed goes back to 2 so this walk really moves the black cube, unlike the
				// in-place walk above.
				blackCube.WalkMadRight();
				
				yield return new WaitForSeconds(1.0f);
				
				blackCube.Stop();
				
				yield return new WaitForSeconds(1.0f);
				
				// Sends the black cube back to the position saved in oripos before its first
				// approach.
				blackCube.StartCoroutine( blackCube.TurnBackAround( oripos ) );
				
				yield return new WaitForSeconds(3.0f);
				// Dialog about that yo;
				txt.text = lm.GetText("Story10");
				blackCube.TalkMad();
				
				yield return new WaitForSeconds(3.0f);
				
				// VS
				txt.text = string.Empty;
				
				// VS
				if( PlayerPrefsX.GetBool("SoundOn") )
				{
					// The versus sound plays at volume 0.6, only when the saved sound flag is on.
					iTween.Stab(this.gameObject, iTween.Hash("audioclip", mm.clipVS, "volume", 0.6f, "delay", 0.01f));
				}
				
				whiteCube.GetMad();
				yield return new WaitForSeconds(1.0f);
				blackCube.GetMad();
				
				yield return new WaitForSeconds(2.0f);
				
				
				mm.StartClip(mm.clipIntroC);
				
				txt.text = lm.GetText("Story11");
				blackCube.TalkMad();
				whiteCube.TalkMad();
				yield return new WaitForSeconds(5.0f);
				
				
			// Cube falls down
				
				if( PlayerPrefsX.GetBool("SoundOn") )
				{
					AudioClip sound = (AudioClip) Resources.Load("Sound/Sfx/mainCubeFallDown", typeof(AudioClip));
					
					iTween.Stab( gameObject, sound, 0.0f );

				}
				
				// "Cube1" drops to (0.175, 0.7, -1) over 2 s. "Cube2" does the same at x 0.825
				// further down.
				iTween.MoveTo( GameObject.Find("Cube1"), new Vector3( 0.175f, 0.7f, -1.0f), 2.0f );
				
				txt.text = lm.GetText("Story12");
				yield return new WaitForSeconds(7.0f);
				
				// Logo Appears
				if( PlayerPrefsX.GetBool("SoundOn") )
				{
					AudioClip sound = (AudioClip) Resources.Load("Sound/Sfx/mainCubeFallDown", typeof(AudioClip));
					iTween.Stab( gameObject, sound, 0.0f );
					
				}
				iTween.MoveTo( GameObject.Find("Cube2"), new Vector3( 0.825f, 0.7f, -1.0f), 2.0f );
				
				txt.text = lm.GetText("Story13");
				yield return new WaitForSeconds(7.0f);
				
				iTween.FadeTo(GameObject.Find("CubesFront/Bgk"), 1.0f, 3.0f);
				
				
				txt.text = string.Empty;
				
				yield return new WaitForSeconds(2.0f);
				
					
				txt.text = lm.GetText("Story14");
				yield return new WaitForSeconds(4.0f);
				
				iTween.CameraFadeTo( 1.0f, 3.0f);
				mm.EndClip();
				
				yield return new WaitForSeconds(4.0f);
				
				// Reached only when Start runs through every step. It submits a count of 1 under
				// "WatchedIntroNoSkip".
				Kongregate.SubmitStat("WatchedIntroNoSkip", 1);
				
				Application.LoadLevel("TitleScreen");
	}

	public void Update () {
	}
}
