/*
 * Every physics step this snaps the object's z back to FixedZPosition, which defaults to 0, while
 * keeping x and y, so the object moves only in that plane.
 */
using UnityEngine;

public class LimitZRigidBody : MonoBehaviour 
{
	private float fixedZPosition = 0;
	
	public float FixedZPosition
	{
		get { return fixedZPosition; }
		set { fixedZPosition = value; }
	}
	// Use this for initialization
	public void Start () 
	{
	
	}
	
	public void FixedUpdate () 
	{
		transform.position = new Vector3(transform.position.x,transform.position.y,fixedZPosition);
	}
}
