/*
 * Holds a box's three stats. Awake rolls each one on its own to a whole number from 1 to 10, since
 * the int Random.Range excludes its upper bound of 11.
 */
using UnityEngine;

public class DraggableBoxInfo : MonoBehaviour {
	[SerializeField] private int constitution = 1;
	[SerializeField] private int speed = 1;
	[SerializeField] private int strength = 1;
	
	public int Constitution
	{
		get{ return constitution; }
		set{ constitution = value; }
	}
	public int Speed
	{
		get{ return speed; }
		set{ speed = value; }
	}
	public int Strength
	{
		get{ return strength; }
		set{ strength = value; }
	}
	
	public void Awake (){
		speed = Random.Range(1,11);
		constitution = Random.Range(1,11);
		strength = Random.Range(1,11);
	}
	
	public void Start () {
	}
	
	public void Update () {
	}
}
