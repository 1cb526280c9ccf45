/*
 * Copies the parent's text every frame onto this object's own TextMesh or GUIText, so the shadow
 * always shows the same words as the object above it.
 */
using UnityEngine;

/// <summary>
/// Drop shadow that follows its parent GameObject.
/// </summary>
public class DropShadow : MonoBehaviour
{
    public void Update()
    {
        // A TextMesh here takes priority, and in that case the parent must also have a TextMesh.
        if ( GetComponent<TextMesh>() )
            GetComponent<TextMesh>().text = transform.parent.GetComponent<TextMesh>().text;
        else if ( guiText )
        {
            // A GUIText shadow copies from the parent's TextMesh first, then from its GUIText; if
            // the parent has neither, the shadow keeps its old text.
            if ( transform.parent.GetComponent<TextMesh>() )
                guiText.text = transform.parent.GetComponent<TextMesh>().text;
            else if ( transform.parent.guiText ) guiText.text = transform.parent.guiText.text;
        }
    }
}
