/*
 * On a click at full opacity, stores the inspector-set type string on the Robot object. It then
 * starts CreateAutoRobotType when the manager's AutoRobot is set, otherwise CreateRobotType.
 */
using UnityEngine;

public class TypeButton : MonoBehaviour {

	[SerializeField] private string type = string.Empty;
	
	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			GameObject.Find("Robot").GetComponent<Robot>().RobotType = this.type;
			if(!generalManager.AutoRobot){
				generalManager.StartCoroutine(generalManager.CreateRobotType());
			}else{
				generalManager.StartCoroutine(generalManager.CreateAutoRobotType());	
			}
		}
	}

    public void ChangeLanguage()
    {
    }
}
