/*
 * A click at full opacity starts GeneralManager.StartStage with the inspector-set stage, which is
 * Random by default. The texture path is the enum value's name followed by the current locale.
 */
using UnityEngine;

public class StageSelector : MonoBehaviour {

	[SerializeField] private BackgroundTags stage = BackgroundTags.Random;
	
	public void OnMouseUp () {
		if(Mathf.Approximately(renderer.material.color.a, 1f)){
			GeneralManager generalManager = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
			generalManager.StartCoroutine(generalManager.StartStage(this.stage));	
		}
	}

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        renderer.material.mainTexture = (Texture2D)Resources.Load("RobotCreator/Textures/StageSelect/" + stage + localeManager.CurrentLocale, typeof(Texture2D));
    }
}
