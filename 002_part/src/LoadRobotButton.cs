/*
 * A click at full opacity starts GeneralManager.ShowLoadRobotSlots. ChangeLanguage loads a
 * loadRobot texture from Resources, with the current locale appended to its path.
 */
using UnityEngine;

public class LoadRobotButton : MonoBehaviour {
	
	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			generalManager.StartCoroutine(generalManager.ShowLoadRobotSlots());
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        renderer.material.mainTexture = (Texture2D)Resources.Load("RobotCreator/Textures/RobotOptions/loadRobot" + localeManager.CurrentLocale, typeof(Texture2D));
    }
}
