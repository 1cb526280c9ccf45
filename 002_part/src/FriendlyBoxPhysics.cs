/*
 * Gives each box its physics. Stats are rolled at Awake. GenerateBoxProperties then builds fixed
 * joints to the linked boxes and, for a hinge box, a motorized hinge to the parent's rigidbody,
 * with strength and breaking limits taken from summed stats. On collisions, joints are weakened by
 * the hitter's strength. Ground hits either end the round for a character or fade out and destroy
 * other boxes. Update untags a box once all its fixed joints are gone. Lists must be filled before
 * GenerateBoxProperties runs, and a GameManager must exist in the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendlyBoxPhysics : MonoBehaviour
{
	//true if it constitutes the bottom of the structure (it controls mov left/mov right)
	[SerializeField]
	private bool isHinge = false;
	
	public bool IsHinge
	{
		get { return isHinge; }
		set { isHinge = value; }
	}
	/// <summary>
	/// Created only when isHinge is set; otherwise it stays null.
	/// </summary>
	private HingeJoint hingeJoint;
	
	
	/// <summary>
	/// Set by ChangeMotorDirection and cleared 0.1 s later, so repeated calls in that window are
	/// ignored.
	/// </summary>
	private bool hingeBlocked = false;
	
	
	/// <summary>
	/// Number of fixed joints built. Update subtracts the destroyed ones from it.
	/// </summary>
	private int jointsMade = 0;
	//modules
	[SerializeField]
	private int constitution = 1;

	public int Constitution
	{
	    get { return constitution; }
	    set { constitution = value; }
	}
	[SerializeField]
	private int speed = 1;

	public int Speed
	{
	    get { return speed; }
	    set { speed = value; }
	}
	[SerializeField]
	private int strength = 1;

	public int Strength
	{
	    get { return strength; }
	    set { strength = value; }
	}


	
	
	
	[SerializeField]
	private GameTagEnums boxTag =  GameTagEnums.Untagged;
	
	/// <summary>
	/// Boxes this box is fixed-jointed to, one joint each, in list order.
	/// </summary>
	[SerializeField]
	private List<FriendlyBoxPhysics> linksToThisObject = new List<FriendlyBoxPhysics>();
	
	/// <summary>
	/// Boxes whose speed and constitution add to this box's when its joints are built.
	/// </summary>
	[SerializeField]
	private List<FriendlyBoxPhysics> objectsThatContribute = new List<FriendlyBoxPhysics>();
	private List<FixedJoint> fixedJoints = new List<FixedJoint>();
	public List<FriendlyBoxPhysics> LinksToThisObject {
		get {
			return linksToThisObject;
		}
		set {
			linksToThisObject = value;
		}
	}
	public List<FriendlyBoxPhysics> ObjectsThatContribute {
		get {
			return objectsThatContribute;
		}
		set {
			objectsThatContribute = value;
		}
	}
	
	
	/// <summary>
	/// When set, Update and OnCollisionEnter return at once.
	/// </summary>
	private bool sampleBox = false;
	public bool SampleBox {
		get {
			return sampleBox;
		}
		set {
			sampleBox = value;
		}
	}

	// Use this for initialization
	public void Awake()
	{
		// Random.Range excludes 11, so each stat is 1 to 10. This overwrites any values set in the
		// inspector.
		speed = UnityEngine.Random.Range(1, 11);
		constitution = UnityEngine.Random.Range(1, 11);
		strength = UnityEngine.Random.Range(1, 11);

		
	}
	
	public void Start()
	{
		if(rigidbody)
		{
		// With no angular drag, a spin driven by the hinge motor is not damped.
		rigidbody.angularDrag = 0f;
		}
	}

	public void GenerateBoxProperties()
	{
		// Example: own speed 3 plus contributors 4 and 5 gives 12, so the motor force is 840 and
		// the target velocity 84. A constitution total of 20 gives hinge limits of 200,
		// fixed-joint limits of 40 on a hinge box and 20 on others.
		float speedContribution = this.speed;
		float constitutionContribution = this.constitution;
		for(int i =0; i < objectsThatContribute.Count; i++)
		{
			speedContribution+= objectsThatContribute[i].speed;
			constitutionContribution += objectsThatContribute[i].constitution;
		}
		if(isHinge)
		{
			hingeJoint = gameObject.AddComponent<HingeJoint>();
			hingeJoint.anchor = Vector3.zero;
			// Vector3.back * -1 is (0, 0, 1), so the hinge turns about the z axis.
			hingeJoint.axis = Vector3.back*-1;
			hingeJoint.useMotor = true;
			JointMotor movmentMotor	= new JointMotor();
			
			movmentMotor.force = speedContribution*70;
			movmentMotor.targetVelocity = speedContribution*7;
			// Boxes right of the origin spin with the opposite sign.
			if(transform.position.x> 0)
			{
				movmentMotor.targetVelocity*=-1;
			}
			
			
			movmentMotor.freeSpin = true;
			hingeJoint.motor = movmentMotor;
			
			hingeJoint.breakForce = constitutionContribution*10;
			hingeJoint.breakTorque = constitutionContribution*10;
			
			// Needs a parent with a rigidbody.
			hingeJoint.connectedBody = transform.parent.rigidbody;
			
		}
		// The list is rebuilt here, so joints from an earlier call are no longer tracked, and
		// jointsMade is reset to the link count.
		fixedJoints = new List<FixedJoint>(this.linksToThisObject.Count);
		jointsMade = linksToThisObject.Count;
		for(int i = 0; i < this.linksToThisObject.Count; i++)
		{
		fixedJoints.Add(gameObject.AddComponent<FixedJoint>());
		fixedJoints[i].connectedBody = linksToThisObject[i].rigidbody;
		
			if(isHinge)
			{
			fixedJoints[i].breakForce = constitutionContribution*2;
			fixedJoints[i].breakTorque = constitutionContribution*2;

			}
			else
			{
			fixedJoints[i].breakForce = constitutionContribution;
			fixedJoints[i].breakTorque = constitutionContribution;				
			}
		
		}
		
		
		
		
		
		
	}

	/// <summary>
	/// Adds to the existing lists rather than replacing them; this object is left out of its own
	/// contributors.
	/// </summary>
	public void GenerateBoxProperties(GameObject[] links, GameObject[] contributions)
	{
		foreach (GameObject FriendlyBox in links)
		{
			linksToThisObject.Add(FriendlyBox.GetComponent<FriendlyBoxPhysics>());
		}
		
		foreach (GameObject FriendlyBox in contributions)
		{			
			if(FriendlyBox!= this.gameObject)
			{
			objectsThatContribute.Add(FriendlyBox.GetComponent<FriendlyBoxPhysics>());					
			}
		}
		
		GenerateBoxProperties();
	}

	// Update is called once per frame
	public void Update()
	{
		if(sampleBox)
		{
			return;
		}
		
		
		// Unity destroys a joint when it breaks, and a destroyed joint compares equal to null, so
		// jointsLeft counts the joints still present. A box with no links starts at 0 and is
		// untagged on its first Update, unless its tag holds Character or Ground.
		int jointsLeft = jointsMade;
		
		for(int i = 0; i < fixedJoints.Count; i++)
		{
			if(fixedJoints[i] == null)
			{
				jointsLeft--;
			}
		}
	
		if(jointsLeft <= 0 && !tag.EndsWith("Character") && !tag.Contains("Ground"))
		{
			if(GetComponent<FriendlyBoxFace>())
			{
				GetComponent<FriendlyBoxFace>().SetKillFace();
			}
			

			// Untagged also moves the box out of the tag checks in OnCollisionEnter.
			this.boxTag = GameTagEnums.Untagged;
			this.tag = boxTag.ToString();			
		}
		
	}
	
	
	public void OnCollisionEnter(Collision hit)
	
	{
		// Contacts whose tag shares the first seven characters with this box's tag are ignored;
		// for example "Player1Character" shares "Player1" with tags that start the same way.
		if(hit.gameObject.tag == tag || hit.gameObject.tag.Substring(0,7) == tag.Substring(0,7) || sampleBox)
		{
			return;
		}

		GameManager gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
		
		// Ground contact counts only when this box is not ground itself and the other object's tag
		// has no "Foot".
		if(hit.gameObject.tag.Contains("Ground") && !tag.Contains("Ground") && !hit.gameObject.tag.Contains("Foot"))
		{
			
			// A character landing on GameGround ends the round, once, while nobody has lost yet.
			if(tag.Contains("Character") && hit.gameObject.CompareTag("GameGround"))
			{
			if(!gameManager.SomeoneLost)
			{
			if(PlayerPrefsX.GetBool("SoundOn"))
			{
			AudioClip mainCubeFallDown = (AudioClip) Resources.Load("Sound/Sfx/mainCubeFallDown", typeof(AudioClip));
			iTween.Stab(this.gameObject,mainCubeFallDown,0);
			}
			gameManager.EndRound(this.transform);
			}
			
			}
			else if(!tag.Contains("Character"))
			{
				
				if(!gameManager.SomeoneLost && !(GetComponent<FriendlyBoxFace>() && GetComponent<FriendlyBoxFace>().Dead))
				{
				if(PlayerPrefsX.GetBool("SoundOn"))
				{
				AudioClip cubeFallDown = (AudioClip) Resources.Load("Sound/Sfx/cubeFallDown", typeof(AudioClip));
				iTween.Stab(this.gameObject,cubeFallDown,0);
				}
				}
				// Fades for 3 s, then sends DestroyObject to this object.
				iTween.FadeTo(gameObject, iTween.Hash("alpha", 0f, "time", 3f, "oncomplete", "DestroyObject"));
			}
			
			
			
			if(GetComponent<FriendlyBoxFace>())
			{
			Kongregate.SubmitStat("TotalNumberOfFaceCubesHitGround",1);
			GetComponent<FriendlyBoxFace>().SetKillFace();
				
			}
			transform.parent = null;
		}
		
		// The hit sound is played only if the face is not already surprised or dead;
		// SetSurprisedFace is then called on every hit that gets this far.
		if(GetComponent<FriendlyBoxFace>())
		{
		if(!gameManager.SomeoneLost && !GetComponent<FriendlyBoxFace>().Surprised && !GetComponent<FriendlyBoxFace>().Dead && PlayerPrefsX.GetBool("SoundOn"))
		{
			AudioClip cubeGotHit = (AudioClip) Resources.Load("Sound/Sfx/cubeGotHit", typeof(AudioClip));
			iTween.Stab(this.gameObject,cubeGotHit,0);	
		}
		
		GetComponent<FriendlyBoxFace>().SetSurprisedFace();
		}
		
		
        // A hitter without FriendlyBoxPhysics weakens each fixed joint by 1. A box hitter weakens
        // each by its strength and the hinge by 20 times that strength. The hinge step sits inside
        // the loop, so it repeats once per fixed joint: strength 5 and two joints take 200 off the
        // hinge. With no fixed joints the hinge is left as it was.
        FriendlyBoxPhysics hitPhysics = hit.gameObject.GetComponent<FriendlyBoxPhysics>();
		
			for(int i = 0; i < fixedJoints.Count; i++)
			{
				if( hitPhysics == null)
				{
					if(fixedJoints[i])
					{
					fixedJoints[i].breakForce = Mathf.Max(0,fixedJoints[i].breakForce-1);
					fixedJoints[i].breakTorque = Mathf.Max(0,fixedJoints[i].breakTorque-1);
					}
					
					if(isHinge && hingeJoint)
					{
					hingeJoint.breakForce = Mathf.Max(0,hingeJoint.breakForce-2);
					hingeJoint.breakTorque = Mathf.Max(0,hingeJoint.breakTorque-2);	
					}
					
				}
				else
				{
				if(fixedJoints[i])
				{
				fixedJoints[i].breakForce = Mathf.Max(0,fixedJoints[i].breakForce-hitPhysics.strength);
				fixedJoints[i].breakTorque = Mathf.Max(0,fixedJoints[i].breakTorque-hitPhysics.strength);
				}
				
				if(isHinge && hingeJoint)
				{
				hingeJoint.breakForce = Mathf.Max(0,hingeJoint.breakForce-(hitPhysics.strength*20));
				hingeJoint.breakTorque = Mathf.Max(0,hingeJoint.breakTorque-(hitPhysics.strength*20));
				}
					
				}
			}
		
	}

	/// <summary>
	/// Unity calls this when a joint on this object breaks. The box then falls under gravity,
	/// leaves its parent unless it is ground, and gets the kill face.
	/// </summary>
	public void OnJointBreak(float breakForce)
	{
		
		GameManager gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
		
		if(!gameManager.SomeoneLost && PlayerPrefsX.GetBool("SoundOn"))
		{
			AudioClip cubeJointBreak = (AudioClip) Resources.Load("Sound/Sfx/cubeJointBreak", typeof(AudioClip));
			iTween.Stab(this.gameObject,cubeJointBreak,0);	
		}
		
		rigidbody.useGravity = true;
		if(!tag.Contains("Ground"))
		{
		transform.parent = null;
		}
		
		if(GetComponent<FriendlyBoxFace>())
		{
			Kongregate.SubmitStat("TotalNumberOfKilledFaceCubes",1);
			GetComponent<FriendlyBoxFace>().SetKillFace();
		}

    }

    /// <summary>
    /// Reverses the hinge motor's target velocity. A second call within 0.1 s is ignored.
    /// </summary>
    public void ChangeMotorDirection()
    {
		if(isHinge && !hingeBlocked)
		{
			hingeBlocked = true;
		JointMotor motor  = hingeJoint.motor;
	    motor.targetVelocity*= -1;
	    gameObject.GetComponent<HingeJoint>().motor = motor;
		StartCoroutine(UnblockHinge());
		}
		
    }
	
	
	IEnumerator UnblockHinge()
	{
		yield return new WaitForSeconds(0.1f);
		hingeBlocked = false;
	}
	
	/// <summary>
	/// Reached through the iTween fade's oncomplete message; the joints are destroyed before the
	/// object.
	/// </summary>
	void DestroyObject()
	{
		for(int i =0; i< fixedJoints.Count; i++)
		{
			Destroy(fixedJoints[i]);
		}
		Destroy(this.gameObject);
	}
}
