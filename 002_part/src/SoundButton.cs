using UnityEngine;

/// <summary>
/// Button to turn the game sound on / off.
/// </summary>
public class SoundButton : MonoBehaviour
{
    private bool soundOn;
	
    public void Start()
    {
        SaveManager saveManager = ( SaveManager ) FindObjectOfType( typeof(SaveManager) );
        soundOn = saveManager.SoundOn;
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
        soundOn = !soundOn;
        // The new state is saved first, then the label is updated to match it.
        saveManager.SaveSound( soundOn );
        ChangeLanguage();
    }

    /// <summary>
    /// Changes the language of the GameObject's Text Mesh.
    /// </summary>
    public void ChangeLanguage()
    {
        LocaleManager lm = ( LocaleManager ) FindObjectOfType( typeof(LocaleManager) );
        TextMesh text = GetComponent<TextMesh>();
        // The label shows the current state, so the text keys are SoundOn and SoundOff.
        if ( soundOn )
            text.text = lm.GetText( "SoundOn" );
        else text.text = lm.GetText( "SoundOff" );
    }
}
