/*
 * When ChangeLanguage is called, sets this object's TextMesh to the LocaleManager text for the
 * Speed key.
 */
using UnityEngine;

public class SpeedStat : MonoBehaviour {

	public void ChangeLanguage() {
		LocaleManager manager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		
		TextMesh mesh = this.GetComponent<TextMesh>();
		
		mesh.text = manager.GetText("Speed");
		
	}
	
}
