/*
 * Localizes the arcade-mode button label and, on mouse release, shows or hides the ArcadeOptions
 * Continue entry depending on whether an ArcadeLevel preference is saved.
 */
using UnityEngine;

public class ArcadeModeButton : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnMouseDown() {
		
	}
	
	public void OnMouseUp() {
		// With no saved ArcadeLevel, Continue is moved out to local x 50; otherwise it sits at y
		// -1.75.
		if(!PlayerPrefs.HasKey("ArcadeLevel")) {
			GameObject.Find("ArcadeOptions/Continue").transform.localPosition = new Vector3(50f, 0f, 0f);
		}
		else 
			GameObject.Find("ArcadeOptions/Continue").transform.localPosition = new Vector3(0f, -1.75f, 0f);
		
		
	}

	public void ChangeLanguage() {
		LocaleManager manager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		
		TextMesh mesh = this.GetComponent<TextMesh>();
		
		mesh.text = manager.GetText("ArcadeMode");
		
	}
}
