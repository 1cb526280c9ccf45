using UnityEngine;

/// <summary>
/// Button to open a link to a composer's modarchive profile (Sound and Sfx Credits).
/// </summary>
public class BravelioLinkButton : MonoBehaviour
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
        // Opens this profile on mouse release; the query value selects which profile.
        Application.OpenURL( "http://modarchive.org/index.php?request=view_profile&query=10002" );
    }
}
