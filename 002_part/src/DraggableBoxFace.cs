/*
 * Gives a box a random face, with eyes, mouth and an optional accessory on material slots 1 to 3,
 * and tints its body by its stats. Start reads DraggableBoxInfo, so it relies on that component's
 * Awake having rolled the stats first.
 */
using UnityEngine;

public class DraggableBoxFace : MonoBehaviour {
	private int eyes = 0;
	public int Eyes
	{
		get{ return eyes; }
		set{ eyes = value; }
	}
	private int mouth = 0;
	public int Mouth
	{
		get{ return mouth; }
		set{ mouth = value; }
	}
	private int accesory = -1;
	public int Accesory
	{
		get{ return accesory; }
		set{ accesory = value; }
	}
	DraggableBoxInfo info;
	
	public void Awake (){
	}
	
	public void Start () {
		info = GetComponent<DraggableBoxInfo>();
		GenerateFace();
	}
	
	public void GenerateFace () {
		// Generate Mouth and apply texture
		mouth = Random.Range(1,12);
		eyes = Random.Range(1,9);
		renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Eyes/Ojitos" + eyes, 
			                    typeof(Texture2D));
		renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/boca " + mouth, 
			                    typeof(Texture2D));
		// About half the time an accessory from 1 to 7 is picked; otherwise accesory keeps its
		// prior value, -1 by default, and slot 3 gets the empty texture.
		if (Random.value > 0.5f){
			accesory = Random.Range(1,8);
			renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Accesories/Accesorio" 
					+ accesory, typeof(Texture2D));
		} else {
			renderer.materials[3].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/bocaEmpty", 
				typeof(Texture2D));
		}
		// Each stat from 1 to 10 maps to one colour channel, e.g. strength 10, speed 5 and
		// constitution 1 give (1, 0.5, 0.1).
		renderer.materials[0].color = new Color(info.Strength/10f, info.Speed/10f,info.Constitution/10f);
		renderer.materials[0].mainTexture.filterMode = FilterMode.Point;
		renderer.materials[1].mainTexture.filterMode = FilterMode.Point;
		renderer.materials[2].mainTexture.filterMode = FilterMode.Point;
		renderer.materials[3].mainTexture.filterMode = FilterMode.Point;
	}
	
	public void SetKillFace (){
		renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Eyes/Muertico", 
			                    typeof(Texture2D));
		renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/bocaEmpty", 
			                    typeof(Texture2D));
	}
	
	public void Update () {
	}
	
	public void MakeSadFace(){
		renderer.materials[1].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Eyes/Muertico", 
			                    typeof(Texture2D));
		
		renderer.materials[2].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Mouths/bocaEmpty", 
			                    typeof(Texture2D));
	}
}
