/*
 * Drives a cutscene cube character. Public methods start animations on the attached
 * AnimaMultiSprite and start horizontal motion on the attached Character2DMovement, and Update
 * keeps a walk going each frame. During "Walk" and "WalkMad" the cube moves only while the
 * animation is on frames 3 to 7, and is halted on the other frames. Stop only raises a flag, and
 * the walk really ends when the sprite reports a finished loop in OnAnimationLoopCycleEnded. When
 * AffectTheRest is set, walking right also pushes "WantedObject" left and scrolls "BGKIntro".
 */
using UnityEngine;
using System.Collections;

public class CharacterCube : MonoBehaviour {
	
	// Variables
		private bool walking = false;
		/// <summary>
		/// True from any Walk* call until OnAnimationLoopCycleEnded acts on a pending stop.
		/// </summary>
		public bool Walking {
			get { return walking; }
		}
		
		/// <summary>
		/// Set by Stop and cleared in OnAnimationLoopCycleEnded, so a walk always ends on a cycle
		/// boundary rather than mid-step.
		/// </summary>
		private bool stopping = false;
		/// <summary>
		/// +1 means right and -1 means left; the starting 0 falls into Update's left branch.
		/// </summary>
		private int walkingSide = 0;
		
		/// <summary>
		/// Assigned in Start before its first yield, and Unity runs Start before the first Update,
		/// so Update can dereference it.
		/// </summary>
		private AnimaMultiSprite sprite;
		
		/// <summary>
		/// When true, Update also moves the object named "WantedObject" and drives the scroll speed
		/// of "BGKIntro".
		/// </summary>
		private bool affectTheRest = false;
		public bool AffectTheRest {
			get { return affectTheRest; }
			set { affectTheRest = value; }
		}



	// Use this for initialization
	public IEnumerator Start () {
		sprite = GetComponent<AnimaMultiSprite>();
		yield return new WaitForSeconds(1.0f);
		
	}
	
	// Update is called once per frame
	public void Update () {
		
		if( walking ) {
			// Halts on frames outside 3 to 7 of a walk animation. For example, frame 2 halts and
			// frame 5 moves, so the cube advances in hops. Other animations played while walking
			// keep it moving every frame.
			if( (sprite.CurrentAnimationFrame > 7 || sprite.CurrentAnimationFrame < 3 ) && ( sprite.CurrentAnimationName == "Walk" || sprite.CurrentAnimationName == "WalkMad") ) {
				GetComponent<Character2DMovement>().StopHorizontalMovement();
					if(affectTheRest) {
						GameObject.Find("WantedObject").GetComponent<Character2DMovement>().StopHorizontalMovement();
						// A scroll speed of 0 freezes the background so it stays in step with the
						// halted cube.
						GameObject.Find("BGKIntro").GetComponent<CineBackground>().AutoSpeedX = 0.0f;
					}
			} else {
				
				// The cube named "PinkCube" grows each axis by 0.25 per second, clamped at 1, and
				// only on moving frames. For example, growing from 0.5 to 1 takes 2 seconds of
				// moving frames.
				if( name == "PinkCube" )
					transform.localScale = new Vector3(Mathf.Min( 1.0f, transform.localScale.x + 0.25f*Time.deltaTime ), Mathf.Min( 1.0f, transform.localScale.y + 0.25f*Time.deltaTime ), Mathf.Min( 1.0f, transform.localScale.z + 0.25f*Time.deltaTime ));
				
				if( walkingSide > 0 ) {
					GetComponent<Character2DMovement>().MoveRight();
					if(affectTheRest) {
						GameObject.Find("WantedObject").GetComponent<Character2DMovement>().MoveLeft();
						// The background scrolls at -65 while the cube hops right, which makes the
						// scene appear to pass by.
						GameObject.Find("BGKIntro").GetComponent<CineBackground>().AutoSpeedX = (-65.0f);
					}
				} else {
					GetComponent<Character2DMovement>().MoveLeft();
				}
			}
		}
	}
	
	
	/// <summary>
	/// MoveLeft is called at once so motion starts before Update begins gating it by frame.
	/// </summary>
	public void WalkLeft() {
		walking = true;
		walkingSide = -1;
		
		GetComponent<AnimaMultiSprite>().PlayAnimation("Walk");
		
		GetComponent<Character2DMovement>().MoveLeft();
		
	}
	
	public void WalkMadLeft() {
		walking = true;
		walkingSide = -1;
		
		GetComponent<AnimaMultiSprite>().PlayAnimation("WalkMad");
		
		GetComponent<Character2DMovement>().MoveLeft();
		
	}
	
	public void WalkMadRight() {
		walking = true;
		walkingSide = 1;
		
		GetComponent<AnimaMultiSprite>().PlayAnimation("WalkMad");
		
		GetComponent<Character2DMovement>().MoveRight();
		
	}
	
	
	public void WalkRight() {
		walking = true;
		walkingSide = 1;
		
		GetComponent<AnimaMultiSprite>().PlayAnimation("Walk");
		
		GetComponent<Character2DMovement>().MoveRight();
		
	}
	
	
	public void TalkHappy() {
		GetComponent<AnimaMultiSprite>().PlayAnimation("TalkHappy");
	}
	
	public void TalkMad() {
		GetComponent<AnimaMultiSprite>().PlayAnimation("TalkMad");
	}
	
	
	public void Idle() {
		GetComponent<AnimaMultiSprite>().PlayAnimation("Idle");
	}
	
	/// <summary>
	/// Deferred: the walk finishes its current animation loop before OnAnimationLoopCycleEnded
	/// stops it.
	/// </summary>
	public void Stop() {
		
		stopping = true;
		
	}
	
	/// <summary>
	/// Must be run with StartCoroutine. It plays "TurnAround", waits 0.25 s, then tweens linearly
	/// to whereTo over 0.75 s, so the move ends about 1 s after the call. The scale reset and
	/// switch to Idle happen later, when the animation loop ends.
	/// </summary>
	public IEnumerator TurnAround( Vector3 whereTo ) {
		GetComponent<AnimaMultiSprite>().PlayAnimation("TurnAround");
		yield return new WaitForSeconds(0.25f);
		iTween.MoveTo( gameObject, iTween.Hash("position", whereTo, "time", 0.75f, "easetype", iTween.EaseType.linear) );
		
	}
	
	/// <summary>
	/// Plays the jump sound on frame 1 and the stomp sound on frame 8 of the walk and turn
	/// animations, only when the saved "SoundOn" flag is set. The clip is loaded from Resources on
	/// each call.
	/// </summary>
	public void OnAnimationFrameChanged( AnimaMultiSprite animation ) {
		if( animation.CurrentAnimationFrame == 1) {
			if( animation.CurrentAnimationName == "Walk" || animation.CurrentAnimationName == "WalkMad" || animation.CurrentAnimationName == "TurnAround" || animation.CurrentAnimationName == "TurnBackAround") {
				if( PlayerPrefsX.GetBool("SoundOn") ) {
					AudioClip sound = (AudioClip) Resources.Load("Sound/Sfx/cubeJump", typeof(AudioClip));
					
					iTween.Stab( gameObject, sound, 0.0f);
				}
			}
		}
		if( animation.CurrentAnimationFrame == 8) {
			if( animation.CurrentAnimationName == "Walk" || animation.CurrentAnimationName == "WalkMad" || animation.CurrentAnimationName == "TurnAround" || animation.CurrentAnimationName == "TurnBackAround") {
				if( PlayerPrefsX.GetBool("SoundOn") ) {
					AudioClip sound = (AudioClip) Resources.Load("Sound/Sfx/cubeStomp", typeof(AudioClip));
					
					iTween.Stab( gameObject, sound, 0.0f);
				}
			}
		}
	}
	
	/// <summary>
	/// A pending stop ends the walk on a completed cycle. "Walk" falls back to "Idle" and "WalkMad"
	/// to "GetMad", and horizontal movement is halted. A finished "TurnAround" resets scale to
	/// (1,1,1), and a finished "TurnBackAround" mirrors X to -1. "GetHappy" then chains into
	/// "HappyIdle".
	/// </summary>
	public void OnAnimationLoopCycleEnded( AnimaMultiSprite animation ) {
		if( animation.CurrentAnimationName == "Walk" || animation.CurrentAnimationName == "WalkMad" ) {
			if(stopping)
			{
			 	stopping = false;
			
				walking = false;
				// Stop the cube
				if( animation.CurrentAnimationName == "Walk" )
					animation.PlayAnimation("Idle");
				else
					animation.PlayAnimation("GetMad");
					
				GetComponent<Character2DMovement>().StopHorizontalMovement();
			}
		}
		
		// Can be combined into a more generic animation "Turn"
		if( animation.CurrentAnimationName == "TurnAround" ) {
			transform.localScale = Vector3.one;
			animation.PlayAnimation("Idle");
		}
		if( animation.CurrentAnimationName == "TurnBackAround" ) {
			transform.localScale = new Vector3(-1, 1, 1);
			animation.PlayAnimation("GetMad");
		}
		
		if( animation.CurrentAnimationName == "GetHappy" ) {
			
			animation.PlayAnimation("HappyIdle");
		}
		
	}
	
	public void GetMad() {
		GetComponent<AnimaMultiSprite>().PlayAnimation("GetMad");
	}
	/// <summary>
	/// Mirror of TurnAround: same 0.25 s delay and 0.75 s linear move, but it ends mirrored in
	/// "GetMad".
	/// </summary>
	public IEnumerator TurnBackAround( Vector3 whereTo ) {
		GetComponent<AnimaMultiSprite>().PlayAnimation("TurnBackAround");
		yield return new WaitForSeconds(0.25f);
		iTween.MoveTo( gameObject, iTween.Hash("position", whereTo, "time", 0.75f, "easetype", iTween.EaseType.linear) );
		
	}
}
