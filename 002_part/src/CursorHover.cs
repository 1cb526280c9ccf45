using UnityEngine;

/// <summary>
/// Changes the cursor texture when hovering over a GameObject.
/// </summary>
public class CursorHover : MonoBehaviour
{
    /// <summary>
    /// Texture drawn at the pointer; it stays null until the mouse first enters or leaves.
    /// </summary>
    private Texture2D cursor;
    // Texture of the hover cursor
    public Texture2D link;
    // Texture of the normal cursor
    public Texture2D normal;
		
    /// <summary>
    /// When the mouse is over the GameObject.
    /// </summary>
    public void OnMouseOver()
    {
        // The system cursor is hidden so only the drawn texture shows while hovering.
        Screen.showCursor = false;
        cursor = link;
    }

    /// <summary>
    /// When the mouse exits the GameObject.
    /// </summary>
    public void OnMouseExit()
    {
        Screen.showCursor = true;
        cursor = normal;
    }

    /// <summary>
    /// Called for rendering and handling GUI events.
    /// </summary>
    public void OnGUI()
    {
        // Screen y is flipped for GUI space and the texture is offset so its tip sits on the
        // pointer.
        GUI.Label( new Rect( Input.mousePosition.x - 12f, Screen.height - Input.mousePosition.y - 10f, 100f, 100f ),
                   cursor );
    }
}
