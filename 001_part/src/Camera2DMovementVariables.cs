/*
 * Serializable settings that the 2D camera reads every LateUpdate: whether it follows the target's
 * height or holds a fixed ground height, and how fast it closes on its goal.
 */
using System;
using UnityEngine;

[Serializable]
public class Camera2DMovementVariables
{
	[SerializeField]bool followtargetY = false;
	[SerializeField]float groundY = 0.0f;
	/// <summary>
	/// Multiplied by Time.deltaTime to give the Lerp fraction, so a higher value is faster: at 5
	/// with a 0.02 s frame, the camera covers 10% of the remaining gap that frame.
	/// </summary>
	[SerializeField]float timeToReachPosition = 5.0f;							// How quickly the camera will smooth towards the new position

	public float TimetoReachPosition
	{
		get
		{
			return this.timeToReachPosition;
		}
		set
		{
			this.timeToReachPosition = value;
		}
	}
	
	public bool FollowtargetY
	{
		get
		{
			return this.followtargetY;
		}
		set
		{
			this.followtargetY = value;
		}
	}
	
	public float GroundY
	{
		get
		{
			return this.groundY;
		}
		set
		{
			this.groundY = value;
		}
	}
}
