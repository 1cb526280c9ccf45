using UnityEngine;

public class CreateRobotButton : MonoBehaviour {
	public void OnMouseUp (){
		// Only select if active
		if (Mathf.Approximately(renderer.material.color.a, 1)){
			GeneralManager gm = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			// Manual building; must be set before SelectRobotType runs.
			gm.AutoRobot = false;
			// Start next phase depending on the button pressed
			gm.StartCoroutine(gm.SelectRobotType());
		}
	}
	
	// Using a method instead of calling a method for every button
	public void ChangeLanguage (){
		LocaleManager lm = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		// Needs a createRobot texture for each locale, named with the locale at the end.
		renderer.material.mainTexture = (Texture2D)Resources.Load("RobotCreator/Textures/RobotOptions/createRobot" + 
				lm.CurrentLocale, typeof(Texture2D));
	}
}
