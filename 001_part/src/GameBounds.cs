/*
 * Places a rectangle of size bounds relative to the object's position according to the anchor, and
 * builds four box colliders on child objects around it. Start creates the children under a
 * "Created Boundaries" container. Update resizes and repositions them in place whenever the size,
 * thickness or anchor changes, finding them by their path names. GetLowerLeftPosition turns the
 * anchor into the rectangle's lower-left corner, which the gizmo, both collider methods and the
 * character clamp all build on. Every child gets a Bounds component, which tags it and keeps it at
 * local zero.
 */
using UnityEngine;

[AddComponentMenu("Quavifen/2D/Game/Game Bounds")]
public class GameBounds : MonoBehaviour
{
	/// <summary>
	/// Width and height of the rectangle in world units.
	/// </summary>
	[SerializeField] private Vector2 bounds;
	/// <summary>
	/// Which point of the rectangle sits at the object's position.
	/// </summary>
	[SerializeField] private SpriteAnchor anchor = SpriteAnchor.MiddleCenter;
	[SerializeField] private float colliderThickness = 10.0f;

	/// <summary>
	/// Values seen at the last check, so Update can spot changes made at runtime, such as edits in
	/// the inspector.
	/// </summary>
	private Vector2 prevBounds;
	private float prevThickness;
	private SpriteAnchor prevAnchor;

	public Vector2 Bounds
	{ 
		get { return this.bounds; }
		set { this.bounds = value; }
	}
	
	public float ColliderThickness
	{
		get { return this.colliderThickness; }
		set { this.colliderThickness = value; }
	}

   	public void Start()
   	{
		this.prevBounds = this.bounds;
		this.prevThickness = this.colliderThickness;
		this.prevAnchor = this.anchor;
		this.GenerateBounds ();
   	}

	public void Update()
   	{
		// Unity's Vector2 inequality uses a small tolerance, so very tiny size changes do not
		// trigger a rebuild.
		if(this.prevBounds != this.bounds || this.prevThickness != this.colliderThickness || this.prevAnchor != this.anchor)
		{
			this.prevBounds = this.bounds;
			this.prevAnchor = this.anchor;
			this.prevThickness = this.colliderThickness;
			// Values are copied first so the rebuild runs once per change.
			this.RecalculateBoundsSize();
		}
   	}
	
	/// <summary>
	/// The four segments trace the rectangle.
	/// </summary>
	public void OnDrawGizmos()
	{
		float lowerLeftX;
		float lowerLeftY;
		this.GetLowerLeftPosition (out lowerLeftX, out lowerLeftY);
		
		Gizmos.color = Color.cyan;
		
		// Drawn at z 0 whatever the object's Z position.
		Vector3 upperLeft = new Vector3 (lowerLeftX, lowerLeftY+ bounds.y,0.0f);
		Vector3 lowerLeft = new Vector3 (lowerLeftX,lowerLeftY,0.0f);
		Vector3 lowerRight = new Vector3 (lowerLeftX+bounds.x,lowerLeftY,0.0f);
		Vector3 upperRight = new Vector3 (lowerLeftX+bounds.x, lowerLeftY + bounds.y,0.0f);
		
		Gizmos.DrawLine (upperLeft,lowerLeft);
		Gizmos.DrawLine (lowerLeft, lowerRight);
		Gizmos.DrawLine (lowerRight, upperRight);
		Gizmos.DrawLine (upperRight, upperLeft);
	}

	/// <summary>
	/// Horizontally, Left uses x, Center uses x - w/2 and Right uses x - w, and the vertical parts
	/// follow the same pattern. Example: MiddleCenter at (2,3) with bounds (10,6) gives (-3,0).
	/// </summary>
	public void GetLowerLeftPosition(out float lowerLeftX, out float lowerLeftY)
	{
		// If the anchor matches none of the nine branches, the corner stays (0,0).
		lowerLeftX = 0.0f;
		lowerLeftY = 0.0f;
		
		if (this.anchor == SpriteAnchor.LowerLeft) {
			lowerLeftX = this.transform.position.x;
			lowerLeftY = this.transform.position.y;
		}
		else if (this.anchor == SpriteAnchor.LowerCenter) {
			lowerLeftX = this.transform.position.x - bounds.x / 2;
			lowerLeftY = this.transform.position.y;
		}
		else if (this.anchor == SpriteAnchor.LowerRight) {
			lowerLeftX = this.transform.position.x - bounds.x;
			lowerLeftY = this.transform.position.y;
		}
		else if (this.anchor == SpriteAnchor.MiddleLeft) {
			lowerLeftX = this.transform.position.x;
			lowerLeftY = this.transform.position.y - bounds.y / 2;
		}
		else if (this.anchor == SpriteAnchor.MiddleCenter) {
			lowerLeftX = this.transform.position.x - bounds.x / 2;
			lowerLeftY = this.transform.position.y - bounds.y / 2;
		}
		else if (this.anchor == SpriteAnchor.MiddleRight) {
			lowerLeftX = this.transform.position.x - bounds.x;
			lowerLeftY = this.transform.position.y - bounds.y / 2;
		}
		else if (this.anchor == SpriteAnchor.UpperLeft) {
			lowerLeftX = this.transform.position.x;
			lowerLeftY = this.transform.position.y - bounds.y;
		}
		else if (this.anchor == SpriteAnchor.UpperCenter) {
			lowerLeftX = this.transform.position.x - bounds.x / 2;
			lowerLeftY = this.transform.position.y - bounds.y;
		}
		else if (this.anchor == SpriteAnchor.UpperRight) {
			lowerLeftX = this.transform.position.x - bounds.x;
			lowerLeftY = this.transform.position.y - bounds.y;
		}
	}

	private void GenerateBounds()
	{
		float lowerLeftX;
		float lowerLeftY;
		this.GetLowerLeftPosition(out lowerLeftX, out lowerLeftY);

		// RecalculateBoundsSize looks up this name and the four child names as paths, so renaming
		// any of them breaks that lookup.
		GameObject parentContainer = new GameObject("Created Boundaries");
		parentContainer.transform.parent = this.transform;

		GameObject leftBoundary = new GameObject("Left Boundary");
		// Bounds sets the tag and layer and pins the child at local zero.
		leftBoundary.AddComponent<Bounds>();
		leftBoundary.transform.parent = parentContainer.transform;
		BoxCollider boxCollider = leftBoundary.AddComponent<BoxCollider>();
		// The collider is thickness wide and as tall as the rectangle, centred half a thickness
		// outside the left edge so its inner face lies on the edge. Example: lowerLeftX -5 with
		// thickness 10 gives centre x -10, spanning -15 to -5.
		boxCollider.size = new Vector3(this.colliderThickness, bounds.y, this.colliderThickness);
		boxCollider.center = new Vector3(lowerLeftX-this.colliderThickness*0.5f, lowerLeftY+bounds.y*0.5f, 0.0f);
		
		
		GameObject rightBoundary = new GameObject("Right Boundary");
		rightBoundary.AddComponent<Bounds>();
		rightBoundary.transform.parent = parentContainer.transform;
		boxCollider = rightBoundary.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(this.colliderThickness, bounds.y, this.colliderThickness);
		// Mirror of the left side: with lowerLeftX -5, width 10 and thickness 10, the centre x is
		// 10, spanning 5 to 15.
		boxCollider.center = new Vector3(lowerLeftX+bounds.x+this.colliderThickness*0.5f, lowerLeftY+bounds.y*0.5f, 0.0f);
		
		GameObject topBoundary = new GameObject("Top Boundary");
		topBoundary.AddComponent<Bounds>();
		topBoundary.transform.parent = parentContainer.transform;
		boxCollider = topBoundary.AddComponent<BoxCollider>();
		// Width is the rectangle's plus two thicknesses, so this collider also covers the corners
		// beside the side colliders.
		boxCollider.size = new Vector3(bounds.x+this.colliderThickness*2, this.colliderThickness, this.colliderThickness);
		boxCollider.center = new Vector3(lowerLeftX+bounds.x*0.5f, lowerLeftY-this.colliderThickness*0.5f, 0.0f);
		
		GameObject bottomBoundary = new GameObject("Bottom Boundary");
		bottomBoundary.AddComponent<Bounds>();
		bottomBoundary.transform.parent = parentContainer.transform;
		boxCollider = bottomBoundary.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(bounds.x+this.colliderThickness*2, this.colliderThickness, this.colliderThickness);
		boxCollider.center = new Vector3(lowerLeftX+bounds.x*0.5f, lowerLeftY+this.bounds.y+this.colliderThickness*0.5f, 0.0f);
	}

	/// <summary>
	/// Repeats GenerateBounds' size and centre formulas on the existing children instead of
	/// creating new ones, so it depends on Start having built them; the two methods must be kept in
	/// step.
	/// </summary>
	private void RecalculateBoundsSize()
	{
		float lowerLeftX;
		float lowerLeftY;
		this.GetLowerLeftPosition(out lowerLeftX, out lowerLeftY);
		
		// Paths are relative to this object and match the names given in GenerateBounds.
		BoxCollider boxCollider = this.transform.Find("Created Boundaries/Left Boundary").GetComponent<BoxCollider>();
		boxCollider.size = new Vector3(this.colliderThickness, bounds.y, this.colliderThickness);
		boxCollider.center = new Vector3(lowerLeftX-this.colliderThickness*0.5f, lowerLeftY+bounds.y*0.5f, 0.0f);

		boxCollider = this.transform.Find("Created Boundaries/Right Boundary").GetComponent<BoxCollider>();
		boxCollider.size = new Vector3(this.colliderThickness, bounds.y, this.colliderThickness);
		boxCollider.center = new Vector3(lowerLeftX+bounds.x+this.colliderThickness*0.5f, lowerLeftY+bounds.y*0.5f, 0.0f);
		
		boxCollider = this.transform.Find("Created Boundaries/Top Boundary").GetComponent<BoxCollider>();
		boxCollider.size = new Vector3(bounds.x+this.colliderThickness*2, this.colliderThickness, this.colliderThickness);
		boxCollider.center = new Vector3(lowerLeftX+bounds.x*0.5f, lowerLeftY-this.colliderThickness*0.5f, 0.0f);
		
		boxCollider = this.transform.Find("Created Boundaries/Bottom Boundary").GetComponent<BoxCollider>();
		boxCollider.size = new Vector3(bounds.x+this.colliderThickness*2, this.colliderThickness, this.colliderThickness);
		boxCollider.center = new Vector3(lowerLeftX+bounds.x*0.5f, (lowerLeftY+bounds.y)+this.colliderThickness*0.5f, 0.0f);
	}

}
