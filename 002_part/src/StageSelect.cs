/*
 * When the language changes, swaps the material texture for the chooseStage image of the current
 * locale, loaded from Resources.
 */
using UnityEngine;

public class StageSelect : MonoBehaviour {

    public void ChangeLanguage()
    {
        LocaleManager localeManager = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        renderer.material.mainTexture = (Texture2D)Resources.Load("RobotCreator/Textures/StageSelect/chooseStage" + localeManager.CurrentLocale, typeof(Texture2D));
    }
}
