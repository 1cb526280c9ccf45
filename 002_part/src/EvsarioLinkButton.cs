using UnityEngine;

/// <summary>
/// Button to open a link to the composer's website (Sound and Sfx Credits).
/// </summary>
public class EvsarioLinkButton : MonoBehaviour
{	
    public void Start()
    {
    }
		
    public void Update()
    {
    }
		
    public void OnMouseDown()
    {
    }
		
    public void OnMouseUp()
    {
        // The link opens when the mouse is released, not when it is pressed.
        Application.OpenURL( "http://composer.example/" );
    }
}
