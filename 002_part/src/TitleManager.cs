/*
 * Runs the animated title screen and moves between its menu sections. Start plays an intro of
 * fades and moves, then slides in the section named by the current enum value. Each section is a
 * scene object whose name matches a TitleSection member and is found with GameObject.Find, so a
 * scene object and its enum member must be renamed together. GoToSection and
 * GoToInstructionSection start coroutines that slide the old panel out and the new one in. They
 * update currentSection or currentInstruction, which the next transition reads.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : MonoBehaviour {

	public enum TitleSection {
		Main,
		Options,
		VS,
		Arcade,
		Difficulty,
		ArcadeOptions,
		Instructions,
		Credits
	}
	
	/// <summary>
	/// Defaults to Main, the first enum member, so the intro reveals the Main object.
	/// </summary>
	private TitleSection currentSection;
	private float timeToMove = 1.5f;
	
	/// <summary>
	/// Instruction pages are numbered from 1 and found by the name Instructions/InstructionN.
	/// </summary>
	private int currentInstruction = 1;
	
	public int CurrentInstruction {
		get {
			return currentInstruction;
		}
		set {
			currentInstruction = value;
		}
	}
	
	// Use this for initialization
	IEnumerator Start () {
		// The WaitForSeconds steps below use scaled time, so they would never finish if the time
		// scale had been left at zero.
		Time.timeScale = 1;
		
		iTween.CameraFadeAdd();
		
		iTween.CameraFadeDepth(0);
		
		iTween.FadeTo(GameObject.Find("Link"), 0f, 0.01f);
        iTween.FadeTo(GameObject.Find("Intro"), 0f, 0.01f);
        iTween.FadeTo(GameObject.Find("Outro"), 0f, 0.01f);
		
		// Snaps the camera fade to fully covered, then reveals the scene over half a second while
		// the three labels stay transparent.
		iTween.CameraFadeTo(1f, 0.01f);
		yield return new WaitForSeconds(0.01f);
		iTween.CameraFadeTo(0f, 0.5f);
		
		
		yield return new WaitForSeconds(0.5f);
		
		iTween.MoveTo(GameObject.Find("Robot"), new Vector3(0f, 0f, 1f), 1f);
		yield return new WaitForSeconds(1f);
	
		iTween.MoveTo(GameObject.Find("Cube1"), new Vector3(-6.125f, -4.1f, 0f), 0.5f);
		iTween.MoveTo(GameObject.Find("Cube2"), new Vector3(6.1f, -4.1f, 0f), 0.5f);	
		yield return new WaitForSeconds(0.5f);	
		
		// Puts the current section below the view at y -10 before it slides up to -0.35.
		GameObject.Find(currentSection.ToString()).transform.position = new Vector3(0f, -10f, 0f);
		
		iTween.MoveTo(GameObject.Find("Title"), new Vector3(0f, 4.45f, -0.6f), timeToMove);
		// Waits 0.75 s, half of the 1.5 s title move, before fading the labels in. The section
		// move then adds its own 0.25 s delay.
		yield return new WaitForSeconds(0.75f);	
		iTween.FadeTo(GameObject.Find("Link"), 1f, 0.5f);
        iTween.FadeTo(GameObject.Find("Intro"), 1f, 0.5f);
        iTween.FadeTo(GameObject.Find("Outro"), 1f, 0.5f);
		iTween.MoveTo(GameObject.Find(currentSection.ToString()), iTween.Hash("position", new Vector3(0f, -0.35f, 0f), "time", timeToMove, "delay", 0.25f));
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	/// <summary>
	/// Entering Instructions always resets to page 1, places pages 2, 3 and 4 off to the right and
	/// points the arrows at 4 and 2.
	/// </summary>
	public void GoToSection(TitleSection section) {
		if(section == TitleSection.Instructions) {
			currentInstruction = 1;
			
			GameObject.Find("Instructions/Instruction1").transform.localPosition = new Vector3(0f, -0.1f, -0.5f);
			GameObject.Find("Instructions/Instruction2").transform.localPosition = new Vector3(20f, -0.45f, -0.5f);
			GameObject.Find("Instructions/Instruction3").transform.localPosition = new Vector3(40f, -0.45f, -0.5f);
			GameObject.Find("Instructions/Instruction4").transform.localPosition = new Vector3(60f, -0.45f, -0.5f);
			
			GameObject.Find("Instructions/BackArrow").GetComponent<ArrowButton>().SectionTo = 4;
			GameObject.Find("Instructions/ForwardArrow").GetComponent<ArrowButton>().SectionTo = 2;
		}
		StartCoroutine(Goto(section));
	}
	
	public void GoToInstructionSection(int section, bool forward) {
		StartCoroutine(GotoInstruction(section, forward));
	}
	
	/// <summary>
	/// Reads currentInstruction before changing it, so curr is the page on screen. Going forward,
	/// the new page is placed at world x 20 and both pages slide left by 20. Going back, it starts
	/// at -20 and both slide right. Each move takes 1.5 - 0.5 = 1 s.
	/// </summary>
	IEnumerator GotoInstruction(int section, bool forward) {
		GameObject curr = GameObject.Find("Instructions/Instruction" + currentInstruction);
		GameObject next = GameObject.Find("Instructions/Instruction" + section);
		
		if(forward) {	
			next.transform.position = new Vector3(20f, -0.45f, -0.5f);
			curr.transform.position = new Vector3(0f, -0.45f, -0.5f);
			// The tweens start one frame after the positions are snapped.
			yield return new WaitForEndOfFrame();
			iTween.MoveTo(curr, new Vector3(-20f, -0.45f, -0.5f), timeToMove - 0.5f);
			iTween.MoveTo(next, new Vector3(0f, -0.45f, -0.5f), timeToMove - 0.5f);
		}
		else {
			next.transform.position = new Vector3(-20f, -0.45f, -0.5f);
			curr.transform.position = new Vector3(0f, -0.45f, -0.5f);
			yield return new WaitForEndOfFrame();
			iTween.MoveTo(curr, new Vector3(20f, -0.45f, -0.5f), timeToMove - 0.5f);
			iTween.MoveTo(next, new Vector3(0f, -0.45f, -0.5f), timeToMove - 0.5f);
		}
			
		
		
		// currentInstruction changes as soon as the tweens start, not when they finish.
		currentInstruction = section;
		yield return 0;
	}
	
	IEnumerator Goto(TitleSection section) {
		// Stops any tween still running on the outgoing panel, such as the intro slide, before
		// sending the panel down to y -15.
		iTween.Stop(GameObject.Find(currentSection.ToString()));
		yield return new WaitForEndOfFrame();
		iTween.MoveTo(GameObject.Find(currentSection.ToString()), new Vector3(0f, -15f, 0f), timeToMove);
		yield return new WaitForSeconds(0.25f);
		// After 0.25 s the incoming panel is placed at y -15 and slides up to -0.35 over 1.5 s,
		// overlapping the outgoing move. If section equals currentSection, the same object is
		// snapped down and raised again.
		GameObject.Find(section.ToString()).transform.position = new Vector3(0f, -15f, 0f);
		yield return new WaitForEndOfFrame();
		iTween.MoveTo(GameObject.Find(section.ToString()), new Vector3(0f, -0.35f, 0f), timeToMove);
		

		currentSection = section;
			
		yield return 0;
	}
}
