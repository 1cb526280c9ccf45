/*
 * Serializable offsets the 2D camera applies to its target: distance back along z, height added to
 * y, and a factor that turns the controller's x velocity into look-ahead.
 */
using System;
using UnityEngine;

[Serializable]
public class Camera2DPositionVariables
{
	[SerializeField]float camDistance = 15.0f;
	[SerializeField]float heightoffset = 5.0f;
	/// <summary>
	/// At 0.2, a target moving 10 units per second in x places the camera goal 2 units ahead of it.
	/// </summary>
	[SerializeField]float lookAheadoffset = 0.2f;

	public float CamDistance
	{
		get
		{
			return this.camDistance;
		}
		set
		{
			this.camDistance = value;
		}
	}
	
	public float Heightoffset
	{
		get
		{
			return this.heightoffset;
		}
		set
		{
			this.heightoffset = value;
		}
	}
	
	public float LookAheadoffset
	{
		get
		{
			return this.lookAheadoffset;
		}
		set
		{
			this.lookAheadoffset = value;
		}
	}
}
