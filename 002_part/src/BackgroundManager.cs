/*
 * Loads a themed set of background textures into the scene's Background objects when CreateStage
 * is called. The serialized Background value picks one of four numbered resource folders. Each of
 * the layers named 1 to 4 gets a texture and a tiling in turn, and then the Ground object does.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {
	
	[SerializeField]
	private BackgroundTags background = BackgroundTags.City;
	
	public BackgroundTags Background {
		get {
			return background;
		}
		set {
			background = value;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void CreateStage() {
		// Defaults to folder 1, and an enum value the switch does not cover keeps that default.
		// For example, City maps to 2, so layer 1 loads Backgrounds/2/1.
		int backDirect = 1;
		
		switch(background) {
			case BackgroundTags.Junkyard: 
				backDirect = 1;
				break;
			case BackgroundTags.City:
				backDirect = 2;
				break;
			case BackgroundTags.Factory:
				backDirect = 3;
				break;
			case BackgroundTags.Landscape:
				backDirect = 4;
				break;
		}
	
		// Resources.Load returns null for a missing path, and the as-cast then leaves the material
		// without a texture. A scale of 2 by -1 tiles the texture twice horizontally and flips it
		// vertically.
		GameObject.Find("Background/1").renderer.material.mainTexture = (Resources.Load("Backgrounds/" + backDirect + "/1", typeof(Texture2D))) as Texture2D;
		GameObject.Find("Background/1").renderer.material.mainTextureScale = new Vector2(2f, -1f);
		
		GameObject.Find("Background/2").renderer.material.mainTexture = (Resources.Load("Backgrounds/" + backDirect + "/2", typeof(Texture2D))) as Texture2D;
		GameObject.Find("Background/2").renderer.material.mainTextureScale = new Vector2(2f, -1f);
		
		GameObject.Find("Background/3").renderer.material.mainTexture = (Resources.Load("Backgrounds/" + backDirect + "/3", typeof(Texture2D))) as Texture2D;
		GameObject.Find("Background/3").renderer.material.mainTextureScale = new Vector2(2f, -1f);
		
		GameObject.Find("Background/4").renderer.material.mainTexture = (Resources.Load("Backgrounds/" + backDirect + "/4", typeof(Texture2D))) as Texture2D;
		GameObject.Find("Background/4").renderer.material.mainTextureScale = new Vector2(2f, -1f);
		
		// The ground uses the file name piso and tiles 2 by 2 without flipping.
		GameObject.Find("Background/Ground").renderer.material.mainTexture = (Resources.Load("Backgrounds/" + backDirect + "/piso", typeof(Texture2D))) as Texture2D;
		GameObject.Find("Background/Ground").renderer.material.mainTextureScale = new Vector2(2f, 2f);
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
