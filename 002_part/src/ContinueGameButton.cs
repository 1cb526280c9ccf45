using UnityEngine;
using System.Collections;

/// <summary>
/// Button to continue the Arcade Mode from the level the player saved it.
/// </summary>
public class ContinueGameButton : MonoBehaviour
{
    /// <summary>
    /// Called when the mouse is released over the GameObject's collider.
    /// </summary>
    public void OnMouseUp()
    {
        StartCoroutine( ContinueGame() );
    }

    /// <summary>
    /// Continues Arcade Mode from the last point the player saved it.
    /// </summary>
    private IEnumerator ContinueGame()
    {
        // Fading out the music first lets it stop while the screen goes dark, not at the scene
        // cut.
        MusicManager musicManager = ( MusicManager ) FindObjectOfType( typeof(MusicManager) );
        musicManager.EndClip();

        GeneralManager generalManager = ( GeneralManager ) FindObjectOfType( typeof(GeneralManager) );
        generalManager.VersusCPU = true;
        generalManager.ArcadeMode = true;
        generalManager.Continuing = true;
        // Resumes from the level saved earlier; a missing key gives 0, the first level.
        generalManager.ArcadeLevel = PlayerPrefs.GetInt( "ArcadeLevel" );
        
        // The fade overlay is added and put at depth 0 before any fade starts.
        iTween.CameraFadeAdd();			
        iTween.CameraFadeDepth( 0 );
        // The fade begins one frame later, once the overlay exists.
        yield return new WaitForEndOfFrame();
        iTween.CameraFadeTo( 1.0f, 2.0f );
        // The scene loads after 1.5 s, before the 2 s fade has quite finished.
        yield return new WaitForSeconds( 1.5f );

        Application.LoadLevel( "Fight" );
    }

    /// <summary>
    /// Changes the language of the GameObject's Text Mesh.
    /// </summary>
    public void ChangeLanguage()
    {
        LocaleManager lm = ( LocaleManager ) FindObjectOfType( typeof(LocaleManager) );
        TextMesh text = GetComponent<TextMesh>();
        text.text = lm.GetText( "ContinueGame" );
    }
}
