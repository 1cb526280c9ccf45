using UnityEngine;

/// <summary>
/// Button to change the instruction textures in the instructions pages.
/// </summary>
public class ArrowButton : MonoBehaviour
{
    // If true, the button shows the next page on mouse up
    [SerializeField]
    private bool forward;
    
    // Sets its texture to the section starting at sectionTo
    [SerializeField]
    private int sectionTo;

    public int SectionTo
    {
        get { return sectionTo; }
        set { sectionTo = value; }
    }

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
        TitleManager titleManager = ( TitleManager ) FindObjectOfType( typeof(TitleManager) );
        // The page is shown first, then both arrows move on by one page.
        titleManager.GoToInstructionSection( sectionTo, forward );
	
        if ( forward )
        {
            // Pages go from 1 to 4 and wrap around, so after page 4 comes page 1.
            sectionTo++;
		
            if ( sectionTo > 4 ) 
                sectionTo = 1;
			
            // The other arrow moves the same way, so both stay in step.
            GameObject.Find( "Instructions/BackArrow" ).GetComponent<ArrowButton>().SectionTo++;
		
            if ( GameObject.Find( "Instructions/BackArrow" ).GetComponent<ArrowButton>().SectionTo > 4 ) 
                GameObject.Find( "Instructions/BackArrow" ).GetComponent<ArrowButton>().SectionTo = 1;
        }else
        {
            // Going back from page 1 wraps round to page 4.
            sectionTo--;
        
            if ( sectionTo < 1 ) 
                sectionTo = 4;
		
            GameObject.Find( "Instructions/ForwardArrow" ).GetComponent<ArrowButton>().SectionTo--;
		
            if ( GameObject.Find( "Instructions/ForwardArrow" ).GetComponent<ArrowButton>().SectionTo < 1 ) 
                GameObject.Find( "Instructions/ForwardArrow" ).GetComponent<ArrowButton>().SectionTo = 4;
        } 
    }
}
