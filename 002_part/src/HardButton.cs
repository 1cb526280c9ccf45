using UnityEngine;
using System.Collections;

/// <summary>
/// Button to set the difficulty of the CPU robot to Hard (VS CPU).
/// </summary>
public class HardButton : MonoBehaviour
{
    /// <summary>
    /// Called when the mouse is released over the GameObject's collider.
    /// </summary>
    public void OnMouseUp()
    {
        GeneralManager generalManager = ( GeneralManager ) FindObjectOfType( typeof(GeneralManager) );
        // Only starts the load when VersusCPU is false; it is set to true during the load.
        if ( !generalManager.VersusCPU )
            StartCoroutine( LoadRobotCreator() );
    }

    /// <summary>
    /// Loads the RobotCreator scene.
    /// </summary>
    private IEnumerator LoadRobotCreator()
    {
        MusicManager musicManager = ( MusicManager ) FindObjectOfType( typeof(MusicManager) );
        musicManager.EndClip();

        GeneralManager generalManager = ( GeneralManager ) FindObjectOfType( typeof(GeneralManager) );
        // Hard is difficulty 2.
        generalManager.CpuDifficulty = 2;
        generalManager.VersusCPU = true;
        generalManager.ArcadeMode = false;
        // Sets up a single fight against the CPU, not an Arcade run or a continued one.
        generalManager.Continuing = false;
		
        // Fade overlay at depth 0, wait a frame, fade for 2 s, load after 1.5 s.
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
        text.text = lm.GetText( "Hard" );
    }
}
