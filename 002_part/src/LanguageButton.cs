using UnityEngine;

/// <summary>
/// Button to change the game text language.
/// </summary>
public class LanguageButton : MonoBehaviour
{
    private string language;
	
    public void Start()
    {
        SaveManager saveManager = ( SaveManager ) FindObjectOfType( typeof(SaveManager) );
        // Starts from the saved language so the first click switches away from it.
        language = saveManager.Language;
    }

    public void Update()
    {
    }

    /// <summary>
    /// Called when the mouse is released over the GameObject's collider.
    /// </summary>
    public void OnMouseUp()
    {
        SaveManager saveManager = ( SaveManager ) FindObjectOfType( typeof(SaveManager) );

        // Only two languages. Any value other than "EN" switches to "EN".
        if ( language == "EN" ) language = "ES"; else language = "EN";
        // Only the save is updated here; the labels are not updated from this method.
        saveManager.SaveLanguage( language );
    }

    /// <summary>
    /// Changes the language of the GameObject's Text Mesh.
    /// </summary>
    public void ChangeLanguage()
    {
        LocaleManager lm = ( LocaleManager ) FindObjectOfType( typeof(LocaleManager) );
        TextMesh text = GetComponent<TextMesh>();
        text.text = lm.GetText( "Language" );
    }
}
