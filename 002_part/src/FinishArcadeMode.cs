/*
 * Shows a localized arcade-mode label. Once a WonGame preference exists, Update overwrites the
 * label every frame with the FinishedArcadeMode text.
 */
using UnityEngine;

public class FinishArcadeMode : MonoBehaviour {
			
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// ChangeLanguage uses the FinishArcadeMode key instead, but while WonGame is set the next
		// frame replaces that text.
		if(PlayerPrefs.HasKey("WonGame")) {
			LocaleManager manager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
			
			TextMesh mesh = this.GetComponent<TextMesh>();
			
			mesh.text = manager.GetText("FinishedArcadeMode");
		}
	}
	
	void OnMouseDown() {

	}
	
	void OnMouseUp() {
		
	}
	
	public void ChangeLanguage() {
		LocaleManager manager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		
		TextMesh mesh = this.GetComponent<TextMesh>();
		
		mesh.text = manager.GetText("FinishArcadeMode");
	}
}
