/*
 * Gives a clickable object hover feedback and a click sound. It works on whichever of a Renderer,
 * GUIText or GUITexture it has, checked in that order. Entering tints the object yellow and
 * leaving restores white, and both keep the current alpha so fades are not undone. A release plays
 * one of two selection clips, but only when the SoundOn preference is true and the object is
 * nearly opaque, so a faded-out button stays silent.
 */
using UnityEngine;

public class ButtonMouseOver : MonoBehaviour {
	
	[SerializeField]
	private bool strongerSound = false;
	
	public bool StrongerSound {
		get {
			return strongerSound;
		}
		set {
			strongerSound = value;
		}
	}
	// Use this for initialization
	void Start () {
		// Only the first component found is touched, and its colour starts as opaque white.
		if(renderer) {
			renderer.material.color = Color.white;
		}
		
		else if(guiText) {
			guiText.material.color = Color.white;
		}
		else if(guiTexture) {
			guiTexture.color = Color.white;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// While the object is almost invisible (alpha below 0.1), the tint is reset to white, so a
		// button that faded out while hovered does not come back yellow.
		if(renderer) {
			if(renderer.material.color.a < 0.1f) {
				renderer.material.color = new Color(1f, 1f, 1f, renderer.material.color.a);	
			}
		}
		else if(guiText) {
			if(guiText.material.color.a < 0.1f) {
				guiText.material.color = new Color(1f, 1f, 1f, guiText.material.color.a);	
			}
		}
		else if(guiTexture) {
			if(guiTexture.color.a < 0.1f) {
				guiTexture.color = new Color(1f, 1f, 1f, guiTexture.color.a);	
			}
		}
	}
	
	
	void OnMouseUp() {
		// Alpha must be above 0.9. StrongerSound picks selection2 instead of selection, and
		// iTween.Stab plays the clip on this object with no delay.
		if(PlayerPrefsX.GetBool("SoundOn")) {
			if(renderer) {
				if(renderer.material.color.a > 0.9f) {
					if(strongerSound) {
						AudioClip audioClip = (AudioClip) Resources.Load("Sound/Sfx/selection2", typeof(AudioClip));
						iTween.Stab(this.gameObject, audioClip, 0f);
					}
					else {
						AudioClip audioClip = (AudioClip) Resources.Load("Sound/Sfx/selection", typeof(AudioClip));
						iTween.Stab(this.gameObject, audioClip, 0f);		
					}
				}
				
			}
			else if(guiText) {
				if(guiText.material.color.a > 0.9f) {
					if(strongerSound) {
						AudioClip audioClip = (AudioClip) Resources.Load("Sound/Sfx/selection2", typeof(AudioClip));
						iTween.Stab(this.gameObject, audioClip, 0f);
					}
					else {
						AudioClip audioClip = (AudioClip) Resources.Load("Sound/Sfx/selection", typeof(AudioClip));
						iTween.Stab(this.gameObject, audioClip, 0f);		
					}
				}
			}
			else if(guiTexture) {
				if(guiTexture.color.a > 0.9f) {
					if(strongerSound) {
						AudioClip audioClip = (AudioClip) Resources.Load("Sound/Sfx/selection2", typeof(AudioClip));
						iTween.Stab(this.gameObject, audioClip, 0f);
					}
					else {
				
						AudioClip audioClip = (AudioClip) Resources.Load("Sound/Sfx/selection", typeof(AudioClip));
						iTween.Stab(this.gameObject, audioClip, 0f);		
					}
					
				}
			}
		}
	}
	
	void OnMouseEnter() {
		if(renderer) {
			
			// Full red and green with zero blue gives yellow, and the alpha is carried over.
			renderer.material.color = new Color(1f, 1f, 0f, renderer.material.color.a);
		}
		else if(guiText) {
			guiText.material.color = new Color(1f, 1f, 0f, guiText.material.color.a);
		}
		else if(guiTexture) {
			guiTexture.color = new Color(1f, 1f, 0f, guiTexture.color.a);
		}
	}
	
	void OnMouseExit() {
		if(renderer) {
			
			renderer.material.color = new Color(1f, 1f, 1f, renderer.material.color.a);
		}
		else if(guiText) {
			guiText.material.color = new Color(1f, 1f, 1f, guiText.material.color.a);
		}
		else if(guiTexture) {
			guiTexture.color = new Color(1f, 1f, 1f, guiTexture.color.a);
		}
		
	}
}
