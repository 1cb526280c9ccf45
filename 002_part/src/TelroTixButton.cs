using UnityEngine;

/// <summary>
/// Button to open a link to the studio website (Programming Credits).
/// </summary>
public class TelroTixButton : MonoBehaviour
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
        Application.OpenURL( "http://studio.example/" );
    }
}
