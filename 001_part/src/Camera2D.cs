using UnityEngine;

[AddComponentMenu("Quavifen/Cine/Camera/2D Camera")]
public class Camera2D : MonoBehaviour 
{
	[SerializeField]Transform target;											// The target (character) of the camera.
	private CharacterController controller;										// The target controller (to get the velocity).

	[SerializeField]Camera2DMovementVariables movementVars = new Camera2DMovementVariables();
	[SerializeField]Camera2DPositionVariables positionVars = new Camera2DPositionVariables();
	
	private GameBounds gameBounds;      											// Bounds that the camera is allowed to move between.
	private Vector2 currentVelocity = Vector2.zero;								// Holder for the velocity to be send to another script

	public Transform Target
	{
		get
		{
			return this.target;
		}
	}
	
	public Camera2DMovementVariables MovementVars
	{
		get
		{
			return this.movementVars;
		}
		set
		{
			this.movementVars = value;
		}
	}
	
	public Camera2DPositionVariables PositionVars
	{
		get
		{
			return this.positionVars;
		}
		set
		{
			this.positionVars = value;
		}
	}

	public Vector2 CurrentVelocity
	{
		get
		{
			return this.currentVelocity;
		}
		set 
		{
			this.currentVelocity = value;
		}
	}

	public void Start () 
	{
		if(this.target)
		{
			controller = this.target.GetComponent<CharacterController>();
		}
	    // Without a GameBounds in the scene the camera is never clamped.
	    gameBounds = (GameBounds)FindObjectOfType(typeof(GameBounds));
	}
	
	/// <summary>
	/// Runs after every Update, so the target has already moved this frame.
	/// </summary>
	public void LateUpdate () 
	{
		// Don't do anything if there's no target to focus on
		if(this.target == null)
		{
			return;
		}

		// Look ahead if the target has a velocity
		Vector3 tempPos = Vector3.zero;
		if (controller)
		{
			// Leads the target by its horizontal speed. 10 units/s times the default 0.2 aims 2
			// units ahead.
			tempPos.x = this.target.position.x + (controller.velocity.x * this.positionVars.LookAheadoffset);
		}
		else
		{
			tempPos.x = this.target.position.x;
		}

		// Set to stationary y if not following
		if(this.movementVars.FollowtargetY)
		{
			tempPos.y = this.target.position.y + this.positionVars.Heightoffset;
		}
		else
		{
			tempPos.y = this.movementVars.GroundY + this.positionVars.Heightoffset;
		}
		
        // Constrain the camera so that it can't go outside the game bounds
        if (gameBounds != null)
        {
            // Depth of the target in camera space, so the extents below are measured on the plane
            // the target stands on.
            Vector3 camViewportPoint = camera.WorldToViewportPoint(this.target.position);
            Vector3 camBtmLeftPos = Camera.mainCamera.ViewportToWorldPoint(new Vector3(0, 0, camViewportPoint.z));
            Vector3 camPos = Camera.mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, camViewportPoint.z));
            float boundsX, boundsY;
            gameBounds.GetLowerLeftPosition(out boundsX, out boundsY);
			
			// Half the visible width and height at the target's depth. Clamping by them keeps the
			// view edges inside the bounds, not just the centre. With a lower-left x of 0, a
			// Bounds.x of 100 and a half width of 12, x is limited to 12..88.
			float halfViewWidth = Mathf.Abs(camPos.x - camBtmLeftPos.x);
			float halfViewHeight = Mathf.Abs(camPos.y - camBtmLeftPos.y);
			
			tempPos.x = Mathf.Clamp(tempPos.x, boundsX + halfViewWidth, boundsX + gameBounds.Bounds.x - halfViewWidth);
			tempPos.y = Mathf.Clamp(tempPos.y, boundsY + halfViewHeight, boundsY + gameBounds.Bounds.y - halfViewHeight);
        }
		
		// Reset z-position by the camera's z-distance
		tempPos.z = this.target.position.z - this.positionVars.CamDistance;
		
		// Set the camera's velocity for other scripts to reference
		currentVelocity.x = (transform.position - Vector3.Lerp(gameObject.transform.position, tempPos, Time.deltaTime * movementVars.TimetoReachPosition)).x;
		// Both axes hold the current position minus the next smoothed one: an offset per frame,
		// not per second.
		currentVelocity.y = (transform.position - Vector3.Lerp(gameObject.transform.position, tempPos, Time.deltaTime * movementVars.TimetoReachPosition)).y;
		
		// Lastly, finally, set the camera's position!
		transform.position = Vector3.Lerp(	gameObject.transform.position, 
		                                        tempPos, 
		                                        Time.deltaTime * movementVars.TimetoReachPosition);
	}
	
	/// <summary>
	/// A null target makes LateUpdate return early, and a target without a CharacterController gets
	/// no look-ahead.
	/// </summary>
	public void ChangeTarget (Transform newTarget)
	{
		this.target = newTarget;
		
		if(this.target)
		{
			controller = this.target.GetComponent<CharacterController>();
		}
	}
}
