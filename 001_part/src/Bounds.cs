/*
 * Tags and layers its object as game bounds, then holds it at its parent's origin each physics
 * step.
 */
using UnityEngine;

public class Bounds : MonoBehaviour
{

	public void Start()
   	{
		this.gameObject.tag = "GameBounds";
		this.gameObject.layer = LayerMask.NameToLayer("GameBounds");
	}

	public void Update()
   	{
		
   	}

	public void FixedUpdate()
	{
		this.transform.localPosition = new Vector3(0,0,0);
	}


}
