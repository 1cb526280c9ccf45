using UnityEngine;

public class Outro : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Without WonGame the outro is parked 100 units off to the side.
		if(!PlayerPrefs.HasKey("WonGame")) {
			transform.position = new Vector3(100, 0, 0);		
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseUp() {
	}
}
