/*
 * Runs a scripted cutscene when a collider with the configured tag enters this trigger box.
 * OnTriggerEnter is a coroutine that optionally takes player control away from the entering
 * object, then awaits each CutsceneAction in array order, handing off to helper coroutines for
 * fades, custom messages, camera target changes and typed messages. A message is shared by three
 * parts: GenerateMessage appends one character per tick, HandleMessageGUI in Update handles clicks
 * and the hold timer, and DrawMessages in OnGUI draws the box. They communicate through the
 * message fields, and clearing messageGUIEnabled is what ends the typing loop and lets the
 * sequence move on.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// /Quavifen/Cutscene.png only work on prefabs!
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("Quavifen/Cine/Cutscene/Cutscene Trigger")]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(BoxCollider))]
public class CutsceneTrigger : MonoBehaviour 
{
	/// <summary>
	/// Executed front to back; currentTriggeringAction is the index of the action now running.
	/// </summary>
	[SerializeField] [HideInInspector] CutsceneAction[] custsceneActions = new CutsceneAction[0];
	[SerializeField] [HideInInspector] int custsceneActionsSize;
	
	#region Properities
	public CutsceneAction[] CustsceneActions {
		get { return this.custsceneActions; }
		set { this.custsceneActions = value; }
	}
	
	public int CustsceneActionsSize {
		get { return this.custsceneActionsSize; }
		set { this.custsceneActionsSize = value; }
	}
	
	#endregion
	
	#region Default variables
	[SerializeField] [HideInInspector] string triggerTag = string.Empty;
	/// <summary>
	/// With this set, the first entry sets triggered, which nothing here clears, so the cutscene
	/// runs once per object lifetime.
	/// </summary>
	[SerializeField] [HideInInspector] bool triggerOnce = true;
	[SerializeField] [HideInInspector] bool removePlayerControl = true;
	/// <summary>
	/// The object that started the sequence; custom messages pass it as their argument.
	/// </summary>
	GameObject triggerTarget;
	bool triggered;
	/// <summary>
	/// Blocks a second start while a sequence is running, even when TriggerOnce is off.
	/// </summary>
	bool isExecuting;

	#region Properities
	public string TriggerTag {
		get { return this.triggerTag; }
		set { this.triggerTag = value; }
	}

	public GameObject TriggerTarget {
		get { return triggerTarget; }
	}
	
	public bool PauseTriggerTarget {
		get { return this.removePlayerControl; }
		set { this.removePlayerControl = value; }
	}
	
	public bool TriggerOnce {
		get { return this.triggerOnce; }
		set { this.triggerOnce = value; }
	}

	public bool IsExecuting {
		get {
			return isExecuting;
		}
	}
	#endregion
	#endregion
	
	#region Events
	public void Start()
	{
		// Forces the collider into trigger mode so entering objects raise OnTriggerEnter instead
		// of colliding.
		GetComponent<BoxCollider>().isTrigger = true;
		audio.playOnAwake = false;
	}
	
	public void Update()
	{
		HandleMessageGUI();
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position,"/Quavifen/Cutscene.png");
	}
	
	/// <summary>
	/// Shared between GenerateMessage, HandleMessageGUI and DrawMessages for the message being
	/// shown.
	/// </summary>
	bool messageGUIEnabled = false;
	string currentMessage = string.Empty;
	int currentMessageIndex = 0;
	int currentTriggeringAction = 0;
	float currentMessageWaitTime = 0;
	
	public void OnGUI()
	{
		if(messageGUIEnabled)
		{
			DrawMessages();
		}
	}
	
	[SerializeField] GUISkin messagesSkin;
	#endregion

	#region Action code

	/// <summary>
	/// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so the whole sequence spans many
	/// frames.
	/// </summary>
	public IEnumerator OnTriggerEnter(Collider other)
	{
		// Equivalent to not TriggerOnce, or not yet triggered.
		if((triggerOnce && !triggered) || (!triggerOnce))
		{
			if(other.CompareTag(triggerTag) && !isExecuting)
			{
				triggered = true;
				isExecuting = true;
				currentTriggeringAction = 0;
				triggerTarget = other.gameObject;
				
				if(this.removePlayerControl)
				{
					triggerTarget.SendMessage("OnSetPlayerControl", false, SendMessageOptions.DontRequireReceiver);
				}
				
				foreach(CutsceneAction cutAction in this.CustsceneActions)
				{
					switch(cutAction.Type)
					{
						case CutsceneActionType.WaitForSeconds:
							yield return new WaitForSeconds(cutAction.SecondsToWaitFor);
							break;
						case CutsceneActionType.Message:
							// Toggle message GUI and get the message timer
							messageGUIEnabled = true;
							
							// Returns only when messageGUIEnabled goes false, which
							// HandleMessageGUI does on a click or when the hold time runs out.
							yield return StartCoroutine(GenerateMessage(cutAction.Message));
							break;
						case CutsceneActionType.Change2DCameraTarget:
							yield return StartCoroutine(Change2DCameraTarget(cutAction.Camera2DNewTarget)); 
							yield return new WaitForSeconds(cutAction.SecondsToWaitFor);
							break;
						case CutsceneActionType.SendCustomMessage:
							yield return StartCoroutine(SendCustomMessage(cutAction));
							yield return new WaitForSeconds(cutAction.SecondsToWaitFor);
							break;
						case CutsceneActionType.CameraFade:
							yield return StartCoroutine(FadeCamera(cutAction));
							break;
					}
					// Advanced after each action so the message handlers index the action that is
					// currently running.
					currentTriggeringAction++;
				}
				
				if(this.removePlayerControl)
				{
					triggerTarget.SendMessage("OnSetPlayerControl", true, SendMessageOptions.DontRequireReceiver);
				}
				
				isExecuting = false;
			}
		}
	
		// If we're unable to execute don't start timer
		yield return 0;
	}
	
	private IEnumerator FadeCamera(CutsceneAction cutAction)
	{
		// Looks for a child named CameraFade under the main camera; without it nothing fades, but
		// the wait still happens.
		Transform fadeChild = Camera.mainCamera.transform.FindChild("CameraFade");
		GameObject fade = fadeChild != null ? fadeChild.gameObject : null;
		
		if(fade!= null)
		{
			switch(cutAction.FadeType)
			{
				case CameraFadeType.FadeIn:
					// The tween lasts twice SecondsToWaitFor while the wait at the end lasts once:
					// with 1 s the fade takes 2 s and the next action starts after 1 s.
					iTween.ColorTo(fade, cutAction.FadeColor, cutAction.SecondsToWaitFor * 2);
					break;
				case CameraFadeType.FadeOut:
					iTween.ColorTo(fade, new Color(0,0,0,0), cutAction.SecondsToWaitFor);
					break;
				case CameraFadeType.Instant:
					iTween.ColorTo(fade, cutAction.FadeColor, 0.0f);
					break;
			}
		}
		yield return new WaitForSeconds(cutAction.SecondsToWaitFor);
	}

	private IEnumerator SendCustomMessage(CutsceneAction cutAction)
	{
		// Skipped when there is no target or no method name, yet it still yields for one frame.
		if(cutAction.SendCustomMessageTarget != null && cutAction.SendCustomMessageName != string.Empty)
		{
			SendMessageOptions ops;		
			
			if(cutAction.RequireReciever)
			{
				ops = SendMessageOptions.RequireReceiver;
			}
			else
			{
				ops = SendMessageOptions.DontRequireReceiver;
			}
			
			if(cutAction.BroadCastMessageToChildren)
			{
				cutAction.SendCustomMessageTarget.BroadcastMessage(cutAction.SendCustomMessageName, triggerTarget, ops);
			}
			else
			{
				cutAction.SendCustomMessageTarget.SendMessage(cutAction.SendCustomMessageName, triggerTarget, ops);
			}
		}
		
		yield return null;
	}
	
	private void HandleMessageGUI()
	{
		if(messageGUIEnabled)
		{
			// Untimed message: only a click ends it. A click before typing is done completes the
			// text if skipping is allowed; after that, a click closes it.
			if(!CustsceneActions[currentTriggeringAction].MessageLimitedTime)
			{
				// Poll for mouse click to skip message GUI
				if(Input.GetMouseButtonDown(0))
				{
					// Compared with the text with the '|' characters stripped, because
					// currentMessage never contains them.
					if(currentMessage.Length != CustsceneActions[currentTriggeringAction].Message.Replace("|",string.Empty).Length)
					{
						if(CustsceneActions[currentTriggeringAction].CanSkipMessage)
						{
							currentMessage = CustsceneActions[currentTriggeringAction].Message.Replace("|",string.Empty);
							// Set to the raw length including '|' so GenerateMessage stops
							// appending: for "Hi|!", currentMessage becomes "Hi!" and the index
							// becomes 4.
							currentMessageIndex = CustsceneActions[currentTriggeringAction].Message.Length;
						}
					}
					else
					{
						messageGUIEnabled = false;
					}
				}
			}
			else
			{
				// Poll for mouse click to skip message GUI
				if(Input.GetMouseButtonDown(0))
				{
					// Timed message: a click completes unfinished text, or closes finished text,
					// but only if skipping is allowed.
					if(currentMessageIndex != CustsceneActions[currentTriggeringAction].Message.Length && CustsceneActions[currentTriggeringAction].CanSkipMessage)
					{
						if(CustsceneActions[currentTriggeringAction].CanSkipMessage)
						{
							currentMessage = CustsceneActions[currentTriggeringAction].Message.Replace("|",string.Empty);
							currentMessageIndex = CustsceneActions[currentTriggeringAction].Message.Length;
						}
					}
					else if(CustsceneActions[currentTriggeringAction].CanSkipMessage)
					{
						messageGUIEnabled = false;
					}
				}
				
				// The hold only counts while the whole stripped text is visible.
				if(currentMessage.Length == CustsceneActions[currentTriggeringAction].Message.Replace("|",string.Empty).Length)
				{
					// The hold starts once the full text is shown; the timer is reset when it
					// expires and when a message begins.
					currentMessageWaitTime += Time.deltaTime;
					if(currentMessageWaitTime >= CustsceneActions[currentTriggeringAction].SecondsToWaitFor)
					{
						messageGUIEnabled = false;
						currentMessageWaitTime = 0;
					}
				}
			}
		}
	}
	

	private IEnumerator GenerateMessage(string message)
	{
		// Reset at the start of every message so nothing is left over from the previous one.
		currentMessageIndex = 0;
		currentMessage = string.Empty;
		currentMessageWaitTime = 0;
		
		// Keeps ticking after the text is complete, doing nothing, until HandleMessageGUI clears
		// the flag; that is what holds the action open.
		while(messageGUIEnabled)
		{
			if(currentMessageIndex < message.Length)
			{
				// Check if it's a wait character
				if(message.ToCharArray()[currentMessageIndex].ToString() == "|")
				{
					currentMessageIndex++;
				}
				else
				{
					char currentChar = message.ToCharArray()[currentMessageIndex];
					currentMessage += (currentChar.ToString());
					currentMessageIndex++;
					// Keeps the index from passing the message length.
					currentMessageIndex = Mathf.Min(message.Length, currentMessageIndex);

					// Play type sound
					if(CustsceneActions[currentTriggeringAction].TypingSound)
					{
						// Skips spaces, newlines, and ticks while a clip is still playing, so fast
						// typing does not pile up sounds.
						if(!audio.isPlaying && currentChar.ToString() != " " && currentChar.ToString() != "\n")
						{
							audio.PlayOneShot(CustsceneActions[currentTriggeringAction].TypingSound);
						}
					}
				}
			}
		
			// render message one character at a time
			yield return new WaitForSeconds(CustsceneActions[currentTriggeringAction].MessageSpeed);
		}
		yield return null;
	}
	
	IEnumerator Change2DCameraTarget(GameObject newTarget)
	{
		// Finds the camera by the MainCamera tag and needs a Camera2D on it; without one, the
		// target is left unchanged.
		Camera2D cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera2D>();
	
		if(cam != null)
		{
			// Update the  target of the camera.
			cam.ChangeTarget(newTarget.transform);
		}

		yield return null;
	}
	#endregion
	
	#region GUI
	void DrawMessages()
	{
		// The layout is drawn in a virtual 600x450 space, then scaled to the real screen by
		// GUI.matrix.
		float guiHeight = 450;
		float guiWidth = 600;
		float guiCenterOffset = 0;
		
		float size = 96;
		float aspectRatio = 1.3333334f; //screen aspect ratio
		float mobile = aspectRatio * .1f; 	//mobile screens have slightly larger screen percentage (from hitting physical button)
		
		//check aspect ratio
		if (!(Mathf.Abs (aspectRatio - Camera.mainCamera.aspect) <= mobile))//check if device is not basic aspect ratio +  0.1;
		{ 
			guiHeight = 480;
			guiWidth = 848;
			guiCenterOffset = 186;
			size = 102;
		}
		
		float vertical = Screen.height;
		float horizontal = Screen.width;
		// Virtual units are mapped to pixels per axis: 1280x720 on the wide layout gives h =
		// 1280/848 ≈ 1.509 and v = 720/480 = 1.5.
		float v = vertical/guiHeight;
		float h = horizontal/guiWidth;
		
		// I've tweaked the matrix so that the screen will shrink and stretch 
		// to smootly fit witte the gui width of 600*450 and keep the center position always to some point
		// just change their value accordingly 
		// your message GUI seems be designed to fit 450*600 , that's why we keep the aspect ratio and just only
		// need 50 more pixels to extra cover the wider screen
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(h,v,1));
		GUIStyle style;
		GUIStyle textareaStyle;
		GUIStyle boxStyle;
			
		if(this.messagesSkin)
		{
		    style = new GUIStyle(this.messagesSkin.label);
		    textareaStyle = new GUIStyle(this.messagesSkin.textArea);
		    boxStyle = new GUIStyle(this.messagesSkin.box);
		}
		else
		{
			style = new GUIStyle(GUI.skin.label);
		    textareaStyle = new GUIStyle(GUI.skin.label);
		    boxStyle = new GUIStyle(GUI.skin.box);
		}
		
	    // The portrait is the label background, so it fills the square box drawn for it.
	    style.normal.background = CustsceneActions[currentTriggeringAction].MessagePortrait;
		textareaStyle.wordWrap = true;
		textareaStyle.alignment = TextAnchor.UpperLeft;
	
		// The box is anchored to the bottom. In 4:3 this is x 10, y 450-96-10 = 344, width 580; in
		// the wide layout x = 10+93 = 103, y = 368, width 642.
		GUILayout.BeginArea(new Rect(10 + guiCenterOffset/2, guiHeight - size - 10, guiWidth - 20 - guiCenterOffset, size));
		GUILayout.BeginHorizontal();
		if(CustsceneActions[currentTriggeringAction].MessagePortrait != null)
		{
		    GUILayout.BeginVertical(boxStyle, GUILayout.Width(size), GUILayout.Height(size));
		    GUILayout.Label(string.Empty, style, GUILayout.ExpandHeight(true));
		    GUILayout.EndVertical();
		}
		if(CustsceneActions[currentTriggeringAction].MessagePortrait != null)
		{
		    // Leaves room for the portrait: in 4:3, 600-96-25 = 479 units wide.
		    GUILayout.BeginVertical(boxStyle, GUILayout.Width(guiWidth - size - 25 - guiCenterOffset), GUILayout.Height(size));
		    GUILayout.Label(currentMessage, textareaStyle, GUILayout.ExpandHeight(true));
		    GUILayout.EndVertical();
		}
		else
		{
			GUILayout.BeginVertical(boxStyle, GUILayout.Width(guiWidth - 20 - guiCenterOffset), GUILayout.Height(size));
		    GUILayout.Label(currentMessage, textareaStyle, GUILayout.ExpandHeight(true));
		    GUILayout.EndVertical();
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
#endregion
}
