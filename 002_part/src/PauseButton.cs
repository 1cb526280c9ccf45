/*
 * Toggles game pause on click: it relabels the button, pauses or resumes music, dims the camera
 * fade and freezes Time.timeScale. OnMouseUp starts the Pause coroutine only when no toggle is
 * running. The changing flag stays set until that coroutine ends. During the coroutine, paused
 * still holds the old state and only flips at the end.
 */
using UnityEngine;
using System.Collections;

public class PauseButton : MonoBehaviour
{
	[SerializeField] private bool paused = false;
	private float prevTimeScale;
	
	private bool changing = false;
	private float prevFade = 0f;
		
	public bool Paused {
		get {
			return paused;
		}
	}
	
	public void Start()
	{
	}
	public void Update()
	{
		
	}
	
	public void OnMouseUp()
	{
		if (!changing)
		{
			StartCoroutine(Pause());
		}
	}
	
	
	
	IEnumerator Pause()
	{
		changing = true;
		paused = !paused;
		// paused is flipped around this call so the label shows the state after the toggle,
		// meaning pausing shows Resume.
		ChangeLanguage();
		paused = !paused;
		if (!paused)
		{
			if (GameObject.Find("MusicManager")) {
				GameObject.Find("MusicManager").GetComponent<MusicManager>().PauseMusic();
			}
			yield return new WaitForEndOfFrame();
			prevFade = GameObject.Find("iTween Camera Fade").guiTexture.color.a;

			// Only a nearly clear screen is dimmed: an alpha of 0.05 fades to 0.4, and resuming
			// fades back to 0.05.
			if (prevFade <= 0.1f) {
				iTween.CameraFadeTo(iTween.Hash("amount", 0.4f, "time", 0.3f, "ignoretimescale", true));
			}
			yield return new WaitForSeconds(0.3f);
		
			prevTimeScale = Time.timeScale;
			Time.timeScale = 0;
			
		}
		else
		{
			// The time scale is restored before the waits, because WaitForSeconds does not advance
			// while the time scale is zero.
			Time.timeScale = prevTimeScale;
			if (GameObject.Find("MusicManager")) {
				GameObject.Find("MusicManager").GetComponent<MusicManager>().ResumeMusic();
			}
			yield return new WaitForEndOfFrame();

			iTween.CameraFadeTo(iTween.Hash("amount", prevFade, "time", 0.3f, "ignoretimescale", true));
			yield return new WaitForSeconds(0.3f);
		}
		changing = false;
		paused = !paused;
	}
	
	public void ChangeLanguage()
	{
		LocaleManager localeMan = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
	
		if (GetComponent<TextMesh>()) {
			TextMesh txtMesh = GetComponent<TextMesh>();
			
			if (!paused) {
				txtMesh.text = localeMan.GetText("Pause");
			}
			else {
				txtMesh.text = localeMan.GetText("Resume");
			}	
		}
		
		if (guiText) {
			if (!paused) {
				guiText.text = localeMan.GetText ("Pause");
			}
			else {
				guiText.text = localeMan.GetText ("Resume");
			}	
		}
	}
}
