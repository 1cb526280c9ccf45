/*
 * When ChangeLanguage is called, sets this object's TextMesh to the LocaleManager text for the
 * Mace key.
 */
using UnityEngine;

public class MaceTitle : MonoBehaviour {
	
	public void ChangeLanguage() {
		LocaleManager manager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		
		TextMesh mesh = this.GetComponent<TextMesh>();
		
		mesh.text = manager.GetText("Mace");
		
	}
	
}
