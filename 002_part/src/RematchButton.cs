/*
 * Restarts the fight on click. It ends the music clip, fades the camera overlay to full opacity
 * over two seconds, then destroys the GUI and GameManager objects. It keeps Rematch alive and
 * loads the Fight level. ChangeLanguage sets the TextMesh to the localized Rematch text.
 */
using UnityEngine;
using System.Collections;

public class RematchButton : MonoBehaviour
{
	
	public void Start()
	{
		
	}
	
	public void Update()
	{
	}
	
	public void OnMouseUp()
	{
		StartCoroutine(ReloadFight());
	}
	
	IEnumerator ReloadFight()
	{
		((MusicManager)FindObjectOfType(typeof(MusicManager))).EndClip();
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(3);
		iTween.CameraFadeTo(1f,2f);
		yield return new WaitForSeconds(2f);
		if (GameObject.Find("GUI")) {
			Destroy(GameObject.Find("GUI"));
		}
		if (GameObject.Find("GameManager")) {
			Destroy(GameObject.Find("GameManager"));
		}
		DontDestroyOnLoad(GameObject.Find("Rematch"));
		Application.LoadLevel("Fight");
	}
	
	
	public void ChangeLanguage() {
		LocaleManager localeMan = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		TextMesh txtMesh = GetComponent<TextMesh>();
		
		txtMesh.text = localeMan.GetText("Rematch");
	}
}
