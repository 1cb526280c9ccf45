/*
 * Fades this message in after a four-second delay and builds a localized greeting around
 * Kongregate.username.
 */
using UnityEngine;

public class WelcomeMessage : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.FadeTo(this.gameObject, iTween.Hash("time", 0.5f, "delay", 4f, "alpha", 1f));
	}
	
	// Update is called once per frame
	void Update () {
	
		
	}
	
	public void ChangeLanguage() {
		LocaleManager manager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		
		TextMesh mesh = this.GetComponent<TextMesh>();
		
		mesh.text = manager.GetText("Welcome1") + Kongregate.username + manager.GetText("Welcome2");
		// Every Guest in the result, including one inside the username, is replaced by the
		// localized Guest word.
		mesh.text = mesh.text.Replace("Guest", manager.GetText("Guest"));
	}

}
