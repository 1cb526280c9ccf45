using UnityEngine;

public class MatchText : MonoBehaviour {
	
	
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	/// <summary>
	/// Called by the LocaleManager broadcast; needs a LocaleManager in the scene and a TextMesh on
	/// this object.
	/// </summary>
	public void ChangeLanguage(){
		LocaleManager lm = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		TextMesh tm = 	GetComponent<TextMesh>();
		tm.text = lm.GetText("Menu");
	}
 
}
