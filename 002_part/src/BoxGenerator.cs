/*
 * Spawns a row of copies of the box prefab as children of this object, and keeps a counter that
 * DraggableBox raises as boxes are placed.
 */
using UnityEngine;

public class BoxGenerator : MonoBehaviour {
	[SerializeField] private GameObject box;
	
	[SerializeField] private int numberOfBoxes = 4;
	
	public int CurrentCubeCount
	{
		get{ return currentCubeCount; }
		set{ currentCubeCount = value; }
	}
	
	[SerializeField] private float spacing = 2;
	
	private int currentCubeCount = 0;
	
	public void Start () {
	}
	
	public void Update () {
	}
	
	public void GenerateBoxes (){
		for (int i = 0; i < numberOfBoxes; i++){
			// Boxes are spaced along +x from this object, e.g. 4 boxes at spacing 2 land at
			// offsets 0, 2, 4 and 6.
			GameObject newBox = (GameObject)Instantiate(box, this.transform.position + Vector3.right * (i * spacing), 
						Quaternion.identity);
			// Set the Box as child so it can be destroyed with the Robot
			newBox.transform.parent = transform;
		}
	}
 }
