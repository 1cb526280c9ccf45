using UnityEngine;

/**
	<summary>
		Class that generates Robot and
		enables / disables his control.
	</summary>
**/
public class Robot : MonoBehaviour
{
    [SerializeField]
    private bool canControlPlayer1;
    [SerializeField]
    private bool canControlPlayer2;
    [SerializeField]
    private MaceSide theSide;
    /* Robot A is a robot that has everything
     * very fractioned and Robot B has a
     * mixture of big and small pieces.
     */
    [SerializeField]
    private string robotName = "";
    [SerializeField]
    private string robotType = "A";
    [SerializeField]
    private int robotFace;
	private bool iAmCPU;

    public string RobotName { get { return robotName; } set { robotName = value; } }
    public string RobotType { get { return robotType; } set { robotType = value; } }
    public int RobotFace { get { return robotFace; } set { robotFace = value; } }
    public bool CanControlPlayer1 { get { return canControlPlayer1; } set { canControlPlayer1 = value; } }
    public bool CanControlPlayer2 { get { return canControlPlayer2; } set { canControlPlayer2 = value; } }
    public MaceSide TheSide { get { return theSide; } set { theSide = value; } }
    /* Used to know whether this robot is AI related.
	 * The AI in our game is actually very simple,
	 * it just grabs the robot and makes him give 
	 * some punches randomly.
	 */
	public bool IAmCPU {get {return iAmCPU;}}
	/**
	 * Calculates the total cubes of this robot.
	**/
	public int TotalCubes
	{
		get
		{
            // This total depends on GenerateRobotCubes: type A gives 10 + 9 + 6 = 25 cubes and
            // type B gives 10 + 7 + 6 = 23. It throws if any of the three generators is missing
            // from the children.
            return GetComponentInChildren<BodyGenerator>().BoxesInfo.Length + GetComponentInChildren<MaceGenerator>().BoxesInfo.Length + GetComponentInChildren<FeetGenerator>().BoxesInfo.Length;
		}
	}

	public void Start () 
	{
		
	}
	
	public void Update () 
	{
		
	}

    /**
	 * Generates body, feet and mace.
	**/
    public void GenerateRobot()
    {
        //Depending on the body-feet-mace arrangment it
        //sets the inner structure of the robots slightly differently.
        if (robotType == "B")
        {
            // Type B lowers the whole robot to y = -2.5 and shifts the feet one unit left. The
            // mace goes six units below the body on the left and six above on the right.
            transform.position = new Vector3(transform.position.x, -2.5f, transform.position.z);
            transform.Find("BoxBody").transform.localPosition = new Vector3(0, 0f, 0f);
            transform.Find("BoxFeet").transform.localPosition = new Vector3(-1f, -2f, 0f);
            if (theSide == MaceSide.Left)
            {
                transform.Find("BoxMace").transform.localPosition = new Vector3(0, -6f, 0f);
            }
            else
            {
                transform.Find("BoxMace").transform.localPosition = new Vector3(0, 6f, 0f);
            }
        }
        else
        {
            transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
            transform.Find("BoxBody").transform.localPosition = new Vector3(0, 0f, 0f);
            transform.Find("BoxFeet").transform.localPosition = new Vector3(0f, -2f, 0f);
            transform.Find("BoxMace").transform.localPosition = new Vector3(1f, 1f, 0f);
        }

        // Only the body generator is called here, and it gets the side, type and face. The parts
        // must already be positioned, because the mace generator's placement depends on where the
        // body cubes are.
        transform.Find("BoxBody").GetComponent<BodyGenerator>().GenerateRobot(theSide, robotType, robotFace);
    }

    /**
        <summary>
            This method is used to enable player's control on the robot mace and feet.
        </summary>
    **/
    public void EnableRobotControl()
    {
        transform.Find("BoxMace").GetComponent<MaceGenerator>().CanControlPlayer1 = canControlPlayer1;
        transform.Find("BoxMace").GetComponent<MaceGenerator>().CanControlPlayer2 = canControlPlayer2;
        transform.Find("BoxFeet").GetComponent<FeetGenerator>().CanControlPlayer1 = canControlPlayer1;
        transform.Find("BoxFeet").GetComponent<FeetGenerator>().CanControlPlayer2 = canControlPlayer2;
		// Only the feet get CPU control. The mace has no CPU flag, so a CPU robot never reverses
		// its swing through MaceGenerator.
		transform.Find("BoxFeet").GetComponent<FeetGenerator>().CanCPUControl = iAmCPU;
    }

    /**
        <summary>
            This method is used to disable player's control on the robot mace and feet.
        </summary>
    **/
    public void DisableRobotControl()
    {
        transform.Find("BoxMace").GetComponent<MaceGenerator>().CanControlPlayer1 = false;
        transform.Find("BoxMace").GetComponent<MaceGenerator>().CanControlPlayer2 = false;
        transform.Find("BoxFeet").GetComponent<FeetGenerator>().CanControlPlayer1 = false;
        transform.Find("BoxFeet").GetComponent<FeetGenerator>().CanControlPlayer2 = false;
		transform.Find("BoxFeet").GetComponent<FeetGenerator>().CanCPUControl = false;
    }

    /**
        <summary>
            This method initializes the cubes of the robot according to the type previously chosen.
        </summary>
    **/
    internal void GenerateRobotCubes(string type)
    {
        if (type == "A")
        {
            // The array sizes must match the cube counts each generator builds for that type: a
            // mace of 9 cubes for A and 7 for B. Any other type string leaves the existing arrays
            // in place and only refills them.
            transform.Find("BoxBody").GetComponent<BodyGenerator>().BoxesInfo = new FriendlyBoxInfo[10];
            transform.Find("BoxMace").GetComponent<MaceGenerator>().BoxesInfo = new FriendlyBoxInfo[9];
            transform.Find("BoxFeet").GetComponent<FeetGenerator>().BoxesInfo = new FriendlyBoxInfo[6];
        }
        else if (type == "B")
        {
            transform.Find("BoxBody").GetComponent<BodyGenerator>().BoxesInfo = new FriendlyBoxInfo[10];
            transform.Find("BoxMace").GetComponent<MaceGenerator>().BoxesInfo = new FriendlyBoxInfo[7];
            transform.Find("BoxFeet").GetComponent<FeetGenerator>().BoxesInfo = new FriendlyBoxInfo[6];
        }
        //Initialization to prevent null objects on body.
        for (int i = 0; i < transform.Find("BoxBody").GetComponent<BodyGenerator>().BoxesInfo.Length; i++)
        {
            transform.Find("BoxBody").GetComponent<BodyGenerator>().BoxesInfo[i] = new FriendlyBoxInfo();
        }
        //Initialization to prevent null objects on mace.
        for (int i = 0; i < transform.Find("BoxMace").GetComponent<MaceGenerator>().BoxesInfo.Length; i++)
        {
            transform.Find("BoxMace").GetComponent<MaceGenerator>().BoxesInfo[i] = new FriendlyBoxInfo();
        }
        //Initialization to prevent null objects on feet.
        for (int i = 0; i < transform.Find("BoxFeet").GetComponent<FeetGenerator>().BoxesInfo.Length; i++)
        {
            transform.Find("BoxFeet").GetComponent<FeetGenerator>().BoxesInfo[i] = new FriendlyBoxInfo();
        }
    }

    internal void CreateCPURobot(int difficulty, bool fixedType)
    {
		iAmCPU = true;
		if (!fixedType)
		{
		    // Type and face are drawn only when fixedType is false. Otherwise the robotType and
		    // robotFace already set are kept.
		    if(Random.value > 0.5f)
		    {
		    	robotType = "A";
		    }
		    else
		    {
		    	robotType = "B";
		    }
		}

	    GenerateRobotCubes(robotType);
	    transform.Find("BoxBody").GetComponent<BodyGenerator>().GenerateRandomValues(difficulty);
	    transform.Find("BoxMace").GetComponent<MaceGenerator>().GenerateRandomValues(difficulty);
	    transform.Find("BoxFeet").GetComponent<FeetGenerator>().GenerateRandomValues(difficulty);
		if (!fixedType)
		{
		    // Range(1,6) gives faces 1..5. The loop redraws until the face differs from Robot1's,
		    // so it needs a GameObject named "Robot1". Since 0 is never drawn, the zero check
		    // never matters.
		    robotFace = Random.Range(1,6);
		    int p1Face = GameObject.Find("Robot1").GetComponent<Robot>().RobotFace;
		    while(robotFace == p1Face || robotFace == 0)
		    {
		    	robotFace = Random.Range(1,6);
		    }
		}
    }

    /**
        <summary>
            This method fills the cubes of the robot with random values of the lowest level.
        </summary>
    **/
    internal void CreateAutoRobot()
    {
	    GenerateRobotCubes(robotType);
	    // Difficulty -1 becomes 0 inside GenerateRandomValues, the widest range of 1..10. This
	    // call keeps the current robotType and face and leaves iAmCPU unchanged.
	    transform.Find("BoxBody").GetComponent<BodyGenerator>().GenerateRandomValues(-1);
	    transform.Find("BoxMace").GetComponent<MaceGenerator>().GenerateRandomValues(-1);
	    transform.Find("BoxFeet").GetComponent<FeetGenerator>().GenerateRandomValues(-1);
    }
}
