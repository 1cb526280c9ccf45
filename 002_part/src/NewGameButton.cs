using UnityEngine;
using System.Collections;

/// <summary>
/// Button to start a new Arcade Mode game.
/// </summary>
public class NewGameButton : MonoBehaviour
{
    /// <summary>
    /// Called when the mouse is released over the GameObject's collider.
    /// </summary>
    public void OnMouseUp()
    {
        // Both flags are set again at the start of every new run.
        PlayerPrefsX.SetBool( "Unbeaten", true );
        PlayerPrefsX.SetBool( "UnbeatenFights", true );
        GeneralManager generalManager = ( GeneralManager ) FindObjectOfType( typeof(GeneralManager) );
        generalManager.VersusCPU = true;
        generalManager.ArcadeMode = true;
        // A new run starts at level 0, not as a continued one.
        generalManager.ArcadeLevel = 0;
        generalManager.Continuing = false;
        StartCoroutine( LoadRobotCreator() );
    }

    /// <summary>
    /// Loads the RobotCreator scene.
    /// </summary>
    private IEnumerator LoadRobotCreator()
    {
        MusicManager musicManager = ( MusicManager ) FindObjectOfType( typeof(MusicManager) );
        musicManager.EndClip();

        // Same fade sequence as the continue button: overlay at depth 0, wait a frame, fade for 2
        // s, load after 1.5 s.
        iTween.CameraFadeAdd();			
        iTween.CameraFadeDepth( 0 );
        yield return new WaitForEndOfFrame();
        iTween.CameraFadeTo( 1.0f, 2.0f );
        yield return new WaitForSeconds( 1.5f );
        Application.LoadLevel( "RobotCreator" );
    }

    /// <summary>
    /// Changes the language of the GameObject's Text Mesh.
    /// </summary>
    public void ChangeLanguage()
    {
        LocaleManager lm = ( LocaleManager ) FindObjectOfType( typeof(LocaleManager) );
        TextMesh text = GetComponent<TextMesh>();
        text.text = lm.GetText( "NewGame" );
    }
}
