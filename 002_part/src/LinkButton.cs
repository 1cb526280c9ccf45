using UnityEngine;

public class LinkButton : MonoBehaviour {
	
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown() {
	}
	
	/// <summary>
	/// Opens the competition page on release rather than on press.
	/// </summary>
	void OnMouseUp() {
		Application.OpenURL("http://jayisgames.com/cgdc9");
	}
}
