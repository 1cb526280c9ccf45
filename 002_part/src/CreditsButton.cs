using UnityEngine;

public class CreditsButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseUp() {

	}
	
	/// <summary>
	/// Label text comes from the "Credits" locale key; needs a LocaleManager in the scene.
	/// </summary>
	public void ChangeLanguage() {
		LocaleManager manager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		
		TextMesh mesh = this.GetComponent<TextMesh>();
		
		mesh.text = manager.GetText("Credits");
		
	}
}
