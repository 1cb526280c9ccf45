/*
 * On a click at full opacity, stores the inspector-set face index on the Robot object and starts
 * GeneralManager.RobotOptions. ChangeLanguage does nothing.
 */
using UnityEngine;

public class FaceButton : MonoBehaviour {
	
	[SerializeField]
	private int face;
	
	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			GameObject.Find("Robot").GetComponent<Robot>().RobotFace = this.face;
			generalManager.StartCoroutine(generalManager.RobotOptions());	
		}
	}

    public void ChangeLanguage()
    {
    }
}
