/*
 * Scrolls a background in LateUpdate by shifting its material's texture offset, by moving the
 * object, or both, with each axis set separately. The per-frame delta combines a constant auto
 * speed and the negated velocity of a Camera2D on the reference camera. Each part is divided by
 * depth and by the renderer's size. Without a reference camera nothing moves.
 */
using UnityEngine;

/// <summary>
/// Cine background is a bettery background script since it has more functionality as well as parallax support
/// </summary>
[AddComponentMenu("Quavifen/Cine/Background/Cine Background")]
public class CineBackground : MonoBehaviour {
	[SerializeField] private float autoSpeedX = 0;
	[SerializeField] private float autoSpeedY = 0;
	[SerializeField] private Camera referenceCamera;
	[SerializeField] private bool lockX;
	[SerializeField] private bool lockY;

	[SerializeField] private ScrollType scrollType = ScrollType.Both;
	[SerializeField] private ScrollMode scrollModeX = ScrollMode.MaterialOffset;
	[SerializeField] private ScrollMode scrollModeY = ScrollMode.MaterialOffset;
	
	private float depth;
	
	/// <summary>
	/// Automata speed X (auto scroll)
	/// </summary>
	public float AutoSpeedX { get {return autoSpeedX; } set {autoSpeedX = value; } }
	
	/// <summary>
	/// Automata speed Y (auto scroll)
	/// </summary>
	public float AutoSpeedY { get {return autoSpeedY; } set {autoSpeedY = value; } }
	
	/// <summary>
	/// Monobehaviors Start 
	/// </summary>
	public void Start () {
		
	}
	
	/// <summary>
	/// Monobehaviors LateUpdate
	/// </summary>
	public void LateUpdate () {
		// Depth is |z| rounded to an integer, with a minimum of 1. For example, z=-4.6 gives 5 and
		// z=0.3 gives 1, so farther layers scroll more slowly.
		depth = Mathf.Abs(Mathf.RoundToInt(transform.position.z));
		if (depth == 0) { 
			depth = 1;
		}
		
		if (referenceCamera != null) {
			Vector2 delta = Vector2.zero;
			
			if (scrollType == ScrollType.AutoScroll || scrollType == ScrollType.Both) { 
				/// Automata
				if (!lockX) {
					// Dividing by the width turns world speed into texture offset. Speed 2, depth
					// 2, width 4 and a 0.5 s frame give 0.125.
					delta.x += Time.deltaTime*autoSpeedX/(depth*renderer.bounds.size.x);
				}
				if (!lockY) {
					delta.y += Time.deltaTime*autoSpeedY/(depth*renderer.bounds.size.y);
				}
			}
			
			if (scrollType == ScrollType.SynchronizeCamera || scrollType == ScrollType.Both) {
				if (!lockX) {
					// Camera velocity is subtracted without a Time.deltaTime factor, unlike the
					// auto speed.
					delta.x -= referenceCamera.GetComponent<Camera2D>().CurrentVelocity.x/(depth*renderer.bounds.size.x);
				}
				if(!lockY) {
					delta.y -= referenceCamera.GetComponent<Camera2D>().CurrentVelocity.y/(depth*renderer.bounds.size.y);
				}
			}
			
			if (scrollModeX == ScrollMode.MaterialOffset || scrollModeX == ScrollMode.Both) {
				if (renderer != null) {
					Vector2 delt = delta;
					delt.y = 0;
					// renderer.material makes a per-object instance of the material, so the offset
					// leaves the shared material unchanged.
					renderer.material.mainTextureOffset += delt;
				}
			}
			
			if (scrollModeX == ScrollMode.RepositionObject || scrollModeX == ScrollMode.Both) {
				Vector2 delt = delta;
				delt.y = 0;
				// Multiplying by the width converts back to world units, and the object moves
				// opposite to the offset.
				transform.Translate(new Vector3(-delt.x*renderer.bounds.size.x, 0, 0));
			}
			
			if (scrollModeY == ScrollMode.MaterialOffset || scrollModeY == ScrollMode.Both) {
				if (renderer != null) {
					Vector2 delt = delta;
					delt.x = 0;
					renderer.material.mainTextureOffset += delt;
				}
			}
			
			if (scrollModeY == ScrollMode.RepositionObject || scrollModeY == ScrollMode.Both) {
				Vector2 delt = delta;
				delt.x = 0;
				transform.Translate(new Vector3(0, -delt.y*renderer.bounds.size.y, 0));
			}
		}
	}
}

public enum ScrollType { AutoScroll, SynchronizeCamera, Both }
public enum ScrollMode { MaterialOffset, RepositionObject, Both }
