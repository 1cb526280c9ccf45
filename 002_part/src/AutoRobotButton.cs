using UnityEngine;

public class AutoRobotButton : MonoBehaviour {
	public void OnMouseUp (){
		// Only select if active
		if (Mathf.Approximately(renderer.material.color.a, 1)){
			GeneralManager gm = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			// Must be set before SelectRobotType runs, since that coroutine picks the next phase
			// from this flag.
			gm.AutoRobot = true;
			// Start next phase depending on the button pressed
			gm.StartCoroutine(gm.SelectRobotType());
		}
	}
	
	// Using a method instead of calling a method for every button
	public void ChangeLanguage (){	
		LocaleManager lm = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
		// The texture name ends with the current locale, so there must be one texture for each
		// locale.
		renderer.material.mainTexture = (Texture2D)Resources.Load("RobotCreator/Textures/RobotOptions/autoRobot" + 
				lm.CurrentLocale, typeof(Texture2D));
	}
}
