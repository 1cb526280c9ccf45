using UnityEngine;

/// <summary>
/// Label of the programming credits.
/// </summary>
public class Programming : MonoBehaviour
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
    }

    /// <summary>
    /// Changes the language of the GameObject's Text Mesh.
    /// </summary>
    public void ChangeLanguage()
    {
        // Each label finds the LocaleManager by searching the scene, so one must be loaded.
        LocaleManager lm = ( LocaleManager ) FindObjectOfType( typeof(LocaleManager) );
        TextMesh text = GetComponent<TextMesh>();
        // The text comes from the "ProgrammingCredits" locale key.
        text.text = lm.GetText( "ProgrammingCredits" );
    }
}
