using UnityEngine;

/// <summary>
/// Snaps the position to the grid after all Update movement each frame; gridSizeX is applied to X
/// and gridSizeY to Y.
/// </summary>
public class ClampToGrid : MonoBehaviour {
	
	[SerializeField]
	private float gridSizeX = 1;

	[SerializeField]
	private float gridSizeY = 1;

	public float GridSizeX
	{
		get { return this.gridSizeX; }
		set { this.gridSizeX = value; }
	}

	public float GridSizeY
	{
		get { return this.gridSizeY; }
		set { this.gridSizeY = value; }

	}
	
	// Use this for initialization
	public void Start () {
	}
	
	public void LateUpdate () {
		Vector3 newPosition = transform.position;
		
		// Rounds to the nearest multiple; e.g. 2.6 on a grid of 1 becomes 3. A grid size of zero
		// gives NaN.
		newPosition.x = Mathf.Round (newPosition.x / this.gridSizeX) * this.gridSizeX; 
		newPosition.y = Mathf.Round (newPosition.y/ this.gridSizeY) * this.gridSizeY;
		transform.position = newPosition;
	}
}
