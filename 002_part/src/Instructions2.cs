using UnityEngine;

/// <summary>
/// Loads the respective language material for the Instructions2 page.
/// </summary>
public class Instructions2 : MonoBehaviour
{
    public void ChangeLanguage()
    {
        LocaleManager lm = ( LocaleManager ) FindObjectOfType( typeof(LocaleManager) );
        // The texture name is the page name followed by the current locale, so each locale needs
        // its own texture.
        renderer.material.mainTexture =
            ( Texture2D ) Resources.Load( "TitleScreen/Textures/Instructions2" + lm.CurrentLocale, typeof(Texture2D) );
    }
}
