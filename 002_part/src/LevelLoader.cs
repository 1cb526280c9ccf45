using UnityEngine;
using System.Collections;

/// <summary>
/// Button to load the specified level.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    // Specifies the level to load
    [SerializeField]
    private string level = string.Empty;
    // Indicates if the level loader should load the level
    // either with a slow fadeout or right away
    [SerializeField]
    private bool takeYourtime;

    public string Level
    {
        get { return level; }
        set { level = value; }
    }

    public void Start()
    {
    }
	
    public void Update()
    {
    }

    /// <summary>
    /// Called when the mouse is released over the GameObject's collider. 
    /// </summary>
    public void OnMouseUp()
    {
        // With no level set, a click does nothing.
        if ( level != string.Empty )
        {
            // The Winner scene always goes through Quit, whatever takeYourtime is set to.
            if ( Application.loadedLevelName == "Winner" )
                StartCoroutine( Quit() );
            else if ( takeYourtime )
                StartCoroutine( LoadTheLevel() );
            else Application.LoadLevel( level );
        }
    }

    /// <summary>
    /// Quits the game, usually used to return to the TitleScreen from the Winner scene.
    /// </summary>
    private IEnumerator Quit()
    {
        iTween.CameraFadeAdd();
        // Depth 3, not 0 as in the other fades.
        iTween.CameraFadeDepth( 3 );
        iTween.CameraFadeTo( 1.0f, 1.0f );

        yield return new WaitForSeconds( 1.0f );

        // The GUI, GameManager, GeneralManager and robot objects are destroyed before loading, so
        // they don't go into the next scene.
        if ( GameObject.Find( "GUI" ) ) Destroy( GameObject.Find( "GUI" ) );
        if ( GameObject.Find( "GameManager" ) ) Destroy( GameObject.Find( "GameManager" ) );
        if ( GameObject.Find( "GeneralManager" ) ) Destroy( GameObject.Find( "GeneralManager" ) );
        if ( GameObject.Find( "Robot1" ) ) Destroy( GameObject.Find( "Robot1" ) );
        if ( GameObject.Find( "Robot2" ) ) Destroy( GameObject.Find( "Robot2" ) );

        Application.LoadLevel( level );
    }

    /// <summary>
    /// Loads the level with a slow fadeout.
    /// </summary>
    private IEnumerator LoadTheLevel()
    {
        MusicManager musicManager = ( MusicManager ) FindObjectOfType( typeof(MusicManager) );
        musicManager.EndClip();
        
        // Fade overlay at depth 0, wait a frame, fade the camera for 2 s; the dialog text, logo
        // and button fade in 1 s.
        iTween.CameraFadeAdd();			
        iTween.CameraFadeDepth( 0 );
        yield return new WaitForEndOfFrame();
        iTween.CameraFadeTo( 1.0f, 2.0f );
        
        if ( GameObject.Find( "DialogText" ) )
            iTween.FadeTo( GameObject.Find( "DialogText" ), 0.0f, 1.0f );
        if ( GameObject.Find( "Logo" ) )
            iTween.FadeTo( GameObject.Find( "Logo" ), 0.0f, 1.0f );
        
        iTween.FadeTo( gameObject, 0.0f, 1.0f );
        // The scene loads after 1.5 s, before the camera fade has quite finished.
        yield return new WaitForSeconds( 1.5f );
        
        Application.LoadLevel( level );
    }
}
