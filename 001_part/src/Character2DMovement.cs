/*
 * Drives a CharacterController in the XY plane, with Z pinned to fixedZPosition. Each Update
 * combines player input or scripted calls (move, jump, nudge) with gravity and a downward
 * anti-bump push, then applies them in one Move. A surface landed on during that Move becomes the
 * active platform, and on the next frame the character is carried by how far that platform moved
 * and turned about the character's up axis. The position is also clamped to the first GameBounds
 * in the scene. Nudges and OnSetPlayerControl take control away; landing decides when horizontal
 * motion stops and whether a nudge gives control back.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
[AddComponentMenu("Quavifen/2D/Character/Character 2D Movement")]
public class Character2DMovement : MonoBehaviour
{
	[SerializeField] private float fixedZPosition;
	[SerializeField] private float speed = 6.0F;
	[SerializeField] private float jumpSpeed = 10.0F;
	[SerializeField] private float gravity = 20.0F;
	[SerializeField] private float skinWidth = 0.08f;
	[SerializeField] private float antiBumpFactor = 9.0f;
	[SerializeField] private bool canControl = true;

	/// <summary>
	/// Set when control is removed while airborne, so horizontal speed is kept until the next
	/// landing on a surface in OnControllerColliderHit zeroes it.
	/// </summary>
	private bool pausedOnAir;
	private CharacterController charController;
	private Vector3 moveDirection = Vector3.zero;
	private float moveX;
	private float moveY;

	/**
	 * Platform related variables
	 */
	private Transform activePlatform;
	/// <summary>
	/// The character's position after the last Move, stored in platform-local and in world space,
	/// so the next Update can see how far the platform carried that point.
	/// </summary>
	private Vector3 activeLocalPlatformPoint;
	private Vector3 activeGlobalPlatformPoint;
	private Vector3 lastPlatformVelocity;

	private Quaternion activeLocalPlatformRotation;
	private Quaternion activeGlobalPlatformRotation;

	/// <summary>
	/// A nudge takes control away until the first grounded frame with downward speed, then sets
	/// canControl to nudgeControl.
	/// </summary>
	private bool nudged;
	private bool nudgeControl;

	public bool CanControl
	{
		get { return this.canControl;}
	}

	public Vector3 LastPlatformVelocity {
		get { return this.lastPlatformVelocity; }
		set { this.lastPlatformVelocity = value; }
	}

	public float InputVelocityX
	{
		get { return this.moveX;}
	}

	public float InputVelocityY
	{
		get { return this.moveY;}
	}

	public Vector3 CharacterCenter
	{
		get {return this.transform.position + this.GetComponent<CharacterController>().center; }
	}

	public float Speed
	{
		get { return this.speed; }
		set {this.speed = value;}
	}

	public void Awake()
	{
		charController = GetComponent<CharacterController>();
	}
	
	public void Start()
	{
		
	}
	
	
	public void Update()
	{
		// Without control, vertical speed is reset only on landing while falling, and that landing
		// is also what ends a nudge.
		if (canControl) {
			CalculateInput ();
		} else if (charController.isGrounded && moveY < 0) {
			moveY = 0.0f;

			if (nudged) {
				nudged = false;
				canControl = nudgeControl;

				if (!canControl) {
					StopHorizontalMovement();
				}
			}
		}

		// Pressing down while grounded keeps the controller touching the ground so isGrounded
		// holds next frame. Example with control, antiBumpFactor 9, gravity 20, deltaTime 0.016:
		// moveY goes 0 → -9 → -9.32, a move of about -0.15 this frame.
		if (charController.isGrounded && moveY <= 0) {
			moveY -= antiBumpFactor;
		}

		moveY -= gravity * Time.deltaTime;
		// Clamps the position left by the previous frame, before this frame's platform carry and
		// Move.
		this.ClampPositionToGameBounds ();

		// Platform related stuff
		if (this.activePlatform != null) {
			// Where last frame's contact point is now, in world space. The difference from the
			// stored world point is the platform's own motion, e.g. 0.1 right at deltaTime 0.02
			// gives lastPlatformVelocity (5, 0, 0).
			Vector3 newGlobalPlatformPoint = this.activePlatform.TransformPoint(this.activeLocalPlatformPoint);
			Vector3 moveDistancePlatform = newGlobalPlatformPoint - this.activeGlobalPlatformPoint;
			
			if (moveDistancePlatform != Vector3.zero) {
				this.charController.Move(moveDistancePlatform);
			}
			this.lastPlatformVelocity = (newGlobalPlatformPoint - this.activeGlobalPlatformPoint) / Time.deltaTime;

			// Rotation
			Quaternion newGlobalPlatformRotation = this.activePlatform.rotation * this.activeLocalPlatformRotation;
			// The platform's change in rotation since the last frame, as seen at the character's
			// stored orientation.
			Quaternion rotationDiff = newGlobalPlatformRotation * Quaternion.Inverse(this.activeGlobalPlatformRotation);

			// Prevent rotation of Character that would tip it over!
			rotationDiff = Quaternion.FromToRotation(rotationDiff * transform.up, transform.up) * rotationDiff;

			// After the FromToRotation correction, only spin that leaves transform.up unchanged is
			// applied.
			transform.rotation = rotationDiff * transform.rotation;
		} else {
			this.lastPlatformVelocity = Vector3.zero;
		}

		// Cleared before Move because OnControllerColliderHit runs inside Move and sets it again
		// only if the character lands on something this frame; otherwise platform tracking ends.
		this.activePlatform = null;
		
		this.moveDirection = new Vector3 (this.moveX, this.moveY, 0.0f);
		
		this.charController.Move (this.moveDirection * Time.deltaTime);

		if (this.activePlatform != null) {
			// Recorded after Move so the next frame's difference measures only the platform's
			// motion, not the character's own.
			this.activeGlobalPlatformPoint = this.transform.position;
			this.activeLocalPlatformPoint = this.activePlatform.InverseTransformPoint(this.transform.position);
			
			this.activeGlobalPlatformRotation = this.transform.rotation;
			this.activeLocalPlatformRotation = Quaternion.Inverse(this.activePlatform.rotation) * this.transform.rotation;
		}
	}
	
	public void FixedUpdate()
	{
	}

	/// <summary>
	/// hit.moveDirection is normalized, so y below -0.9 means moving almost straight down, and a
	/// normal with y above 0.5 means a surface tilted less than 60 degrees.
	/// </summary>
	public void OnControllerColliderHit(ControllerColliderHit hit) {
		//If we are not on the bounds, we are over a collider...
		if (hit.moveDirection.y < -0.9) {
			//If it is not a sharp turn and we are moving down, we are about to stand on it!
			if (hit.normal.y > 0.5) {
				this.activePlatform = hit.collider.transform;

				if (!this.canControl && this.pausedOnAir) {
					moveX = 0.0f;
					this.pausedOnAir = false;
				}
			}
		}
	}

	/// <summary>
	/// With control removed on the ground, horizontal speed stops at once; in the air it stops on
	/// the next qualifying landing. With control given back, CalculateInput overwrites moveX on the
	/// next Update.
	/// </summary>
	public void OnSetPlayerControl(bool controlEnabled)
	{
		this.canControl = controlEnabled;

		if(!this.canControl)
		{
			if(this.charController.isGrounded)
			{
				moveX = 0;
			}
			else
			{
				this.pausedOnAir = true;
			}
		}
	}

	public void MoveLeft()
	{
		moveX = -1.0f * this.speed;
	}
	
	public void MoveRight()
	{
		moveX = 1.0f * this.speed;
	}

	/// <summary>
	/// Example with speed 6 and jumpSpeed 10: moveX becomes -4.5 and moveY 5. On landing, nudgeCont
	/// false also stops horizontal motion.
	/// </summary>
	public void NudgeLeft(bool nudgeCont)
	{
		this.moveX = -0.75f * this.speed;
		this.moveY = this.jumpSpeed / 2;
		this.nudged = true;
		this.nudgeControl = nudgeCont;
		this.canControl = false;

	}

	public void NudgeRight(bool nudgeCont)
	{
		this.moveX = 0.75f * this.speed;
		this.moveY = this.jumpSpeed / 2;
		this.nudged = true;
		this.nudgeControl = nudgeCont;
		this.canControl = false;
	}

	public void StopHorizontalMovement()
	{
		this.moveX = 0;
	}
	
	public void Jump()
	{
		// Sets vertical speed directly with no ground check; CalculateInput calls it only when
		// grounded, but other callers can jump in the air.
		moveY = jumpSpeed;
	}

	private void CalculateInput()
	{
		// While grounded, moveY restarts from 0 every frame, so anti-bump and gravity do not build
		// up between frames.
		moveX = Input.GetAxis ("Horizontal") * speed;

		if (charController.isGrounded) {
			moveY = 0;

			if (Input.GetButtonDown ("Jump")) {
				this.Jump();
			}
		}
	}

	private void ClampPositionToGameBounds()
	{
		// Searches the scene on every call and uses the first GameBounds it finds; with none, the
		// position and Z are left as they are.
		GameBounds levelBounds = (GameBounds)FindObjectOfType (typeof(GameBounds));

		if(levelBounds == null)
		{
			return;
		}

		float lowerLeftX;
		float lowerLeftY;
		levelBounds.GetLowerLeftPosition (out lowerLeftX, out lowerLeftY);
		
		//Since we want our character to stay within bounds, we need to subtract the edges of the character sprite,
		//So that it won't pass the level bounds...
		float characterGroundOffsetX = (transform.localScale.x * charController.radius) + skinWidth;
		// Example with scale 1, radius 0.5, height 2, skinWidth 0.08, center zero, lower-left
		// (-5,-5) and Bounds (10,10): insets are 0.58 and 1.08, so X is kept in [-4.42, 4.42] and
		// Y in [-3.92, 3.92].
		float characterGroundOffsetY = (transform.localScale.y * charController.height / 2) + skinWidth;

		//We also need to take in consideration the center of where we want our bounds in such a way that we take in consideration
		//where the expected object's transform.position and where the charController is actually placed
		float offsetX = charController.center.x * transform.localScale.x;
		float offsetY = charController.center.y * transform.localScale.y;

       	float characterPositionClampedInX = Mathf.Clamp( this.transform.position.x, lowerLeftX + characterGroundOffsetX - offsetX, lowerLeftX + levelBounds.Bounds.x - characterGroundOffsetX - offsetX);
		float characterPositionClampedInY = Mathf.Clamp( this.transform.position.y, lowerLeftY + characterGroundOffsetY - offsetY, lowerLeftY + levelBounds.Bounds.y - characterGroundOffsetY - offsetY);

		// Also forces Z back to fixedZPosition, whatever Move or the platform carry did to it.
		this.transform.position = new Vector3 (characterPositionClampedInX, characterPositionClampedInY, this.fixedZPosition);
	}	
}
