using UnityEngine;

// This script estabilizes the box above to be kept on the
// Y-axis just above (cockroach-mode).
public class HoverStabilizer : MonoBehaviour
{
	public float stability = 15;
	
	// It is kind of a torque multiplier really.
	public float speed = 15;
	
	/// <summary>
	/// Torque works toward lining up the box's up axis with world up, with more push the faster it
	/// spins; the force scales with speed squared, so 15 gives 225.
	/// </summary>
	void FixedUpdate ()
	{
		// take the angular velocity
		// convert it to radiants
		// apply torque in the contrary direction
		// to achieve homeostasis
		
		Vector3 predictedUp  = Quaternion.AngleAxis(
			this.GetComponent<Rigidbody>().angularVelocity.magnitude * Mathf.Rad2Deg * this.stability / this.speed,
			this.GetComponent<Rigidbody>().angularVelocity
			) * this.transform.up;
		
		this.GetComponent<Rigidbody>().AddTorque(Vector3.Cross(predictedUp, Vector3.up) * this.speed * this.speed);
	}
}
