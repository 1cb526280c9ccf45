/*
 * Plays a random sprite animation, Object1 or Object2 because the int Random.Range excludes 3, and
 * passes walk and stop requests to Character2DMovement while keeping a read-only walking flag.
 */
using UnityEngine;

public class WantedObject : MonoBehaviour {
	private bool walking = false;
	public bool Walking{
		get{ return walking; }
	}
	private AnimaMultiSprite sprite;
	
	public void Start () {
		sprite = GetComponent<AnimaMultiSprite>();
		sprite.PlayAnimation("Object"+Random.Range(1, 3));
	}
	
	public void Update () {
	}
	
	public void WalkLeft () {
		walking = true;
		GetComponent<Character2DMovement>().MoveLeft();
	}
	public void WalkRight () {
		walking = true;
		GetComponent<Character2DMovement>().MoveRight();
	}
	public void Stop () {
		walking = false;
		GetComponent<Character2DMovement>().StopHorizontalMovement();
	}
}
