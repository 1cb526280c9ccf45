using UnityEngine;

/// <summary>
/// Star that fills when the game difficulty increases in Arcade Mode.
/// </summary>
public class Star : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
    }
	
    /// <summary>
    /// Fills the star.
    /// </summary>
    public void FillStar()
    {
        // The sound only plays when the saved SoundOn setting is true.
        if ( PlayerPrefsX.GetBool( "SoundOn" ) )
        {
            // Gets an audio clip from the Resources folder
            AudioClip soundFile = ( AudioClip ) Resources.Load( "Sound/Sfx/star", typeof(AudioClip) );
            // Plays a single audio clip
            iTween.Stab( gameObject, soundFile, 0 );
        }
        // The fill grows to full size over one second.
        iTween.ScaleTo( transform.Find( "Fill" ).gameObject, Vector3.one, 1.0f );
    }
}
