/*
 * Dresses the child object named "Cylinder" with a face. Eyes, mouth and accessory textures are
 * loaded from Resources into material slots 1 to 3, and slot 0 gets a body color taken from the
 * sibling FriendlyBoxPhysics stats. One GenerateFace overload rolls random indices and the other
 * applies indices it is given. SetKillFace later swaps only the eyes. Awake has to run before
 * either GenerateFace call, because both read the cached physics component.
 */
using UnityEngine;
using System;

public class FriendlyBoxCylinderFace : MonoBehaviour
{
	//faces
	private int eyes = 0;
	private int mouth = 0;
	private int accesory = 0;
	/// <summary>
	/// Cached in Awake; both GenerateFace overloads read Strength, Speed and Constitution from it
	/// to tint slot 0.
	/// </summary>
	private FriendlyBoxPhysics physics = null;
	
	public void Awake()
	{
		physics = GetComponent<FriendlyBoxPhysics>();
	}
	
	public void Start()
	{
		
	}
	
	public void GenerateFace()
	{
		//Generate Random faces
		mouth = UnityEngine.Random.Range(1,12);
		// Integer Random.Range excludes its upper bound, so mouth falls in 1 to 11 and eyes in 1
		// to 8.
		eyes = UnityEngine.Random.Range(1,9);
		
		
		//Get the black cylinder and after that is found, modify this properties

		GameObject cylinderBase = transform.Find("Cylinder").gameObject;
		// Each index is appended straight to its resource path: eyes 3 loads
		// Boxes/Textures/Eyes/Ojitos3, and the mouth path keeps a space before its number.
		cylinderBase.renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Eyes/Ojitos"+eyes, typeof(Texture2D));
		//change mouth
		cylinderBase.renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/boca "+mouth, typeof(Texture2D));
		//change accesory
		
		
		if(UnityEngine.Random.value> 0.5f)
		{
		// About half the time an accessory from 1 to 7 is picked; otherwise slot 3 gets the
		// bocaEmpty texture and accesory keeps its previous value.
		accesory = UnityEngine.Random.Range(1,8);
		cylinderBase.renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Accesories/Accesorio"+accesory, typeof(Texture2D));					
		}
		else
		{
		cylinderBase.renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/bocaEmpty", typeof(Texture2D));					
				
		}
		
		
		
		
		//change color
		cylinderBase.renderer.materials[0].color = new Color( physics.Strength/10f,physics.Speed/10f , physics.Constitution/10f);
		
		
		
		
		// The color set above divides each stat by 10, so Strength 10, Speed 5 and Constitution 2
		// give RGB (1, 0.5, 0.2). Point filtering is then applied to the textures in all four
		// slots.
		cylinderBase.renderer.materials[0].mainTexture.filterMode = FilterMode.Point;
		cylinderBase.renderer.materials[1].mainTexture.filterMode = FilterMode.Point;
		cylinderBase.renderer.materials[2].mainTexture.filterMode = FilterMode.Point;
		cylinderBase.renderer.materials[3].mainTexture.filterMode = FilterMode.Point;
		
	}
	
	/// <summary>
	/// Applies stored indices instead of rolling them, and records them in the fields.
	/// </summary>
	public void GenerateFace(int eyes, int mouth, int accesory)
	{
		this.mouth = mouth;
		this.eyes = eyes;
		this.accesory = accesory;
		
		
		//Get the black cylinder and after that is found, modify this properties
		
		GameObject cylinderBase = transform.Find("Cylinder").gameObject;
		cylinderBase.renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Eyes/Ojitos"+eyes, typeof(Texture2D));
		//change mouth
		cylinderBase.renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/boca "+mouth, typeof(Texture2D));
		//change accesory
		
		if(accesory != -1 && accesory != 0)
		{
		// Any value other than 0 or -1 is treated as an accessory index. FriendlyBoxInfo defaults
		// Accesory to -1, so an unset accessory falls into the empty branch.
		cylinderBase.renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Accesories/Accesorio"+this.accesory, typeof(Texture2D));					
		}
		else
		{
		cylinderBase.renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/bocaEmpty", typeof(Texture2D));					
				
		}
		
		
		
		
		//change color
		cylinderBase.renderer.materials[0].color = new Color( physics.Strength/10f,physics.Speed/10f , physics.Constitution/10f);
		
		
		
		
		cylinderBase.renderer.materials[0].mainTexture.filterMode = FilterMode.Point;
		cylinderBase.renderer.materials[1].mainTexture.filterMode = FilterMode.Point;
		cylinderBase.renderer.materials[2].mainTexture.filterMode = FilterMode.Point;
		cylinderBase.renderer.materials[3].mainTexture.filterMode = FilterMode.Point;
		
	}
	
	
	/// <summary>
	/// Only the eye texture in slot 1 changes; the mouth, accessory and body color stay as they
	/// were.
	/// </summary>
	public void SetKillFace()
	{
		
		//Get the black cylinder and after that is found, modify this properties
		
		GameObject cylinderBase = transform.Find("Cylinder").gameObject;
		
		cylinderBase.renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Eyes/Muertico", typeof(Texture2D));
	
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}
}
