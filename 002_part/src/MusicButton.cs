using UnityEngine;

/// <summary>
/// Button to turn the game music on / off.
/// </summary>
public class MusicButton : MonoBehaviour
{
    private bool musicOn;
	
    public void Start()
    {
        SaveManager saveManager = ( SaveManager ) FindObjectOfType( typeof(SaveManager) );
        musicOn = saveManager.MusicOn;
        // Sets the label to match the loaded on or off state.
        ChangeLanguage();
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
        musicOn = !musicOn;
        // The new state is saved first, then the label is updated to match it.
        saveManager.SaveMusic( musicOn );
        ChangeLanguage();
    }

    /// <summary>
    /// Changes the language of the GameObject's Text Mesh.
    /// </summary>
    public void ChangeLanguage()
    {
        LocaleManager lm = ( LocaleManager ) FindObjectOfType( typeof(LocaleManager) );
        TextMesh text = GetComponent<TextMesh>();
        // The label shows the current state, so the text keys are MusicOn and MusicOff.
        if ( musicOn )
            text.text = lm.GetText( "MusicOn" );
        else text.text = lm.GetText( "MusicOff" );
    }
}
