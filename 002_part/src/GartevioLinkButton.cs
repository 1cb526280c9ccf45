using UnityEngine;

/// <summary>
/// Button to open a link to the artist's flickr page (Art Credits).
/// </summary>
public class GartevioLinkButton : MonoBehaviour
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
        Application.OpenURL( "http://www.flickr.com/photos/sample-artist/" );
    }
}
