using UnityEngine;
using System.Collections;

/// <summary>
/// Box that shows the stats of the RobotCreator boxes
/// on a mouse over, including a visual bar graph.
/// </summary>
public class BoxStats : MonoBehaviour
{
    /// <summary>
    /// True while the box is visible, so repeated Show calls don't start the fade-in again.
    /// </summary>
    private bool showing;
    
    public void Start()
    {
        // The bars start red; ShowStats sets their colour again each time it runs.
        transform.Find( "Strength/BarValue/Value" ).renderer.material.color = Color.red;
        transform.Find( "Speed/BarValue/Value" ).renderer.material.color = Color.red;
        transform.Find( "Constitution/BarValue/Value" ).renderer.material.color = Color.red;
        // The box starts fully transparent and stays hidden until Show is called.
        iTween.FadeTo( gameObject, 0.0f, 0.0f );
    }

    public void Update()
    {
    }

    /// <summary>
    /// Shows the box with the appropriate stats.
    /// </summary>
    /// <param name="pos"> Position in which to show the box </param>
    /// <param name="strength"> Strength of the robot </param>
    /// <param name="speed"> Speed of the robot </param>
    /// <param name="constitution"> Constitution of the robot </param>
    public void Show( Vector3 pos, float strength, float speed, float constitution )
    {
        // Runs as a coroutine so the fade-in can wait until the end of the frame.
        StartCoroutine( ShowStats( pos, strength, speed, constitution ) );   
    }

    /// <summary>
    /// Shows the box with the appropriate stats.
    /// </summary>
    /// <param name="pos"> Position in which to show the box </param>
    /// <param name="strength"> Strength of the robot </param>
    /// <param name="speed"> Speed of the robot </param>
    /// <param name="constitution"> Constitution of the robot </param>
    private IEnumerator ShowStats( Vector3 pos, float strength, float speed, float constitution )
    {
        // Stats are drawn on a 0 to 10 scale. For example, strength 7 gives a bar 0.7 wide.
        float maximumValue = 10.0f;
        float alpha = showing ? 1.0f : 0.0f;
        transform.Find( "Strength/Value" ).GetComponent<TextMesh>().text = strength.ToString();
        transform.Find( "Speed/Value" ).GetComponent<TextMesh>().text = speed.ToString();
        transform.Find( "Constitution/Value" ).GetComponent<TextMesh>().text = constitution.ToString();
        
        // Only the x scale changes, so the bar's height and depth stay as set in the scene.
        transform.Find( "Strength/BarValue" ).transform.localScale = new Vector3( strength / maximumValue,
                                                                                  transform.Find( "Strength/BarValue" )
                                                                                           .transform.localScale.y,
                                                                                  transform.Find( "Strength/BarValue" )
                                                                                           .transform.localScale.z );
        transform.Find( "Speed/BarValue" ).transform.localScale = new Vector3( speed / maximumValue,
                                                                               transform.Find( "Speed/BarValue" )
                                                                                        .transform.localScale.y,
                                                                               transform.Find( "Speed/BarValue" )
                                                                                        .transform.localScale.z );
        transform.Find( "Constitution/BarValue" ).transform.localScale
            = new Vector3( constitution / maximumValue,
                           transform.Find( "Constitution/BarValue" )
                                    .transform.localScale.y,
                           transform.Find( "Constitution/BarValue" )
                                    .transform.localScale.z );

        // Ratio at most 0.4 is red, below 0.7 is yellow, otherwise green. For example, 4 is red, 6
        // is yellow and 7 is green. The colours have alpha 0, so the fade-in below brings them to
        // full opacity; when the box is already showing no fade-in runs, so they take alpha 1.
        if ( ( strength / maximumValue ) <= 0.4f )
            transform.Find( "Strength/BarValue/Value" ).renderer.material.color = new Color( 1.0f, 0.0f, 0.0f, alpha );
        else if ( ( strength / maximumValue ) < 0.7f )
            transform.Find( "Strength/BarValue/Value" )
                     .renderer.material.color = new Color( 1.0f, 1.0f, 0.0f, alpha );
        else transform.Find( "Strength/BarValue/Value" ).renderer.material.color = new Color( 0.0f, 1.0f, 0.0f, alpha );
        
        if ( ( speed / maximumValue ) <= 0.4f ) 
            transform.Find( "Speed/BarValue/Value" ).renderer.material.color = new Color( 1.0f, 0.0f, 0.0f, alpha );
        else if ( ( speed / maximumValue ) < 0.7f ) 
            transform.Find( "Speed/BarValue/Value" ).renderer.material.color = new Color( 1.0f, 1.0f, 0.0f, alpha );
        else transform.Find( "Speed/BarValue/Value" ).renderer.material.color = new Color( 0.0f, 1.0f, 0.0f, alpha );
        
        if ( ( constitution / maximumValue ) <= 0.4f )
            transform.Find( "Constitution/BarValue/Value" )
                     .renderer.material.color = new Color( 1.0f, 0.0f, 0.0f, alpha );
        else if ( ( constitution / maximumValue ) < 0.7f )
            transform.Find( "Constitution/BarValue/Value" )
                     .renderer.material.color = new Color( 1.0f, 1.0f, 0.0f, alpha );
        else
            transform.Find( "Constitution/BarValue/Value" )
                     .renderer.material.color = new Color( 0.0f, 1.0f, 0.0f, alpha );

        // The fade waits until the new values and colours are in place.
        yield return new WaitForEndOfFrame();
        
        // When the box is already showing, only the values change and no new fade starts.
        if ( !showing )
        {
            showing = true;
            iTween.FadeTo( gameObject, 1.0f, 0.5f );
        }
    }

    /// <summary>
    /// Hides the box.
    /// </summary>
    public void Hide()
    {
        showing = false;
        // Hides almost at once, so moving to another box doesn't leave the old one fading out.
        iTween.FadeTo( gameObject, 0.0f, 0.01f );
    }
}
