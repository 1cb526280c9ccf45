/*
 * Each frame this finds the two tagged player characters and moves this object's x to the point
 * halfway between them, keeping its y and z. While the game manager reports no loss, it also grows
 * the main camera's orthographic size as the players spread apart.
 */
using UnityEngine;

public class CameraMidPoint : MonoBehaviour {

	// Use this for initialization
	public void Start () 
	{
	
	}
	
	// Update is called once per frame
	public void Update () 
	{
		GameObject player1 = GameObject.FindGameObjectWithTag("Player1Character");
		GameObject player2 = GameObject.FindGameObjectWithTag("Player2Character");
		
		if(player1 != null && player2!= null)
		{
			Vector3 midPoint = Vector3.Lerp(player1.transform.position, player2.transform.position,0.5f);
		
			transform.position = new Vector3(midPoint.x,transform.position.y,transform.position.z);
			
			GameManager gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
			if(!gameManager.SomeoneLost)
			{
				// The distance from the midpoint to one player is half their gap, so players 7.2
				// units apart give a size of 5.8 + 3.6/3.6 = 6.8.
				Camera.mainCamera.orthographicSize = 5.8f + (Vector3.Distance( midPoint,player1.transform.position))/3.6f;
			}
		}
	}
}
