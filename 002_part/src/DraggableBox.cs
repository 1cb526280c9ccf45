/*
 * Lets the player drag a randomly rolled box onto a slot of the robot. While the box is dragged,
 * Update keeps it under the mouse and marks the nearest FlashingBox within one unit green and the
 * rest red. On release the box either tweens onto that slot, writes its stats and face into the
 * matching section's BoxesInfo entry and sends the other unused boxes away, or it tweens back to
 * where it was grabbed. A placement raises BoxGenerator's count and then either spawns a new batch
 * or asks GeneralManager to finish the robot. Objects are found by scene name and tag, so those
 * names must match the scene.
 */
using UnityEngine;
using System.Collections;

public class DraggableBox : MonoBehaviour {
	/// <summary>
	/// Cleared on every release and set again only by CompleteReposition, so a box can't be grabbed
	/// while it is tweening, and a placed box can never be grabbed again.
	/// </summary>
	[SerializeField] private bool canBeDragged = true;
	
	public bool CanBeDragged{
		get{ return canBeDragged; }
		set{ canBeDragged = value; }
	}
	
	private bool beingDragged = false;
	private Vector3 initialPos;
	/// <summary>
	/// Recomputed on every dragged frame, read on release, and read again in DeleteGameObject after
	/// the move tween, so it must stay set until then.
	/// </summary>
	private GameObject selectedBox;
	/// <summary>
	/// Set once the box is placed; MoveRight and DisposeBox then leave the box alone.
	/// </summary>
	private bool used = false;
	
	
	public void Start () {
		MoveRight();
	}
	
	public void Update () {
		if (beingDragged){
			Vector3 p = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x , 
				Input.mousePosition.y , transform.position.z));
			// Only x and y follow the mouse; the box keeps its own z.
			transform.position = new Vector3(p.x, p.y, transform.position.z);
			
			GameObject[] boxes = GameObject.FindGameObjectsWithTag("FlashingBox");
			// A slot counts only within 1 world unit, and the nearest of those wins; e.g. slots at
			// 0.4 and 0.8 select the 0.4 one, and with none in range selectedBox stays null.
			float closest = 999999;
			selectedBox = null;
			// Check for the closest box to assign color
			foreach (GameObject box in boxes){
				float dist = Vector3.Distance(box.transform.position, transform.position);
				if (dist < closest && dist < 1){
					closest = dist;
					selectedBox = box;
				}
			}
			
			// Change the color of the boxes to mark close to which are they put inside the robot
			foreach (GameObject box in boxes){
				// Recolouring every frame starts no new tweens because ChangeColor ignores a
				// colour the slot already has.
				if (box != selectedBox){
					box.GetComponent<FlashingBox>().ChangeColor(Color.red);
				} else {
					box.GetComponent<FlashingBox>().ChangeColor(Color.green);
				}
			}
		}
	}
	
	public void OnMouseDown() {
		if (canBeDragged) {
			// The sound plays only when the SoundOn preference is set.
			if (PlayerPrefsX.GetBool("SoundOn")){
				AudioClip clip = (AudioClip)Resources.Load("Sound/Sfx/selectionCube", typeof(AudioClip));
				iTween.Stab(this.gameObject, clip, 0);
			}
			// A drop that misses every slot tweens the box back to this position.
			initialPos = transform.position;
			beingDragged = true;
			GameObject[] boxes = GameObject.FindGameObjectsWithTag("FlashingBox");
			// Every slot fades to half visible as a drop target while the drag lasts.
			foreach (GameObject box in boxes){
				box.GetComponent<FlashingBox>().ShowColor();
			}
		}
	}
	
	public void OnMouseUp() {
		if (canBeDragged) {
			beingDragged = false;
			canBeDragged = false;
			// Hide all mini boxes
			GameObject[] boxes = GameObject.FindGameObjectsWithTag("FlashingBox");
			foreach (GameObject box in boxes){
				box.GetComponent<FlashingBox>().HideColor();
			}
			if (selectedBox != null){
				if (PlayerPrefsX.GetBool("SoundOn")){
					AudioClip clip = (AudioClip)Resources.Load("Sound/Sfx/dropCube", typeof(AudioClip));
					iTween.Stab(this.gameObject, clip, 0);
				}
				canBeDragged = false;
				used = true;
				// DeleteGameObject runs as the oncomplete callback after 0.25 seconds; iTween
				// calls it by name.
				iTween.MoveTo(this.gameObject, iTween.Hash("position", selectedBox.transform.position, 
									"time", 0.25f, 
									"oncomplete", "DeleteGameObject",
									"easetype", iTween.EaseType.easeOutSine));
				// Change Shape of box is needed and dispose others
				if (selectedBox.GetComponent<FlashingBox>().IsRound){
					GetComponent<MeshFilter>().mesh = selectedBox.GetComponent<FlashingBox>().
						Cylinder.GetComponent<MeshFilter>().sharedMesh;
					// The scale and rotation are the same ones FlashingBox gives round slots, so
					// the box matches its slot; face materials 1 to 3 get a texture scale of 1.
					transform.localScale = new Vector3(1 , 0.5f, 1);
					transform.localRotation = Quaternion.Euler(90,0,0);
					renderer.materials[0].mainTexture = (Texture2D)Resources.Load("Boxes/Textures/Body/marcoRedondo", 
			                    typeof(Texture2D));
					renderer.materials[1].mainTextureScale = new Vector2(1, 1);
					renderer.materials[2].mainTextureScale = new Vector2(1, 1);
					renderer.materials[3].mainTextureScale = new Vector2(1, 1);
				}
				// The list includes the placed box itself, but DisposeBox skips it because used is
				// already true.
				DraggableBox[] allBoxes = (DraggableBox[]) FindObjectsOfType(typeof(DraggableBox));
				for (int i = 0; i < allBoxes.Length; i++){
					allBoxes[i].DisposeBox();
				}
				BoxGenerator bg = GameObject.Find("BoxGenerator").GetComponent<BoxGenerator>();
				// With a TotalCubes of 5, the count after placements 1 to 3 is below 4, so each of
				// them spawns a new batch, and the fourth placement finishes the robot.
				bg.CurrentCubeCount ++;
				if (bg.CurrentCubeCount < ((Robot) GameObject.Find("Robot").GetComponent("Robot")).TotalCubes - 1){
					SkipButton sb = (SkipButton)FindObjectOfType(typeof(SkipButton));
					// Skip stays blocked while the new batch arrives and is re-enabled three
					// seconds later by RestoreSkip.
					sb.CanBeUsed = false;
					bg.GenerateBoxes();	
					StartCoroutine(RestoreSkip());
				} else {
					GeneralManager gm = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
					gm.StartCoroutine(gm.FinishRobot());		
				}
			} else {
				// No slot is in range, so the box eases back to initialPos over 0.5 seconds and
				// CompleteReposition allows dragging again.
				iTween.MoveTo(this.gameObject, iTween.Hash("position", initialPos, 
									"time", 0.5f,
									"oncomplete", "CompleteReposition",
									"easetype", iTween.EaseType.easeOutSine));
			}
		}
	}
	
	private IEnumerator RestoreSkip (){
		yield return new WaitForSeconds(3);
		SkipButton sb = (SkipButton)FindObjectOfType(typeof(SkipButton));
		sb.CanBeUsed = true;	
	}
	
	public void OnMouseEnter () {
		// The stats panel shows only for boxes that are idle and can still be dragged.
		if (!beingDragged && canBeDragged){
			DraggableBoxInfo info = GetComponent<DraggableBoxInfo>();
			GameObject.Find ("GUI/CubeStats").transform.position = transform.position;
			GameObject.Find ("GUI/CubeStats").GetComponent<BoxStats>().
					Show(transform.position, info.Strength,
					info.Speed, info.Constitution);
		}
	}
	
	public void OnMouseExit (){
		GameObject.Find ("GUI/CubeStats").GetComponent<BoxStats>().Hide();
	}
	
	/// <summary>
	/// Despite its name, this does not destroy the box: it stays on the slot as part of the robot.
	/// It runs only through the tween callback, after selectedBox was set.
	/// </summary>
	public void DeleteGameObject(){
		// Update other messages with the new Strength, Speed and Constitution And apply changes to actual robot
		FlashingBox fb = selectedBox.GetComponent<FlashingBox>();
		DraggableBoxInfo info = GetComponent<DraggableBoxInfo>();
		DraggableBoxFace face = GetComponent<DraggableBoxFace>();
		// The body's BoxesInfo length times the top stat value of 10, used as the maximum for
		// every section; e.g. 6 body entries give 60.
		float maxValues = GameObject.Find("Robot/BoxBody").GetComponent<BodyGenerator>().BoxesInfo.Length * 10;
		
		// pos indexes the section's BoxesInfo array directly, so a slot's SectionPosition must lie
		// within that array.
		int pos = fb.SectionPosition;
		FlashingBox.RobotSection section  = fb.Section;
		
		
		if (section == FlashingBox.RobotSection.Body){
			GameObject.Find ("Robot/BoxBody").GetComponent<BodyGenerator>().BoxesInfo[pos].Strength = info.Strength;
			GameObject.Find ("Robot/BoxBody").GetComponent<BodyGenerator>().BoxesInfo[pos].Speed = info.Speed;
			GameObject.Find ("Robot/BoxBody").GetComponent<BodyGenerator>().BoxesInfo[pos].Constitution = info.Constitution;
			GameObject.Find ("Robot/BoxBody").GetComponent<BodyGenerator>().BoxesInfo[pos].Eyes = face.Eyes;
			GameObject.Find ("Robot/BoxBody").GetComponent<BodyGenerator>().BoxesInfo[pos].Mouth = face.Mouth;
			GameObject.Find ("Robot/BoxBody").GetComponent<BodyGenerator>().BoxesInfo[pos].Accesory = face.Accesory;
			GameObject.Find ("GUI/BodyStats").GetComponent<SectionStats>().AddValue( 
				info.Strength, info.Speed, info.Constitution, maxValues);
		} else if (section == FlashingBox.RobotSection.Mace){
			GameObject.Find ("Robot/BoxMace").
				GetComponent<MaceGenerator>().BoxesInfo[pos].Strength = info.Strength;
			GameObject.Find ("Robot/BoxMace").
				GetComponent<MaceGenerator>().BoxesInfo[pos].Speed = info.Speed;
			GameObject.Find ("Robot/BoxMace").
				GetComponent<MaceGenerator>().BoxesInfo[pos].Constitution = info.Constitution;
			GameObject.Find ("Robot/BoxMace").
				GetComponent<MaceGenerator>().BoxesInfo[pos].Eyes = face.Eyes;
			GameObject.Find ("Robot/BoxMace").
				GetComponent<MaceGenerator>().BoxesInfo[pos].Mouth = face.Mouth;
			GameObject.Find ("Robot/BoxMace").
				GetComponent<MaceGenerator>().BoxesInfo[pos].Accesory = face.Accesory;
			
			// Mace boxes also turn 180 degrees about z over one second after landing.
			iTween.RotateAdd(this.gameObject, new Vector3(0,0,180), 1);
			GameObject.Find ("GUI/MaceStats").GetComponent<SectionStats>().AddValue(info.Strength, 
				info.Speed, info.Constitution, maxValues);
		} else if (section == FlashingBox.RobotSection.Feet){
			GameObject.Find ("Robot/BoxFeet").
				GetComponent<FeetGenerator>().BoxesInfo[pos].Strength = info.Strength;
			GameObject.Find ("Robot/BoxFeet").
				GetComponent<FeetGenerator>().BoxesInfo[pos].Speed = info.Speed;
			GameObject.Find ("Robot/BoxFeet").
				GetComponent<FeetGenerator>().BoxesInfo[pos].Constitution = info.Constitution;
			GameObject.Find ("Robot/BoxFeet").
				GetComponent<FeetGenerator>().BoxesInfo[pos].Eyes = face.Eyes;
			GameObject.Find ("Robot/BoxFeet").
				GetComponent<FeetGenerator>().BoxesInfo[pos].Mouth = face.Mouth;
			GameObject.Find ("Robot/BoxFeet").
				GetComponent<FeetGenerator>().BoxesInfo[pos].Accesory = face.Accesory;
			GameObject.Find ("GUI/FeetStats").GetComponent<SectionStats>().AddValue(info.Strength, 
				info.Speed, info.Constitution, maxValues);
		}
				
		// Records the +50 x shift below so that FlashingBox.RestoreDisposed can undo it.
		fb.Disposed = true;
		// Hide indicator offscreen
		selectedBox.transform.Translate(new Vector3(50,0,0));
	}
	
	public void CompleteReposition(){
		// The spot where the tween ended, such as the end of MoveRight's slide, becomes the return
		// point for a missed drop.
		initialPos = transform.position;
		canBeDragged = true;
	}
	
	public void MoveRight(){
		// New boxes slide 18 units right over 3 seconds while every Gear-tagged object turns about
		// y for the same time; CompleteReposition then allows dragging.
		if (!used){
			// Move box
			iTween.MoveAdd(this.gameObject, iTween.Hash("amount", Vector3.right * 18, "time", 3, 
											"oncomplete", "CompleteReposition", "easetype", iTween.EaseType.easeInOutSine));
			// Move Gears
			GameObject[] gears = GameObject.FindGameObjectsWithTag("Gear");
			for (int i=0; i < gears.Length; i++){
				iTween.RotateBy(gears[i], iTween.Hash("amount", new Vector3(0, 5,0), "time", 3, "easetype", iTween.EaseType.easeInOutSine));	
			}
			// Move floor if iTween is needed if there is not an iTween active
			GameObject floor = GameObject.FindGameObjectWithTag("Floor");
			// Every new box calls MoveRight, so this check keeps the floor to a single tween;
			// MoveFrom starts the floor 18 units left and eases it back, matching the boxes'
			// travel.
			if (floor.GetComponent<iTween>() == null){
				iTween.MoveFrom(floor, iTween.Hash("position", floor.transform.position + new Vector3(-18,0,0), "time", 3, "easetype", iTween.EaseType.easeInOutSine));
			}
		}
	}
	
	public void DisposeBox() {
		if (!used){
			// Unplaced boxes get a sad face, slide another 18 units right and destroy themselves
			// through KillSelf when that tween ends.
			MakeSadFace();
			iTween.MoveAdd(this.gameObject, iTween.Hash("amount", Vector3.right * 18, "time", 3, 
											"oncomplete", "KillSelf", "easetype", iTween.EaseType.easeInOutSine));	
			iTween.ColorTo(this.gameObject, Color.white, 0.5f);
		}
	}
	
	// Sad faces instead of killed ones, as per Kongregate request 
	private void MakeSadFace(){
		GetComponent<DraggableBoxFace>().MakeSadFace();
	}
	
	private void KillSelf(){
		// Reached only by name from the iTween oncomplete set in DisposeBox.
		Destroy(this.gameObject);	
	}
}
