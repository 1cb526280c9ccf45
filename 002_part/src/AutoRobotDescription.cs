/*
 * Sets this object's TextMesh to the localized "AutoRobotDescription" string whenever
 * ChangeLanguage is called; the other handlers do nothing.
 */
using UnityEngine;

public class AutoRobotDescription : MonoBehaviour {
	public void Start () {
	}
	
	public void Update () {
	}
	
	public void OnMouseDown () {
	}
	
	
	public void OnMouseUp () {
	}
	
	public void ChangeLanguage (){
		LocaleManager lm = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		TextMesh textMesh = GetComponent<TextMesh>();
		textMesh.text = lm.GetText("AutoRobotDescription");
	}
}
