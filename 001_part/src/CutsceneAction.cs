/*
 * Holds one serializable step of a cutscene, which CutsceneTrigger runs in array order. Type picks
 * which group of fields the trigger reads: the message fields, the new camera target, the custom
 * SendMessage settings or the fade settings. Fields of other groups keep their values but are
 * ignored for that step. SecondsToWaitFor is shared: it is the length of a plain wait, the hold
 * after a timed message is fully typed, the pause after a camera change or custom message, and the
 * fade timing.
 */
using UnityEngine;
using System;

[Serializable]
public class CutsceneAction 
{
	/// <summary>
	/// Read by the switch in CutsceneTrigger.OnTriggerEnter; any field group that does not match
	/// this type is ignored for the step.
	/// </summary>
	[SerializeField]CutsceneActionType type;
	
	#region Properities
	public CutsceneActionType Type {
		get { return this.type; }
		set { this.type = value; }
	}
	#endregion

	#region 'Show Message' action variables (Setable in editor)
	/// <summary>
	/// Any '|' in the text is never printed; the typewriter still spends one MessageSpeed delay on
	/// it, so it acts as a pause.
	/// </summary>
	[SerializeField] string message = string.Empty;
	[SerializeField] string name = string.Empty;
	[SerializeField] Texture2D messagePortrait;
	[SerializeField] FilterMode messagePortraitFilter;
	[SerializeField] bool isEditorExpanded;
	[SerializeField] AudioClip typingSound;
	/// <summary>
	/// When true, the message closes itself SecondsToWaitFor seconds after the full text is shown;
	/// when false, it stays until a click.
	/// </summary>
	[SerializeField] bool messageLimitedTime;
	/// <summary>
	/// Lets a click finish the typing at once; for a timed message it also gates closing by click.
	/// </summary>
	[SerializeField]bool canSkipMessage = true;
	/// <summary>
	/// Seconds between typed characters: 0.05 gives 20 characters per second.
	/// </summary>
	[SerializeField]float messageSpeed = 0.05f;
	[SerializeField]float secondsToWaitFor;
	
	#region Properities
	public string Message {
		get { return this.message; }
		set { this.message = value; }
	}
	
	public string Name {
		get { return this.name; }
		set { this.name = value; }
	}
	
	public bool IsEditorExpanded {
		get { return this.isEditorExpanded; }
		set { this.isEditorExpanded = value; }
	}
	
	public Texture2D MessagePortrait {
		get { return this.messagePortrait; }
		set { this.messagePortrait = value; }
	}
	
	public FilterMode MessagePortraitFilter {
		get { return this.messagePortraitFilter; }
		// Also writes the mode onto the portrait texture itself, so every user of that texture
		// sees the change; with no portrait, only the field is stored.
		set {
			this.messagePortraitFilter = value;
			if(this.messagePortrait)
			{
				this.messagePortrait.filterMode = this.messagePortraitFilter;
			}
		}
	}
	
	
	public AudioClip TypingSound {
		get { return this.typingSound; }
		set { this.typingSound = value; }
	}
	
	public float MessageSpeed {
		get { return this.messageSpeed; }
		set { this.messageSpeed = value; }
	}
	
	public bool MessageLimitedTime {
		get { return this.messageLimitedTime; }
		set { this.messageLimitedTime = value; }
	}
	
	public bool CanSkipMessage {
		get { return this.canSkipMessage; }
		set { this.canSkipMessage = value; }
	}
	
	public float SecondsToWaitFor {
		get { return this.secondsToWaitFor; }
		set { this.secondsToWaitFor = value; }
	}
	#endregion
	#endregion
	#region 'Change 2D Camera Target' action variables
	[SerializeField] GameObject camera2DNewTarget;
	#region Properities
	public GameObject Camera2DNewTarget {
		get { return this.camera2DNewTarget; }
		set { this.camera2DNewTarget = value; }
	}
	#endregion
	
	#endregion
	#region 'Send Custom Message' action variables
	/// <summary>
	/// The custom message is skipped when this is empty or no target GameObject is set.
	/// </summary>
	[SerializeField] string sendMessageName = string.Empty;
	[SerializeField] GameObject gameObjectSendMessageTarget;
	/// <summary>
	/// Chooses SendMessageOptions.RequireReceiver instead of DontRequireReceiver, so Unity reports
	/// an error when no component handles the method.
	/// </summary>
	[SerializeField] bool requireReciever;
	/// <summary>
	/// Uses BroadcastMessage, which also reaches every child of the target, instead of SendMessage.
	/// </summary>
	[SerializeField] bool broadCastMessageToChildren;
	
	#region Properities
	public string SendCustomMessageName{
		get { return this.sendMessageName; }
		set { this.sendMessageName = value; }
	}
	
	public GameObject SendCustomMessageTarget{
		get { return this.gameObjectSendMessageTarget; }
		set { this.gameObjectSendMessageTarget = value; }
	}
	
	public bool RequireReciever{
		get { return this.requireReciever; }
		set { this.requireReciever = value; }
	}
	
	public bool BroadCastMessageToChildren{
		get { return this.broadCastMessageToChildren; }
		set { this.broadCastMessageToChildren = value; }
	}
	#endregion
	#endregion
	#region 'Camera Fade' action variables
	[SerializeField] CameraFadeType fadeType;
	/// <summary>
	/// Only FadeIn and Instant use this color; FadeOut always tweens to transparent black.
	/// </summary>
	[SerializeField] Color fadeColor = Color.black;
	
	#region Properities
	public CameraFadeType FadeType {
		get { return this.fadeType; }
		set { this.fadeType = value; }
	}
	
	public Color FadeColor {
		get { return this.fadeColor; }
		set { this.fadeColor = value; }
	}
	#endregion
#endregion
	public void StartAction()
	{
	
	}
	
	public void OnActionEnded()
	{
	
	}
}

public enum CutsceneActionType { WaitForSeconds, Message, Change2DCameraTarget, SendCustomMessage, CameraFade }
public enum CameraFadeType { FadeIn, FadeOut, Instant }
