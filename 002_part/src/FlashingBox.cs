/*
 * Marks a drop slot on the robot: which section and BoxesInfo index a dragged box fills, whether
 * the slot is round, and a tinted highlight that DraggableBox drives. ShowColor fades the slot to
 * half visible, ChangeColor tints it red or green, and HideColor fades it out.
 */
using UnityEngine;

public class FlashingBox : MonoBehaviour {
	public enum RobotSection {
		Body,
		Mace,
		Feet
	}
	
	[SerializeField] private RobotSection section;
	public RobotSection Section{
		get { return section; }
		set { section = value; }
	}
	
	[SerializeField] private int sectionPosition;
	public int SectionPosition{
		get { return sectionPosition; }
		set { sectionPosition = value; }
	}
	
	// Is it round style other stuff - Similar to DraggableBox
	[SerializeField] private bool isRound;
	public bool IsRound{
		get { return isRound; }
		set { isRound = value; }
	}
	
	[SerializeField] private GameObject cylinder;
	public GameObject Cylinder{
		get { return cylinder; }
		set { cylinder = value; }
	}
	
	private Color currentColor = Color.red;
	
	
	private bool disposed = false;
	public bool Disposed{
		get { return disposed; }
		set { disposed = value; }
	}
	public void Start (){
		if (isRound){
			GetComponent<MeshFilter>().mesh = cylinder.GetComponent<MeshFilter>().sharedMesh;
			transform.localScale = new Vector3(1 , 0.5f, 1);
			transform.localRotation = Quaternion.Euler(90,0,0);
		}
	}
	public void Update () {
	}
	
	public void ShowColor () {
		iTween.FadeTo(this.gameObject, iTween.Hash("time", 0.5f, "alpha", 0.5f));
	}
	
	public void HideColor () {
		iTween.ColorTo(this.gameObject, new Color(1,0,0,0), 0.5f);	
	}
	
	
	public void ChangeColor (Color col) {
		// currentColor caches the last tint so that DraggableBox's calls on every frame start no
		// new tween; ShowColor and HideColor don't reset it.
		if (col == currentColor){
			return;
		}
		currentColor = col;
		if (col == Color.red){
			iTween.ColorTo(this.gameObject, new Color(1,0,0,0.5f), 0.5f);
		} else {
			iTween.ColorTo(this.gameObject, new Color(0,1,0,0.5f), 0.5f);	
		}
	}
	
	public void RestoreDisposed () {
		if (disposed){
			// Undoes the +50 x shift DraggableBox applies when the slot is filled.
			transform.Translate(new Vector3(-50,0,0));
		}
		disposed = false;
	}
}
