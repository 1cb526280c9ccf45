/*
 * Builds a box's face on its own renderer materials in the same way: random or given eye, mouth
 * and accessory textures, plus a body color from the FriendlyBoxPhysics stats. It also tracks
 * state that changes the face over time. A player box gets a robot texture and six pulsing glow
 * children. Other boxes can show a dead face, or a surprised mouth that lasts two seconds.
 * FriendlyBoxPhysics calls SetKillFace and SetSurprisedFace from its collision and joint-break
 * handlers, and reads Dead and Surprised to decide which sounds to play.
 */
using UnityEngine;
using System.Collections;
using System;

public class FriendlyBoxFace : MonoBehaviour
{
	//faces
	private int eyes = 0;
	private int mouth = 0;
	private int accesory = 0;
	/// <summary>
	/// Index in the Friends texture paths; ChangeColor switches it between 1 and 2.
	/// </summary>
	private int robot = 0;
	
	private FriendlyBoxPhysics physics = null;
	/// <summary>
	/// Set once by GeneratePlayerFace. It then blocks another player setup, the kill face and the
	/// surprised face.
	/// </summary>
	private bool mainPlayer;
	/// <summary>
	/// Set by SetKillFace and never cleared here; it stops Surprise from restoring the mouth.
	/// </summary>
	private bool dead = false;
	public  bool Dead {
		get {
			return dead;
		}
	}
	private bool surprised = false;
	public bool Surprised {
		get {
			return surprised;
		}
	}
	
	/// <summary>
	/// Set by DefeatFace; ChangeColor's loop ends at its next check after this becomes true.
	/// </summary>
	private bool defeated = false;
	
	
	/// <summary>
	/// Prefab that GeneratePlayerFace clones six times.
	/// </summary>
	[SerializeField]
	private GameObject boxGlow = null;
	
	
	/// <summary>
	/// Must run before GenerateFace, which reads the stats through this reference.
	/// </summary>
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
		// Random.Range excludes its upper bound, so mouth is 1 to 11 and eyes is 1 to 8.
		eyes = UnityEngine.Random.Range(1,9);
		
		
		renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Eyes/ojitos"+eyes, typeof(Texture2D));
		//change mouth
		renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/boca "+mouth, typeof(Texture2D));
		//change accesory
		
		
		if(UnityEngine.Random.value> 0.5f)
		{
		// Picked on roughly half the calls, from 1 to 7; otherwise slot 3 shows bocaEmpty.
		accesory = UnityEngine.Random.Range(1,8);
		renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Accesories/Accesorio"+accesory, typeof(Texture2D));					
		}
		else
		{
		renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/bocaEmpty", typeof(Texture2D));					
				
		}
		
		
		//change color
		renderer.materials[0].color = new Color( physics.Strength/10f,physics.Speed/10f , physics.Constitution/10f);
		
		
		
		// The color set above is stat/10 per channel, so stats of 10 give full intensity.
		renderer.materials[0].mainTexture.filterMode = FilterMode.Point;
		renderer.materials[1].mainTexture.filterMode = FilterMode.Point;
		renderer.materials[2].mainTexture.filterMode = FilterMode.Point;
		renderer.materials[3].mainTexture.filterMode = FilterMode.Point;
		
	}
	
	/// <summary>
	/// Applies and stores indices it is given. An accesory of 0 or -1 means no accessory is shown.
	/// </summary>
	public void GenerateFace(int eyes, int mouth, int accesory)
	{
		this.mouth = mouth;
		this.eyes = eyes;
		this.accesory = accesory;
		
		
	
		renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Eyes/ojitos"+this.eyes, typeof(Texture2D));
		//change mouth
		renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/boca "+this.mouth, typeof(Texture2D));
		//change accesory
		
		if(accesory != -1 && accesory != 0)
		{
		renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Accesories/Accesorio"+this.accesory, typeof(Texture2D));					
		}
		else
		{
		renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/bocaEmpty", typeof(Texture2D));					
				
		}
		
		
		
		
		//change color
		renderer.materials[0].color = new Color( physics.Strength/10f,physics.Speed/10f , physics.Constitution/10f);
		
		
		
		
		renderer.materials[0].mainTexture.filterMode = FilterMode.Point;
		renderer.materials[1].mainTexture.filterMode = FilterMode.Point;
		renderer.materials[2].mainTexture.filterMode = FilterMode.Point;
		renderer.materials[3].mainTexture.filterMode = FilterMode.Point;
		
	}
	
	
	/// <summary>
	/// Does nothing for the player box. Otherwise it marks the box dead and blanks the mouth, which
	/// also stops any pending Surprise from restoring it.
	/// </summary>
	public void SetKillFace()
	{
		if(!mainPlayer)
		{
		dead  = true;
		renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Eyes/Muertico", typeof(Texture2D));
		renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/bocaEmpty", typeof(Texture2D));	
		}
	
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}
	
	#region Player's Face 
	/// <summary>
	/// Runs only on the first call. Slot 0 gets Friends/&lt;robot&gt; and is tinted white so the
	/// texture shows untinted, and slots 1 to 3 are blanked.
	/// </summary>
	internal void GeneratePlayerFace(int robot)
	{
		if(!mainPlayer)
		{
		this.robot = robot;
		mainPlayer = true;
		renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Friends/"+robot, typeof(Texture2D));
		renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/bocaEmpty", typeof(Texture2D));
		renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/bocaEmpty", typeof(Texture2D));					
		renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/bocaEmpty", typeof(Texture2D));					
				
		
		//change color
		renderer.materials[0].color = new Color(1,1,1);
		
		
		// Each of the six glow clones is parented to the box and placed 0.5 units out along one
		// local axis (plus and minus z, x and y). Each one ping-pongs toward red every 0.5 s with
		// no end.
		GameObject newGlow = (GameObject) (GameObject.Instantiate(boxGlow));
		newGlow.transform.parent = transform;
		newGlow.transform.localPosition = new Vector3(0,0,-0.5f);
		iTween.ColorTo(newGlow,iTween.Hash("color",Color.red,"time",0.5f,"looptype",iTween.LoopType.pingPong));
		
		
		GameObject newGlow1 = (GameObject) (GameObject.Instantiate(boxGlow));
		newGlow1.transform.parent = transform;
		newGlow1.transform.localPosition = new Vector3(0,0,0.5f);
		newGlow1.transform.localEulerAngles = new Vector3(270,0,180);
		iTween.ColorTo(newGlow1,iTween.Hash("color",Color.red,"time",0.5f,"looptype",iTween.LoopType.pingPong));
		
		
		GameObject newGlow2 = (GameObject) (GameObject.Instantiate(boxGlow));
		newGlow2.transform.parent = transform;
		newGlow2.transform.localPosition = new Vector3(-0.5f,0,0);
		newGlow2.transform.localEulerAngles = new Vector3(270,0,90);
		iTween.ColorTo(newGlow2,iTween.Hash("color",Color.red,"time",0.5f,"looptype",iTween.LoopType.pingPong));
		
		
		
		GameObject newGlow3 = (GameObject) (GameObject.Instantiate(boxGlow));
		newGlow3.transform.parent = transform;
		newGlow3.transform.localPosition = new Vector3(0.5f,0,0);
		newGlow3.transform.localEulerAngles = new Vector3(270,0,270);
		iTween.ColorTo(newGlow3,iTween.Hash("color",Color.red,"time",0.5f,"looptype",iTween.LoopType.pingPong));
		
		
		GameObject newGlow4 = (GameObject) (GameObject.Instantiate(boxGlow));
		newGlow4.transform.parent = transform;
		newGlow4.transform.localPosition = new Vector3(0,-0.5f,0);
		newGlow4.transform.localEulerAngles = new Vector3(180,0,0);
		iTween.ColorTo(newGlow4,iTween.Hash("color",Color.red,"time",0.5f,"looptype",iTween.LoopType.pingPong));
		
		
		
		GameObject newGlow5 = (GameObject) (GameObject.Instantiate(boxGlow));
		newGlow5.name = "Glow 5";
		newGlow5.transform.parent = transform;
		newGlow5.transform.localPosition = new Vector3(0,0.5f,0);
		newGlow5.transform.localEulerAngles = new Vector3(0,0,0);
		iTween.ColorTo(newGlow5,iTween.Hash("color",Color.red,"time",0.5f,"looptype",iTween.LoopType.pingPong));
		
		}
	}
	
	
	/// <summary>
	/// Once a second, until defeated is set, this flips robot (1 becomes 2, anything else becomes
	/// 1) and reloads the body texture.
	/// </summary>
	IEnumerator ChangeColor()
	{
		while(!defeated)
		{
		yield return new WaitForSeconds(1);
		if(robot == 1)
		{
			robot = 2;
		}
		else
		{
			robot = 1;
		}
		
		renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Friends/"+robot, typeof(Texture2D));
		}
	}
	
	
	/// <summary>
	/// The surprised flag keeps a second Surprise coroutine from starting while one is still
	/// running.
	/// </summary>
	internal void SetSurprisedFace()
	{
		if(!dead && !mainPlayer && !surprised)
		{
		surprised = true;
		StartCoroutine(Surprise());
		}
	}

	/// <summary>
	/// Mouth 3 is the surprised mouth. A box whose own mouth is already 3 gets mouth 9 instead, so
	/// the change shows. After two seconds the original mouth comes back unless the box died
	/// meanwhile.
	/// </summary>
	private IEnumerator Surprise()
	{
		//change face 
		if(mouth != 3)
		{
			renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/boca 3", typeof(Texture2D));
		}
		else
		{
			renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/boca 9", typeof(Texture2D));
				
		}
	
		yield return new WaitForSeconds(2.0f);
		//change to normal face
		if(!dead)
		{
			renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/boca "+mouth, typeof(Texture2D));
		}
		// Cleared only after the wait, letting the next hit surprise again.
		surprised = false;
		yield return 0;
	}
	
	
	/// <summary>
	/// Setting defeated first ends the ChangeColor loop before the defeat frames play.
	/// </summary>
	public void DefeatFace()
	{
		defeated = true;
		StartCoroutine(Defeat());
	}
	
	
	/// <summary>
	/// Plays three body frames at about 0.1, 0.35 and 0.6 s. For robot 2 the paths are
	/// Friends/2/2,2, then 2,4, then 2,5.
	/// </summary>
	IEnumerator Defeat()
	{
		yield return new WaitForSeconds(0.1f);
		renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Friends/"+robot+"/"+robot+",2", typeof(Texture2D));
		yield return new WaitForSeconds(0.25f);
		renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Friends/"+robot+"/"+robot+",4", typeof(Texture2D));
		yield return new WaitForSeconds(0.25f);
		
		
		renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Friends/"+robot+"/"+robot+",5", typeof(Texture2D));
	
		
		yield return 0;
	}
	#endregion
}
