using UnityEngine;

/// <summary>
/// Button to return to the main menu. Used in the credits page.
/// </summary>
public class BackButton : MonoBehaviour
{
    /// <summary>
    /// Changes the language of the GameObject's Text Mesh.
    /// </summary>
    public void ChangeLanguage()
    {
        LocaleManager lm = ( LocaleManager ) FindObjectOfType( typeof(LocaleManager) );
        TextMesh text = GetComponent<TextMesh>();
        // The text comes from the "Back" locale key; it needs a LocaleManager in the scene.
        text.text = lm.GetText( "Back" );
    }
}
