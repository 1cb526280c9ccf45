using UnityEngine;

/// <summary>
/// Steps one grid cell at a time: a key press starts a move with snapping off, and movement
/// continues until the position, more than 0.25 from where the step began, is within 0.125 of a
/// grid line on both axes, or until the game bounds stop it.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(ClampToGrid))]
[AddComponentMenu("Quavifen/2D/Character/Character 2D  Grid Movement")]
public class CharacterGridMovement : MonoBehaviour
{
	[SerializeField] private float fixedZPosition;
	[SerializeField] private float speed = 4.0F;
	[SerializeField] private float skinWidth = 0.08f;

	private CharacterController charController;
	private ClampToGrid clampToGrid;

	private bool canMove = true;
	private float moveX;
	private float moveY;
	private Vector3 stepStart;
	
	public void Awake()
	{
		charController = GetComponent<CharacterController>();
		clampToGrid = GetComponent<ClampToGrid>();
	}
	
	public void Start()
	{
		
	}
	
	public void Update()
	{
	
		if (this.canMove)
		{
			if(Input.GetAxis("Horizontal") > 0)
			{
				// Each direction clears canMove and disables ClampToGrid so the snap does not pull
				// the character back while it travels between cells.
				this.canMove = false;
				this.clampToGrid.enabled = false;
				this.moveX = 1 ;
			}

			if(Input.GetAxis("Horizontal") < 0)
			{
				this.canMove = false;
				this.clampToGrid.enabled = false;
				this.moveX = -1 ;
			}

			if(Input.GetAxis("Vertical") > 0)
			{
				this.canMove = false;
				this.clampToGrid.enabled = false;
				this.moveY = 1 ;
			}

			if(Input.GetAxis("Vertical") < 0)
			{
				this.canMove = false;
				this.clampToGrid.enabled = false;
				this.moveY = -1 ;
			}

			// Only non-zero when an axis was pressed this frame, because moveX and moveY are reset
			// to zero when a step ends.
			this.stepStart = this.transform.position;
			this.charController.Move(new Vector3 (moveX, moveY,0.0f) * Time.deltaTime * this.speed);
		}
		else
		{
			this.charController.Move(new Vector3 (moveX, moveY,0.0f) * Time.deltaTime * this.speed);
			Debug.Log(this.transform.position.x % this.clampToGrid.GridSizeX);
			Debug.Log(this.transform.position.y % this.clampToGrid.GridSizeY);
			// Both axes must be near a multiple of the grid size; C# % keeps the sign of the
			// position, so negative coordinates are checked from below by the second test. The
			// first test keeps the starting line, still near after a frame or two at a high frame
			// rate, from ending the step at once.
			if (Vector3.Distance(this.stepStart, this.transform.position) > 0.25f)
			if (this.transform.position.x % this.clampToGrid.GridSizeX <= 0.125)
			if (this.transform.position.x % this.clampToGrid.GridSizeX >= -0.125)
			if (this.transform.position.y % this.clampToGrid.GridSizeY <= 0.125)
			if (this.transform.position.y % this.clampToGrid.GridSizeY >= -0.125)
			{
				// Arrived: snapping is re-enabled and movement stops until the next input.
				this.canMove = true;
				this.clampToGrid.enabled = true;
				this.moveX = 0.0f;
				this.moveY = 0.0f;
				Debug.Log ("OOOORGH");
			}

		}
		
		// Same bounds clamp as the side-scroller, run after the move and every frame, including
		// while stepping. A step that the bounds stop ends there, and snapping takes the nearest line.
		Vector3 unclamped = this.transform.position;
		this.ClampPositionToGameBounds ();
		if (this.transform.position != unclamped)
		{
			this.canMove = true;
			this.clampToGrid.enabled = true;
			this.moveX = 0.0f;
			this.moveY = 0.0f;
		}
	}

	private void RestoreMovement()
	{
		this.canMove = true;
	}

	private void ClampPositionToGameBounds()
	{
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
		float characterGroundOffsetY = (transform.localScale.y * charController.height / 2) + skinWidth;
		
		//We also need to take in consideration the center of where we want our bounds in such a way that we take in consideration
		//where the expected object's transform.position and where the charController is actually placed
		float offsetX = charController.center.x * transform.localScale.x;
		float offsetY = charController.center.y * transform.localScale.y;
		
		float characterPositionClampedInX = Mathf.Clamp( this.transform.position.x, lowerLeftX + characterGroundOffsetX - offsetX, lowerLeftX + levelBounds.Bounds.x - characterGroundOffsetX - offsetX);
		float characterPositionClampedInY = Mathf.Clamp( this.transform.position.y, lowerLeftY + characterGroundOffsetY - offsetY, lowerLeftY + levelBounds.Bounds.y - characterGroundOffsetY - offsetY);
		
		this.transform.position = new Vector3 (characterPositionClampedInX, characterPositionClampedInY, this.fixedZPosition);
	}	
}
