/*
 * Keeps one music player alive across scenes: the first instance renames itself "MusicManager" and
 * persists, while later instances destroy themselves in Awake. Each level load picks a track by
 * level index, and level 3 runs a timed sequence. StartClip and DoCross fade volume with
 * iTween.AudioTo and do nothing unless the "MusicOn" preference is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour {
	public MusicManager manager;
	
	public AudioClip clipIntroA;
	public AudioClip clipIntroB;
	public AudioClip clipIntroC;
	
	public AudioClip clipTitleScreen;
	public AudioClip clipRobotCreator;
	public AudioClip clipJunkyard;
	public AudioClip clipFactory;
	public AudioClip clipField;
	public AudioClip clipCity;
	
	public AudioClip clipLastBattle;
	
	public AudioClip clipVS;
	public AudioClip clipWin;
	
	public AudioClip clipOutroA;
	public AudioClip clipOutroB;
	
	float audioTime;
	
	// Use this for initialization
	public void Awake () { 
		// A second copy is only detected once the first has renamed itself, because
		// GameObject.Find matches by name.
		if(GameObject.Find("MusicManager") && GameObject.Find("MusicManager") != gameObject){ 
			Destroy(gameObject);
		}
		else{    
	      manager = this;
			DontDestroyOnLoad(gameObject);
			name = "MusicManager";
			audio.loop = false;
		}
	}
	
	public void OnLevelWasLoaded(int level){
		if(level == 1){
			audio.loop = true;
			StartClip(clipTitleScreen,0.3f,0.01f);
		}
		
		if(level == 2){
			audio.loop = true;
			StartClip(clipRobotCreator,0.3f);
		
		}
		
		if(level == 3){
			StartCoroutine(DoVSMusic());
		}
	}
	
	IEnumerator DoVSMusic(){
		GeneralManager gm =  (GeneralManager)FindObjectOfType(typeof(GeneralManager));
		// The last arcade level plays its battle track at once. Otherwise a 2 s wait, the VS clip
		// gated on "SoundOn" rather than "MusicOn", 4 s, a 1.5 s fade-out and 1.5 s more precede
		// the stage track; a stage outside these four cases leaves silence.
		if(gm.ArcadeMode && gm.ArcadeLevel == 3){
			StartClip(clipLastBattle,0.4f,0.01f);
			yield return 0;
		}else{
		
			yield return new WaitForSeconds(2.0f);
			if(PlayerPrefsX.GetBool("SoundOn")){
		        audio.loop = false;
				audio.volume = 0.6f;
				audio.clip = clipVS;
				audio.Play();
			}
			
			yield return new WaitForSeconds(4.0f);
			EndClip();
			audio.loop = true;
			yield return new WaitForSeconds(1.5f);
			
			
			switch(gm.StageSelected){
				case BackgroundTags.City:
					StartClip(clipCity,0.6f,0.01f);
					break;
				case BackgroundTags.Factory:
					StartClip(clipFactory,0.6f,0.01f);
					break;
				case BackgroundTags.Junkyard:
					StartClip(clipJunkyard,0.6f,0.01f);
					break;
				case BackgroundTags.Landscape:
					StartClip(clipField,0.5f,0.01f);
					break;	
			}
			
		}
		
	}
	
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public void CrossFade(AudioClip newClip){
		if(PlayerPrefsX.GetBool("MusicOn")){
			
			StartCoroutine(DoCross(newClip));
			
		}
	}
	
	public void EndClip(){
		iTween.AudioTo(gameObject,0.0f,1,1.5f);
	}
	
	public void StartClip(AudioClip newClip){
		if(PlayerPrefsX.GetBool("MusicOn")){
			audio.volume = 0.0f;
			audio.clip = newClip;
			audio.Play();
			iTween.AudioTo(gameObject,0.6f,1,1.5f);
		}
			
	}
	
	public void StartClip(AudioClip newClip, float volume){
		if(PlayerPrefsX.GetBool("MusicOn")){
			audio.volume = 0.0f;
			audio.clip = newClip;
			audio.Play();
			iTween.AudioTo(gameObject,volume,1,1.5f);
		}
			
	}
	
	/// <summary>
	/// The third argument goes where the other overloads pass 1.5 as the fade time, so 0.01 makes
	/// the rise nearly instant.
	/// </summary>
	public void StartClip(AudioClip newClip, float volume, float delay){
		if(PlayerPrefsX.GetBool("MusicOn")){
			audio.volume = 0.0f;
			audio.clip = newClip;
			audio.Play();
			iTween.AudioTo(gameObject,volume,1,delay);
		}
			
	}
	
	public void PauseMusic(){
		// The position is saved so ResumeMusic can restore it after Play, which would otherwise
		// restart from the beginning.
		audioTime = audio.time;
		audio.Pause();
	}
	
	public void ResumeMusic(){
		audio.Play();
		audio.time = audioTime;
	}
	
	
	/// <summary>
	/// The wait of 2.5 s outlasts the 1.5 s fade-out, so the clip swaps only once the volume has
	/// reached 0.
	/// </summary>
	IEnumerator DoCross(AudioClip newClip){
		iTween.AudioTo(gameObject,0.0f,1,1.5f);
		yield return new WaitForSeconds(2.5f);
		audio.clip = newClip;
		audio.Play();
		yield return new WaitForEndOfFrame();
		iTween.AudioTo(gameObject,0.6f,1,1.5f);
	}
	
}
