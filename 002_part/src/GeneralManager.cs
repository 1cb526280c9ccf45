using UnityEngine;
using System.Collections;

/// <summary>
/// Class that manages everything. This class is the 'glue' between the different possible scenes.
/// To start a fight, this class will generate 2 robots.
/// Additionally, it will manage some basic things, like the kind of robot selection and the GUI.
/// </summary>
public class GeneralManager : MonoBehaviour {

	//if the player is alone
	[SerializeField]
	private bool versusCPU;
	[SerializeField]
	private bool arcadeMode;
	//if the generated robot is manual or an autorobot. The cpu difficulty, if needed.
	private bool autoRobot;
	private int cpuDifficulty;
	//creator slots related stuff
	private int slotToSave;
	/// <summary>
	/// 1 or 2. It is the player whose robot is being built, and it forms the "Player1"/"Player2"
	/// tags, the layers and the "Robot1"/"Robot2" names.
	/// </summary>
	private int currentPlayer;
	
	[SerializeField]
	private GameObject sampleBoxPrefab;
	private CreatorStateEnum currentCreatorState;
	/// <summary>
	/// Once set, StartStage does nothing. This stops a second stage pick from starting another fade
	/// and scene load. Nothing in this class sets it back to false.
	/// </summary>
	private bool stageAlreadySelected;

	//arcade mode's info
	private int arcadeLevel;
	//robot continuation in challenge mode.
	[SerializeField]
	private bool continuing = false;
	
	//number of boxes the user can skip until he needs to specify his box.
	private int remainingCreatorSkips = 5;
	//number of the background selected. Passed to the 'Fight' scene to load the corresponding background.
	private BackgroundTags stageSelected = BackgroundTags.Random;
	
	//cpu difficulty
	public bool VersusCPU {
		get{ return versusCPU; }
		set{ versusCPU = value; }
	}
	
	public int CpuDifficulty {
		get{ return cpuDifficulty; }
		set{ cpuDifficulty = value; }
	}
	
	public int RemainingCreatorSkips {
		get { return remainingCreatorSkips; }
		set { remainingCreatorSkips = value; }
	}
	
	//background selection
	public BackgroundTags StageSelected {
		get{ return stageSelected; }
		set{ stageSelected = value; }
	}
	
	public CreatorStateEnum CurrentCreatorState {
		get { return currentCreatorState; }
	}
	
	public bool AutoRobot {
		get{ return autoRobot; }
		set{ autoRobot = value; }
	}
	
	//arcade mode
	public bool ArcadeMode {
		get{ return arcadeMode; }
		set{ arcadeMode = value; }
	}
	public int ArcadeLevel {
		get { return arcadeLevel; }
		set { arcadeLevel = value; }
	}
	
	public bool Continuing {
		get { return continuing; }
		set { continuing = value; }
	}
	
	/// <summary>
	/// The manager survives scene loads, so the creator state and the selected stage are still here
	/// when the Fight scene starts.
	/// </summary>
	public void Awake () {
		//to never destroy this object
		DontDestroyOnLoad(gameObject);
	}
	
	public void  Update (){
	}
	
	public void StartFight() {
	}
	
	/// <summary>
	/// This will allways be called from the CreatorScene
	/// </summary>
	public void OnLevelWasLoaded(int level) {
		//A robot is being created.
		if(Application.loadedLevelName == "RobotCreator") {
			//currentPlayer represents the robot being created. First who arrives here is the player 1.
			currentPlayer = 1;
			StartCoroutine(BeginRobotCreator());
		}
	}
	
	/// <summary>
	/// This method basically turns off everything that is supposed to be off
	/// and turns on what should be on.
	/// At the same time is triggering fade ins and outs, and preparing all the other scripts
	/// for a correct use.
	/// </summary>
	private IEnumerator BeginRobotCreator(){
		// Setup for a fresh creator visit. The camera is blacked out almost at once, every panel
		// is reset behind it, and then the camera fades back in.
		LocaleManager lm = (LocaleManager) FindObjectOfType(typeof(LocaleManager));
		autoRobot = false;
		// Must stay equal to the "5" written into the skip counter label just below, and to the
		// field initialiser.
		remainingCreatorSkips = 5;
		GameObject.Find("SkipButton/SkipsValue").GetComponent<TextMesh>().text = "5";
		currentCreatorState = CreatorStateEnum.Initial;
		// A fade duration of 0.01 seconds is used throughout as an instant alpha change.
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(0);
		iTween.CameraFadeTo(1,0.01f);
		yield return new WaitForSeconds(0.5f);
		
		GetComponent<LocaleManager>().ReloadLocale();
		
		// A max of 1 is passed with zero values so the section bars start empty before any boxes
		// are added.
		GameObject.Find("GUI/BodyStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		GameObject.Find("GUI/FeetStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		GameObject.Find("GUI/MaceStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		
		iTween.FadeTo(GameObject.Find("RobotType"), 0f, 0.01f);
		iTween.FadeTo(GameObject.Find("RobotOptions"), 0f, 0.01f);
		GameObject.Find("Player").GetComponent<TextMesh>().text = lm.GetText("Player") + " 1";
		GameObject.Find("PlanosAzules/LineasA").renderer.material.color = new Color(1,1,1,0);
		GameObject.Find("PlanosAzules/LineasB").renderer.material.color = new Color(1,1,1,0);
		GameObject.Find("PlanosAzules/LineasC").renderer.material.color = new Color(1,1,1,0);
		iTween.FadeTo(GameObject.Find("GUI"), 0f, 0.01f);
		iTween.FadeTo(GameObject.Find("RobotType"), 0f, 0.01f);
		// x = 20 parks the panel out of view. Fading alone still leaves it in place.
		GameObject.Find("RobotType").transform.position = new Vector3(20f, 0, 0);
		
		iTween.FadeTo(GameObject.Find("OverwriteRobotQuestion"), 0f, 0.01f);
		GameObject.Find("OverwriteRobotQuestion").transform.position = new Vector3(20f, 0, 0);
		iTween.FadeTo(GameObject.Find("LoadRobotQuestion"), 0f, 0.01f);
		GameObject.Find("LoadRobotQuestion").transform.position = new Vector3(20f, 0, 0);
		iTween.FadeTo(GameObject.Find("SaveRobotQuestion"), 0f, 0.01f);
		GameObject.Find("SaveRobotQuestion").transform.position = new Vector3(20f, 0, 0);
		iTween.FadeTo(GameObject.Find("SaveLoadSlots"), 0f, 0.01f);
		GameObject.Find("SaveLoadSlots").transform.position = new Vector3(20f, 0, 0);
		iTween.FadeTo(GameObject.Find("SkipButton"), 0f, 0.01f);
		GameObject.Find("SkipButton").transform.position = new Vector3(20f, 0, 0);
		iTween.FadeTo(GameObject.Find("StageSelect"), 0f, 0.01f);
		GameObject.Find("StageSelect").transform.position = new Vector3(20f, 0, 0);
		
		iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.25f);
		
		GameObject.Find("RobotFace").transform.position = Vector3.zero;
		//if the user is doing arcade mode, the robot mustn't see for now =)
		if(ArcadeMode) {
			GameObject.Find("RobotFace/Face1").transform.localPosition = new Vector3(1.4f, 0, 0);
			GameObject.Find("RobotFace/Face2").transform.localPosition = new Vector3(-1.4f, 0, 0);
			GameObject.Find("RobotFace/Face3").transform.localPosition = new Vector3(80, 0, 0);
			GameObject.Find("RobotFace/Face4").transform.localPosition = new Vector3(80, 0, 0);
			GameObject.Find("RobotFace/Face5").transform.localPosition = new Vector3(80, 0, 0);
		}
		iTween.CameraFadeTo(0,1f);
		yield return new WaitForSeconds(0.5f);
	}
	
	/// <summary>
	/// Shows the section where the user can select the robot's type
	/// </summary>
	public IEnumerator SelectRobotType(){
		// Fades the options panel out, then swaps in the type panel after the same 0.25 seconds,
		// so the two never show together.
		currentCreatorState = CreatorStateEnum.SelectType;
		iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
		iTween.FadeTo(GameObject.Find("RobotOptions"), 0f, 0.25f);
		yield return new WaitForSeconds(0.25f);
		GameObject.Find("RobotOptions").transform.position = new Vector3(20f, 0, 0);
		GameObject.Find("RobotType").transform.position = new Vector3(0, 0, 0);
		iTween.FadeTo(GameObject.Find("RobotType"), 1f, 0.25f);
		iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.25f);
		yield return 0;
	}
	
	
	/// <summary>
	/// Starts the normal robot creation process. Here the boxes are generated in a batch.
	/// Then, a coroutine will wait 3 seconds before allowing to skip the first generation of boxes.
	/// </summary>
	public IEnumerator CreateRobotType() {
		currentCreatorState = CreatorStateEnum.CreateRobot;
		iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
		iTween.FadeTo(GameObject.Find("RobotType"), 0f, 0.25f);
		yield return new WaitForSeconds(0.25f);
		GameObject.Find("RobotType").transform.position = new Vector3(20f, 0, 0);
		// The type string picks the matching "FlashingObjects" and "PlanosAzules/Lineas" objects
		// by name. A type with no such objects makes GameObject.Find return null.
		string type = GameObject.Find("Robot").GetComponent<Robot>().RobotType;
		GameObject.Find("Robot").GetComponent<Robot>().GenerateRobotCubes(type);
		GameObject.Find("FlashingObjects" + type).SetActiveRecursively(true);
		iTween.FadeTo(GameObject.Find("PlanosAzules/Lineas" + type), 1f, 0.5f);
		iTween.FadeTo(GameObject.Find("GUI"), 1f, 0.5f);
			
		//This generates the boxes.
		GameObject.Find("BoxGenerator").GetComponent<BoxGenerator>().GenerateBoxes();
		//This method hides the stats for a box when it's not over a cube. Again, bug in itween?
		iTween.FadeTo(GameObject.Find("GUI/CubeStats"), 0f, 0.01f);
		// Every FlashingBox in the scene is restored before the first batch, including ones
		// disposed during an earlier build.
		FlashingBox[] flBoxes = (FlashingBox[]) FindObjectsOfType(typeof(FlashingBox));
		for(int i = 0; i < flBoxes.Length; i++) {
			flBoxes[i].RestoreDisposed();
		}
		GameObject.Find("SkipButton").transform.position = new Vector3(0, 4, 0);
			
		iTween.FadeTo(GameObject.Find("SkipButton"), 1f, 0.25f);
		iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.25f);
		// The skip button stays unusable for 3 seconds after each batch is generated.
		// SkipRobotCreatorBatch applies the same delay.
		yield return new WaitForSeconds(3);
		//after 3 seconds, the skip button can be used.
		SkipButton sk =  (SkipButton) FindObjectOfType(typeof(SkipButton));
		sk.CanBeUsed = true;
		yield return 0;
	}
	
	/// <summary>
	/// Generates a complete robot, immediately taking the appeareance of a normal calculated one.
	/// </summary>
	internal IEnumerator CreateAutoRobotType() {
		// Builds an automatic robot and then redraws it box by box, using the same routine as
		// ShowLoadedRobot and RegenerateRobot. A change to one of these copies needs the same
		// change in the other two.
		currentCreatorState = CreatorStateEnum.CreateAutoRobot;
		iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
		iTween.FadeTo(GameObject.Find("RobotType"), 0f, 0.25f);
		yield return new WaitForSeconds(0.25f);
		GameObject.Find("RobotType").transform.position = new Vector3(20f, 0, 0);
		string type = GameObject.Find("Robot").GetComponent<Robot>().RobotType;
		GameObject.Find("Robot").GetComponent<Robot>().GenerateRobotCubes(type);
		GameObject.Find("Robot").GetComponent<Robot>().CreateAutoRobot();
		GameObject.Find("FlashingObjects" + type).SetActiveRecursively(true);
		iTween.FadeTo(GameObject.Find("PlanosAzules/Lineas" + type), 1f, 0.5f);
		iTween.FadeTo(GameObject.Find("GUI"), 1f, 0.5f);
		iTween.FadeTo(GameObject.Find("GUI/CubeStats"), 0f, 0.01f);
		
		// Waits one frame after CreateAutoRobot so the generators below are found with their box
		// info in place.
		yield return new WaitForEndOfFrame();
		
		
		BodyGenerator body =  GameObject.Find("Robot").GetComponentInChildren<BodyGenerator>();
		MaceGenerator mace = GameObject.Find("Robot").GetComponentInChildren<MaceGenerator>();
		FeetGenerator legs = GameObject.Find("Robot").GetComponentInChildren<FeetGenerator>();
		
		FlashingBox[] flBoxes = (FlashingBox[]) FindObjectsOfType(typeof(FlashingBox));
		
		//the robot now needs to be drawn by replacing the boxes...
		int maxValueFeet = 0;
		int maxValueBody = 0;
		int maxValueMace = 0;
		for(int i = 0; i < flBoxes.Length; i++) {
			switch(flBoxes[i].Section) {
			case FlashingBox.RobotSection.Body:
				maxValueBody++;
				break;
			case FlashingBox.RobotSection.Mace:
				maxValueMace++;
				break;
			case FlashingBox.RobotSection.Feet:
				maxValueFeet++;
				break;
			}
		}
		//each box is worth 10 points. So the stats are 'recalculated' to allow
		//a correct sum and indicate indeed how 'strong' a robot section is.
		maxValueFeet *= 10;
		maxValueBody *= 10;
		maxValueMace *= 10;
		
		for(int i = 0; i < flBoxes.Length; i++) {
			
			
			//similar to GeneratrBoxes() in BoxGenerator, the FriendlyBox objects
			//will be instantiated from the dismissed boxes
			Transform par = GameObject.Find("BoxGenerator").transform;
			// The flashing slot is restored and a sample cube is placed at its position to show
			// the generated box.
			flBoxes[i].RestoreDisposed();
			GameObject cube = (GameObject) Instantiate(sampleBoxPrefab);
			cube.GetComponent<FriendlyBoxPhysics>().SampleBox = true;
			cube.transform.parent = par;
			// Round slots take the cylinder mesh, a half height, a 90 degree turn and the round
			// frame texture. The renderer is expected to have at least four materials.
			if(flBoxes[i].IsRound) {
				cube.GetComponent<MeshFilter>().mesh = flBoxes[i].Cylinder.GetComponent<MeshFilter>().sharedMesh;
				cube.transform.localScale = new Vector3 (1, 0.5f, 1);
				cube.transform.localRotation = Quaternion.Euler(90, 0, 0);
				cube.renderer.materials[0].mainTexture = (Texture2D) Resources.Load("Boxes/Textures/Body/marcoRedondo", typeof(Texture2D));
				cube.renderer.materials[1].mainTextureScale = new Vector2 (1,1);
				cube.renderer.materials[2].mainTextureScale = new Vector2 (1,1);
				cube.renderer.materials[3].mainTextureScale = new Vector2 (1,1);
			}
			cube.transform.position = flBoxes[i].transform.position;
			//depending on the section the flying block is from, we'll give the flying block
			//the character of that particular piece.
			switch(flBoxes[i].Section) {
			case FlashingBox.RobotSection.Body:
				// SectionPosition indexes the section generator's BoxesInfo, so the flashing slot
				// order and the BoxesInfo order must match.
				cube.GetComponent<FriendlyBoxPhysics>().Strength = body.BoxesInfo[flBoxes[i].SectionPosition].Strength;
				cube.GetComponent<FriendlyBoxPhysics>().Speed = body.BoxesInfo[flBoxes[i].SectionPosition].Speed;
				cube.GetComponent<FriendlyBoxPhysics>().Constitution = body.BoxesInfo[flBoxes[i].SectionPosition].Constitution;
				// A frame passes between setting the physics stats and generating the face, and
				// another after the stats bar update. This spreads the build over about two frames
				// per box.
				yield return new WaitForEndOfFrame();
				cube.GetComponent<FriendlyBoxFace>().GenerateFace(body.BoxesInfo[flBoxes[i].SectionPosition].Eyes,
				                                                  body.BoxesInfo[flBoxes[i].SectionPosition].Mouth,
				                                                  body.BoxesInfo[flBoxes[i].SectionPosition].Accesory);
				GameObject.Find("GUI/BodyStats").GetComponent<SectionStats>().AddValue(
					body.BoxesInfo[flBoxes[i].SectionPosition].Strength,
					body.BoxesInfo[flBoxes[i].SectionPosition].Speed,
					body.BoxesInfo[flBoxes[i].SectionPosition].Constitution, maxValueBody);
				yield return new WaitForEndOfFrame();
				break;
			case FlashingBox.RobotSection.Mace:
				cube.GetComponent<FriendlyBoxPhysics>().Strength = mace.BoxesInfo[flBoxes[i].SectionPosition].Strength;
				cube.GetComponent<FriendlyBoxPhysics>().Speed = mace.BoxesInfo[flBoxes[i].SectionPosition].Speed;
				cube.GetComponent<FriendlyBoxPhysics>().Constitution = mace.BoxesInfo[flBoxes[i].SectionPosition].Constitution;
				yield return new WaitForEndOfFrame();
				cube.GetComponent<FriendlyBoxFace>().GenerateFace(mace.BoxesInfo[flBoxes[i].SectionPosition].Eyes,
				                                                  mace.BoxesInfo[flBoxes[i].SectionPosition].Mouth,
				                                                  mace.BoxesInfo[flBoxes[i].SectionPosition].Accesory);
				GameObject.Find("GUI/MaceStats").GetComponent<SectionStats>().AddValue(
					mace.BoxesInfo[flBoxes[i].SectionPosition].Strength,
					mace.BoxesInfo[flBoxes[i].SectionPosition].Speed,
					mace.BoxesInfo[flBoxes[i].SectionPosition].Constitution, maxValueMace);
				yield return new WaitForEndOfFrame();
				break;
			case FlashingBox.RobotSection.Feet:
				cube.GetComponent<FriendlyBoxPhysics>().Strength = legs.BoxesInfo[flBoxes[i].SectionPosition].Strength;
				cube.GetComponent<FriendlyBoxPhysics>().Speed = legs.BoxesInfo[flBoxes[i].SectionPosition].Speed;
				cube.GetComponent<FriendlyBoxPhysics>().Constitution = legs.BoxesInfo[flBoxes[i].SectionPosition].Constitution;
				yield return new WaitForEndOfFrame();
				cube.GetComponent<FriendlyBoxFace>().GenerateFace(legs.BoxesInfo[flBoxes[i].SectionPosition].Eyes,
				                                                  legs.BoxesInfo[flBoxes[i].SectionPosition].Mouth,
				                                                  legs.BoxesInfo[flBoxes[i].SectionPosition].Accesory);
				GameObject.Find("GUI/FeetStats").GetComponent<SectionStats>().AddValue(
					legs.BoxesInfo[flBoxes[i].SectionPosition].Strength,
					legs.BoxesInfo[flBoxes[i].SectionPosition].Speed,
					legs.BoxesInfo[flBoxes[i].SectionPosition].Constitution, maxValueFeet);
				yield return new WaitForEndOfFrame();
				break;
			}
		}

		yield return new WaitForEndOfFrame();
		// z = -2 brings the question in front of the robot and the boxes.
		GameObject.Find("AutoRobotQuestion").transform.position = new Vector3(0f, 0, -2f);
		iTween.FadeTo(GameObject.Find("AutoRobotQuestion"), 1f, 0.5f);
		iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.25f);
		yield return 0;
	}
	
	/// <summary>
	/// Called when the user is done with the robot creation proccess to ask it to save it.
	/// </summary>
	internal IEnumerator FinishRobot() {
		// Reported to Kongregate each time this runs.
		Kongregate.SubmitStat("TotalNumberOfRobotsManuallyCreated", 1);
		currentCreatorState = CreatorStateEnum.SaveRobotQuestion;
		iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
		GameObject.Find("SaveRobotQuestion").transform.position = new Vector3(0f, 0, -2f);
		iTween.FadeTo(GameObject.Find("SaveRobotQuestion"), 1f, 0.5f);
		iTween.FadeTo(GameObject.Find("SkipButton"), 0f, 0.25f);
		yield return new WaitForSeconds(0.25f);
		// The skip button is parked only after its 0.25 second fade has finished.
		GameObject.Find("SkipButton").transform.position = new Vector3(20f, 0, 0);
		yield return 0;
	}
	
	/// <summary>
	/// This method simply shows the save slots, hiding everything that is not needed.
	/// </summary>
	internal IEnumerator ShowSaveSlots() {
		currentCreatorState = CreatorStateEnum.SaveRobot;
		iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
		iTween.FadeTo(GameObject.Find("GUI"), 0f, 0.5f);
		// The draggable boxes are faded first and destroyed only after the 0.5 second wait, so
		// they fade out instead of vanishing.
		DraggableBox[] boxes = (DraggableBox[])FindObjectsOfType(typeof(DraggableBox));
		for(int i = 0; i < boxes.Length; i++) {
			iTween.FadeTo(boxes[i].gameObject, 0f, 0.5f);
		}
		iTween.FadeTo(GameObject.Find("SaveRobotQuestion"), 0f, 0.5f);
		string type = GameObject.Find("Robot").GetComponent<Robot>().RobotType;
		iTween.FadeTo(GameObject.Find("PlanosAzules/Lineas" + type), 0f, 0.5f);
		GameObject.Find("FlashingObjects" + type + "/Body").SetActiveRecursively(false);
		GameObject.Find("FlashingObjects" + type + "/Feet").SetActiveRecursively(false);
		GameObject.Find("FlashingObjects" + type + "/Mace").SetActiveRecursively(false);
		yield return new WaitForSeconds(0.5f);
		for(int i = 0; i < boxes.Length; i++) {
			Destroy(boxes[i].gameObject);
		}

		// SavingMode = true makes a slot click save. ShowLoadRobotSlots sets it false to make
		// clicks load.
		SlotButton[] slots = (SlotButton[]) FindObjectsOfType(typeof(SlotButton));
		for(int i = 0; i < slots.Length; i++) {
			slots[i].SavingMode = true;
		}
		GameObject.Find("SaveRobotQuestion").transform.position = new Vector3(20f, 0, 0);
		GameObject.Find("SaveLoadSlots").transform.position = new Vector3(0f, 0, 0);
		iTween.FadeTo(GameObject.Find("SaveLoadSlots"), 1f, 0.5f);
	}
	
	/// <summary>
	/// This method is called when the user wants to save a robot ion a slot.
	/// For the moment, it doesn't save anything but it shows the expected question or continues the flow.
	/// </summary>
	internal IEnumerator AskOverwrite(int slotNumber) {
		currentCreatorState = CreatorStateEnum.OverwriteRobotQuestion;
		//save the general info to be used later.
		slotToSave = slotNumber;
		SlotButton[] slots = (SlotButton[]) FindObjectsOfType(typeof(SlotButton));
		for(int i = 0; i < slots.Length; i++) {
			// Slots are dimmed to 0.9 while the question shows. DismissOverwrite restores them to
			// 1.
			iTween.FadeTo(slots[i].gameObject, 0.9f, 0.01f);
		}
		//ask the user to overwrite
		GameObject.Find("OverwriteRobotQuestion").transform.position = new Vector3(0f, 0, -2f);
		iTween.FadeTo(GameObject.Find("OverwriteRobotQuestion"), 1f, 0.5f);
		yield return 0;
	}
	
	/// <summary>
	/// Actually save the slot. This involves:
	/// - hiding the robot
	/// - saving it (obviously)
	/// - changing the slot appearance
	/// Afterwards, the code will wait if there are more players to create
	/// or will just go straight into the level select.
	/// </summary>
	internal IEnumerator SaveSlot(int slotNumber) {
		// Shared end step for the overwrite and load confirmations. Whichever question's "Yes" is
		// fully opaque shows which path the user came from. This depends on the hidden question
		// always being faded to 0.
		iTween.FadeTo(GameObject.Find("SaveLoadSlots"), 0f, 0.5f);
		//depending on the question mark being present or not (overwrite question or load question),
		//the coroutine will trigger different things.
		if(Mathf.Approximately(GameObject.Find("OverwriteRobotQuestion/Yes").renderer.material.color.a, 1)) {
			iTween.FadeTo(GameObject.Find("OverwriteRobotQuestion"), 0f, 0.5f);
			yield return new WaitForSeconds(0.5f);
			GameObject.Find("OverwriteRobotQuestion").transform.position = new Vector3(50f, 0, 0);
			GameObject.Find("SaveLoadSlots").transform.position = new Vector3(50f, 0, 0);
		}
		else if(Mathf.Approximately(GameObject.Find("LoadRobotQuestion/Yes").renderer.material.color.a, 1)) {
			iTween.FadeTo(GameObject.Find("GUI"), 0f, 0.5f);
			FriendlyBoxFace[] boxes = (FriendlyBoxFace[])FindObjectsOfType(typeof(FriendlyBoxFace));
			for(int i = 0; i < boxes.Length; i++) {
				iTween.FadeTo(boxes[i].gameObject, 0f, 0.5f);
			}
			string type = GameObject.Find("Robot").GetComponent<Robot>().RobotType;
			iTween.FadeTo(GameObject.Find("PlanosAzules/Lineas" + type), 0f, 0.5f);
			GameObject.Find("FlashingObjects" + type + "/Body").SetActiveRecursively(false);
			GameObject.Find("FlashingObjects" + type + "/Feet").SetActiveRecursively(false);
			GameObject.Find("FlashingObjects" + type + "/Mace").SetActiveRecursively(false);
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < boxes.Length; i++) {
				Destroy(boxes[i].gameObject);
			}
			iTween.FadeTo(GameObject.Find("LoadRobotQuestion"), 0f, 0.5f);
			yield return new WaitForSeconds(0.5f);
			GameObject.Find("LoadRobotQuestion").transform.position = new Vector3(50f, 0, 0);
			GameObject.Find("SaveLoadSlots").transform.position = new Vector3(50f, 0, 0);
		} else {
			yield return new WaitForSeconds(0.5f);
			GameObject.Find("SaveLoadSlots").transform.position = new Vector3(50f, 0, 0);
		}
		
		//load and save the robot
		SaveManager sm = (SaveManager) FindObjectOfType(typeof(SaveManager));
		slotToSave = slotNumber;
		// Writes whatever object is named "Robot" at this moment. After a load, ShowLoadedRobot
		// has already renamed the loaded robot to "Robot".
		sm.SaveRobotInfo(GameObject.Find("Robot").GetComponent<Robot>(), slotToSave);
		// Awake is called again by hand so the slot button re-reads its saved content and redraws
		// its label.
		GameObject.Find("SaveLoadSlots/Slot" + slotToSave).GetComponent<SlotButton>().Awake();
		GameObject.Find("SaveLoadSlots/Slot" + slotToSave).GetComponent<SlotButton>().ChangeLanguage();
		
		//the robot is spawned in each fight, so we must identify it.
		GameObject.Find("Robot").tag = "Player" + currentPlayer;
		GameObject.Find("Robot/BoxBody").tag = "Player" + currentPlayer;
		GameObject.Find("Robot/BoxMace").tag = "Player" + currentPlayer;
		GameObject.Find("Robot/BoxFeet").tag = "Player" + currentPlayer;
		
		//and assign the proper layer
		GameObject.Find("Robot").layer = LayerMask.NameToLayer("Player" + currentPlayer);
		GameObject.Find("Robot/BoxBody").layer = LayerMask.NameToLayer("Player" + currentPlayer);
		GameObject.Find("Robot/BoxMace").layer = LayerMask.NameToLayer("Player" + currentPlayer);
		GameObject.Find("Robot/BoxFeet").layer = LayerMask.NameToLayer("Player" + currentPlayer);
		
		//and a few other things
		if(currentPlayer == 1) {
			GameObject.Find("Robot").GetComponent<Robot>().CanControlPlayer1 = true;
			GameObject.Find("Robot").GetComponent<Robot>().CanControlPlayer2 = false;
			GameObject.Find("Robot").GetComponent<Robot>().TheSide = MaceSide.Right;
		} else if(!versusCPU) {
			GameObject.Find("Robot").GetComponent<Robot>().CanControlPlayer1 = false;
			GameObject.Find("Robot").GetComponent<Robot>().CanControlPlayer2 = true;
			GameObject.Find("Robot").GetComponent<Robot>().TheSide = MaceSide.Left;
		}
		
		//and rename the pawn accordingly
		GameObject.Find("Robot").name = "Robot" + currentPlayer;
		currentPlayer++;
		//determines the flow depending on the player count or exists the creator to
		//ask for the stage.
		if(currentPlayer > 2 || (currentPlayer == 2 && versusCPU)) {
			yield return StartCoroutine(ShowLevelSelect());
		} else {
			//Se prepara todo para el robot 2
			LocaleManager lm = (LocaleManager) FindObjectOfType(typeof(LocaleManager));
			// Robot 2 starts as a copy of robot 1 named "Robot", placed at x = 6, so the creator
			// steps below work on it by that name.
			GameObject rob = (GameObject) Instantiate(GameObject.Find("Robot" + (currentPlayer - 1)));
			rob.name = "Robot";
			rob.transform.position = new Vector3(6,0,0);
			// The face already used by the copied robot is parked at x = 100 before the face panel
			// returns.
			GameObject.Find("RobotFace/Face" + rob.GetComponent<Robot>().RobotFace).transform.position = new Vector3(100, 0, 0);
			yield return new WaitForSeconds(0.5f);
			GameObject.Find("RobotFace").transform.position = Vector3.zero;
			iTween.FadeTo(GameObject.Find("RobotFace"), 1f, 0.5f);
			
			GameObject.Find("Player").GetComponent<TextMesh>().text = lm.GetText("Player") + " 2";
			currentCreatorState = CreatorStateEnum.Initial;
			
			iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.25f);
			
			// The box generator count and the three stat bars are reset for the second build.
			GameObject.Find("BoxGenerator").GetComponent<BoxGenerator>().CurrentCubeCount = 0;
			GameObject.Find("GUI/BodyStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
			GameObject.Find("GUI/FeetStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
			GameObject.Find("GUI/MaceStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		}
	}
	
	/// <summary>
	/// Dismisses the saving process and prepare the UI for a new robot generation.
	/// </summary>
	internal IEnumerator DismissSave() {
		// Same ending as SaveSlot, minus the save itself: the robot is tagged, layered and
		// renamed, then the flow moves to the next player or to the stage select.
		currentCreatorState = CreatorStateEnum.Initial;
		iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
		iTween.FadeTo(GameObject.Find("GUI"), 0f, 0.5f);
		DraggableBox[] boxes = (DraggableBox[])FindObjectsOfType(typeof(DraggableBox));
		for(int i = 0; i < boxes.Length; i++) {
			iTween.FadeTo(boxes[i].gameObject, 0f, 0.5f);
		}
		iTween.FadeTo(GameObject.Find("SaveRobotQuestion"), 0f, 0.5f);
		iTween.FadeTo(GameObject.Find("AutoRobotQuestion"), 0f, 0.5f);
		string type = GameObject.Find("Robot").GetComponent<Robot>().RobotType;
		iTween.FadeTo(GameObject.Find("PlanosAzules/Lineas" + type), 0f, 0.5f);
		GameObject.Find("FlashingObjects" + type + "/Body").SetActiveRecursively(false);
		GameObject.Find("FlashingObjects" + type + "/Feet").SetActiveRecursively(false);
		GameObject.Find("FlashingObjects" + type + "/Mace").SetActiveRecursively(false);
		yield return new WaitForSeconds(0.5f);
		for(int i = 0; i < boxes.Length; i++) {
			Destroy(boxes[i].gameObject);
		}
		GameObject.Find("SaveRobotQuestion").transform.position = new Vector3(20f, 0, 0);
		GameObject.Find("AutoRobotQuestion").transform.position = new Vector3(20f, 0, 0);
		
		
		#region copypaste
		//the robot is spawned in each fight, so we must identify it.
		GameObject.Find("Robot").tag = "Player" + currentPlayer;
		GameObject.Find("Robot/BoxBody").tag = "Player" + currentPlayer;
		GameObject.Find("Robot/BoxMace").tag = "Player" + currentPlayer;
		GameObject.Find("Robot/BoxFeet").tag = "Player" + currentPlayer;
		
		//and assign the proper layer
		GameObject.Find("Robot").layer = LayerMask.NameToLayer("Player" + currentPlayer);
		GameObject.Find("Robot/BoxBody").layer = LayerMask.NameToLayer("Player" + currentPlayer);
		GameObject.Find("Robot/BoxMace").layer = LayerMask.NameToLayer("Player" + currentPlayer);
		GameObject.Find("Robot/BoxFeet").layer = LayerMask.NameToLayer("Player" + currentPlayer);
		
		if(currentPlayer == 1) {
			GameObject.Find("Robot").GetComponent<Robot>().CanControlPlayer1 = true;
			GameObject.Find("Robot").GetComponent<Robot>().CanControlPlayer2 = false;
			GameObject.Find("Robot").GetComponent<Robot>().TheSide = MaceSide.Right;
		} else if(!versusCPU) {
			GameObject.Find("Robot").GetComponent<Robot>().CanControlPlayer1 = false;
			GameObject.Find("Robot").GetComponent<Robot>().CanControlPlayer2 = true;
			GameObject.Find("Robot").GetComponent<Robot>().TheSide = MaceSide.Left;
		}
		GameObject.Find("Robot").name = "Robot" + currentPlayer;
		currentPlayer++;
		if(currentPlayer > 2 || (currentPlayer == 2 && versusCPU)) {
			yield return StartCoroutine(ShowLevelSelect());
		} else {
			//Se prepara todo para el robot 2
			LocaleManager lm = (LocaleManager) FindObjectOfType(typeof(LocaleManager));
			GameObject rob = (GameObject) Instantiate(GameObject.Find("Robot" + (currentPlayer - 1)));
			rob.name = "Robot";
			rob.transform.position = new Vector3(6,0,0);
			GameObject.Find("RobotFace/Face" + rob.GetComponent<Robot>().RobotFace).transform.position = new Vector3(100, 0, 0);
			yield return new WaitForSeconds(0.5f);
			GameObject.Find("RobotFace").transform.position = Vector3.zero;
			iTween.FadeTo(GameObject.Find("RobotFace"), 1f, 0.5f);
			
			GameObject.Find("Player").GetComponent<TextMesh>().text = lm.GetText("Player") + " 2";
			currentCreatorState = CreatorStateEnum.Initial;
			iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.25f);
			
			GameObject.Find("BoxGenerator").GetComponent<BoxGenerator>().CurrentCubeCount = 0;
			GameObject.Find("GUI/BodyStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
			GameObject.Find("GUI/FeetStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
			GameObject.Find("GUI/MaceStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		}
		#endregion
	}
	
	/// <summary>
	/// This method is called when the user is happy with its created robot.
	/// </summary>
	internal IEnumerator ConfirmUse() {
		// Accepts the automatic robot. The sample cubes are FriendlyBoxPhysics objects, so those
		// are what get faded and destroyed here.
		currentCreatorState = CreatorStateEnum.Initial;
		iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
		iTween.FadeTo(GameObject.Find("GUI"), 0f, 0.5f);
		FriendlyBoxPhysics[] boxes = (FriendlyBoxPhysics[])FindObjectsOfType(typeof(FriendlyBoxPhysics));
		for(int i = 0; i < boxes.Length; i++) {
			iTween.FadeTo(boxes[i].gameObject, 0f, 0.5f);
		}
		iTween.FadeTo(GameObject.Find("SaveRobotQuestion"), 0f, 0.5f);
		iTween.FadeTo(GameObject.Find("AutoRobotQuestion"), 0f, 0.5f);
		string type = GameObject.Find("Robot").GetComponent<Robot>().RobotType;
		iTween.FadeTo(GameObject.Find("PlanosAzules/Lineas" + type), 0f, 0.5f);
		GameObject.Find("FlashingObjects" + type + "/Body").SetActiveRecursively(false);
		GameObject.Find("FlashingObjects" + type + "/Feet").SetActiveRecursively(false);
		GameObject.Find("FlashingObjects" + type + "/Mace").SetActiveRecursively(false);
		yield return new WaitForSeconds(0.5f);
		for(int i = 0; i < boxes.Length; i++) {
			Destroy(boxes[i].gameObject);
		}
		GameObject.Find("SaveRobotQuestion").transform.position = new Vector3(20f, 0, 0);
		GameObject.Find("AutoRobotQuestion").transform.position = new Vector3(20f, 0, 0);
		
		#region copypaste
		//the robot is spawned in each fight, so we must identify it.
		GameObject.Find("Robot").tag = "Player" + currentPlayer;
		GameObject.Find("Robot/BoxBody").tag = "Player" + currentPlayer;
		GameObject.Find("Robot/BoxMace").tag = "Player" + currentPlayer;
		GameObject.Find("Robot/BoxFeet").tag = "Player" + currentPlayer;
		
		//and assign the proper layer
		GameObject.Find("Robot").layer = LayerMask.NameToLayer("Player" + currentPlayer);
		GameObject.Find("Robot/BoxBody").layer = LayerMask.NameToLayer("Player" + currentPlayer);
		GameObject.Find("Robot/BoxMace").layer = LayerMask.NameToLayer("Player" + currentPlayer);
		GameObject.Find("Robot/BoxFeet").layer = LayerMask.NameToLayer("Player" + currentPlayer);
		
		if(currentPlayer == 1) {
			GameObject.Find("Robot").GetComponent<Robot>().CanControlPlayer1 = true;
			GameObject.Find("Robot").GetComponent<Robot>().CanControlPlayer2 = false;
			GameObject.Find("Robot").GetComponent<Robot>().TheSide = MaceSide.Right;
		} else if(!versusCPU) {
			GameObject.Find("Robot").GetComponent<Robot>().CanControlPlayer1 = false;
			GameObject.Find("Robot").GetComponent<Robot>().CanControlPlayer2 = true;
			GameObject.Find("Robot").GetComponent<Robot>().TheSide = MaceSide.Left;
		}
		GameObject.Find("Robot").name = "Robot" + currentPlayer;
		currentPlayer++;
		if(currentPlayer > 2 || (currentPlayer == 2 && versusCPU)) {
			yield return StartCoroutine(ShowLevelSelect());
		} else {
			//Se prepara todo para el robot 2
			LocaleManager lm = (LocaleManager) FindObjectOfType(typeof(LocaleManager));
			GameObject rob = (GameObject) Instantiate(GameObject.Find("Robot" + (currentPlayer - 1)));
			rob.name = "Robot";
			rob.transform.position = new Vector3(6,0,0);
			GameObject.Find("RobotFace/Face" + rob.GetComponent<Robot>().RobotFace).transform.position = new Vector3(100, 0, 0);
			yield return new WaitForSeconds(0.5f);
			GameObject.Find("RobotFace").transform.position = Vector3.zero;
			iTween.FadeTo(GameObject.Find("RobotFace"), 1f, 0.5f);
			
			GameObject.Find("Player").GetComponent<TextMesh>().text = lm.GetText("Player") + " 2";
			currentCreatorState = CreatorStateEnum.Initial;
			iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.25f);
			
			GameObject.Find("BoxGenerator").GetComponent<BoxGenerator>().CurrentCubeCount = 0;
			GameObject.Find("GUI/BodyStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
			GameObject.Find("GUI/FeetStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
			GameObject.Find("GUI/MaceStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		}
		#endregion
	}

	/// <summary>
	/// Display the level selection options.
	/// Some logic is added here, checking if arcade mode is active or not.
	/// </summary>
	private IEnumerator ShowLevelSelect() {
		// Looks up the scene's GeneralManager instead of using this instance. Both are the same
		// object only while one manager exists.
		GeneralManager gm = (GeneralManager) FindObjectOfType(typeof(GeneralManager));
		if(gm.arcadeMode) {
			((MusicManager) FindObjectOfType(typeof(MusicManager))).EndClip();
			//well, just save the robot in some excessively high slot to avoid writing a corresponding sentence in the sentences database.
			SaveManager sm = (SaveManager) FindObjectOfType(typeof(SaveManager));
			//in arcade, the 'file' is saved automatically.
			sm.SaveRobotInfo(GameObject.Find("Robot1").GetComponent<Robot>(), 7);
			sm.SaveArcadeLevel(gm.ArcadeLevel);
			sm.SaveArcadeRobotFace(GameObject.Find("Robot1").GetComponent<Robot>().RobotFace);
			//select the applied things, stage selected is always normal for now.
			stageAlreadySelected = true;
			// Arcade always fights on the Junkyard stage. Setting stageAlreadySelected also makes
			// any later StartStage call do nothing.
			stageSelected = BackgroundTags.Junkyard;
			//new coroutine to just fade out.
			iTween.CameraFadeTo(1, 0.5f);
			yield return new WaitForSeconds(0.5f);
			
			// Both robots must outlive the scene load, or the Fight scene starts without them. In
			// arcade mode no "Robot2" is built in this flow.
			DontDestroyOnLoad(GameObject.Find("Robot1"));
			DontDestroyOnLoad(GameObject.Find("Robot2"));
			yield return new WaitForSeconds(0.25f);
			Application.LoadLevel("Fight");
			
		} else {
			iTween.FadeTo(GameObject.Find("Player"), 0f, 0.25f);
			yield return new WaitForSeconds(0.25f);
			GameObject.Find("StageSelect").transform.position = new Vector3(0f, 0, 0);
			iTween.FadeTo(GameObject.Find("StageSelect"), 1f, 0.5f);
			yield return 0;
		}
	}

	/// <summary>
	/// The overwrite "Yes" ends up in SaveSlot, which uses the Yes alpha to choose the overwrite
	/// branch.
	/// </summary>
	internal void ConfirmOverwrite() {
		//explicity call bad ideas... just to minimize the code amount to copy paste
		//:)
		StartCoroutine(SaveSlot(slotToSave));
	}

	/// <summary>
	/// slotToSave was set by ShowLoadedRobot, so the loaded robot is saved back into the slot it
	/// came from.
	/// </summary>
	internal void ConfirmLoad() {
		//explicitly the same call as before.
		StartCoroutine(SaveSlot(slotToSave));
	}
	
	/// <summary>
	/// This method is called when the user hits 'no' in the overwrite question.
	/// </summary>
	internal IEnumerator DismissOverwrite() {
		//coroutine...
		currentCreatorState = CreatorStateEnum.SaveRobot;
		iTween.FadeTo(GameObject.Find("OverwriteRobotQuestion"), 0f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("OverwriteRobotQuestion").transform.position = new Vector3(50f, 0, 0);
		SlotButton[] slots = (SlotButton[]) FindObjectsOfType(typeof(SlotButton));
		for(int i = 0; i < slots.Length; i++) {
			iTween.FadeTo(slots[i].gameObject, 1f, 0.01f);
		}
	}
	
	/// <summary>
	/// Trigger the method to show the saved robots from different slots so the user can pick one
	/// and load it.
	/// </summary>
	internal IEnumerator ShowLoadRobotSlots() {
		// With SavingMode false a slot click leads to ShowLoadedRobot.
		currentCreatorState = CreatorStateEnum.LoadRobot;
		iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
		SlotButton[] slots = (SlotButton[]) FindObjectsOfType(typeof(SlotButton));
		for(int i = 0; i < slots.Length; i++) {
			slots[i].SavingMode = false;
		}
		iTween.FadeTo(GameObject.Find("RobotOptions"), 0f, 0.25f);
		yield return new WaitForSeconds(0.25f);
		
		GameObject.Find("RobotOptions").transform.position = new Vector3(20f, 0, 0);
		GameObject.Find("SaveLoadSlots").transform.position = Vector3.zero;
		iTween.FadeTo(GameObject.Find("SaveLoadSlots"), 1f, 0.25f);
		iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.25f);
	}
	
	/// <summary>
	/// Method that simply shows the robot that's about to be loaded. This must do all the required
	/// things to show a robot through the GUI, including plotting its stats.
	/// </summary>
	internal IEnumerator ShowLoadedRobot(int slotNumber) {
		currentCreatorState = CreatorStateEnum.LoadRobotQuestion;
		iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
		SaveManager sm = (SaveManager) FindObjectOfType(typeof(SaveManager));
		// The loaded robot is named "Roboto" for now, so Find("Robot") still reaches the current
		// robot to copy its face.
		GameObject robot = sm.LoadRobotInfo(slotNumber);
		robot.name = "Roboto";
		yield return new WaitForEndOfFrame();
		//the face must stay the same while loading!
		robot.GetComponent<Robot>().RobotFace = GameObject.Find("Robot").GetComponent<Robot>().RobotFace;
		// Destroy runs at the end of the frame. The waits that follow let it finish before "Robot"
		// is looked up or reused.
		Destroy(GameObject.Find("Robot").gameObject); //the real robot goes away for now...
		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();
		
		BodyGenerator body =  robot.GetComponentInChildren<BodyGenerator>();
		MaceGenerator mace = robot.GetComponentInChildren<MaceGenerator>();
		FeetGenerator legs = robot.GetComponentInChildren<FeetGenerator>();
		
		iTween.FadeTo(GameObject.Find("SaveLoadSlots"), 0f, 0.25f);
		yield return new WaitForSeconds(0.25f);
		GameObject.Find("SaveLoadSlots").transform.position = new Vector3(50f, 0, 0);
		// The type comes from the loaded robot, so its own section layout is drawn.
		string type = GameObject.Find("Roboto").GetComponent<Robot>().RobotType;
		
		GameObject.Find("FlashingObjects" + type).SetActiveRecursively(true);
		iTween.FadeTo(GameObject.Find("PlanosAzules/Lineas" + type), 1f, 0.5f);
		iTween.FadeTo(GameObject.Find("GUI"), 1f, 0.5f);
		yield return new WaitForEndOfFrame();
		iTween.FadeTo(GameObject.Find("GUI/CubeStats"), 0f, 0.01f);
		yield return new WaitForSeconds(0.25f);
		
		FlashingBox[] flBoxes = (FlashingBox[]) FindObjectsOfType(typeof(FlashingBox));
		
		//the robot now needs to be drawn by replacing the boxes...
		int maxValueFeet = 0;
		int maxValueBody = 0;
		int maxValueMace = 0;
		for(int i = 0; i < flBoxes.Length; i++) {
			switch(flBoxes[i].Section) {
			case FlashingBox.RobotSection.Body:
				maxValueBody++;
				break;
			case FlashingBox.RobotSection.Mace:
				maxValueMace++;
				break;
			case FlashingBox.RobotSection.Feet:
				maxValueFeet++;
				break;
			}
		}
		//each box is worth 10 points. So the stats are 'recalculated' to allow
		//a correct sum and indicate indeed how 'strong' a robot section is.
		maxValueFeet *= 10;
		maxValueBody *= 10;
		maxValueMace *= 10;
		for(int i = 0; i < flBoxes.Length; i++) {
			
			
			//similar to GeneratrBoxes() in BoxGenerator, the FriendlyBox objects
			//will be instantiated from the dismissed boxes
			Transform par = GameObject.Find("BoxGenerator").transform;
			flBoxes[i].RestoreDisposed();
			GameObject cube = (GameObject) Instantiate(sampleBoxPrefab);
			cube.GetComponent<FriendlyBoxPhysics>().SampleBox = true;
			cube.transform.parent = par;
			if(flBoxes[i].IsRound) {
				cube.GetComponent<MeshFilter>().mesh = flBoxes[i].Cylinder.GetComponent<MeshFilter>().sharedMesh;
				cube.transform.localScale = new Vector3 (1, 0.5f, 1);
				cube.transform.localRotation = Quaternion.Euler(90, 0, 0);
				cube.renderer.materials[0].mainTexture = (Texture2D) Resources.Load("Boxes/Textures/Body/marcoRedondo", typeof(Texture2D));
				cube.renderer.materials[1].mainTextureScale = new Vector2 (1,1);
				cube.renderer.materials[2].mainTextureScale = new Vector2 (1,1);
				cube.renderer.materials[3].mainTextureScale = new Vector2 (1,1);
			}
			cube.transform.position = flBoxes[i].transform.position;
			//depending on the section the flying block is from, we'll give the flying block
			//the character of that particular piece.
			switch(flBoxes[i].Section) {
			case FlashingBox.RobotSection.Body:
				cube.GetComponent<FriendlyBoxPhysics>().Strength = body.BoxesInfo[flBoxes[i].SectionPosition].Strength;
				cube.GetComponent<FriendlyBoxPhysics>().Speed = body.BoxesInfo[flBoxes[i].SectionPosition].Speed;
				cube.GetComponent<FriendlyBoxPhysics>().Constitution = body.BoxesInfo[flBoxes[i].SectionPosition].Constitution;
				yield return new WaitForEndOfFrame();
				cube.GetComponent<FriendlyBoxFace>().GenerateFace(body.BoxesInfo[flBoxes[i].SectionPosition].Eyes,
				                                                  body.BoxesInfo[flBoxes[i].SectionPosition].Mouth,
				                                                  body.BoxesInfo[flBoxes[i].SectionPosition].Accesory);
				GameObject.Find("GUI/BodyStats").GetComponent<SectionStats>().AddValue(
					body.BoxesInfo[flBoxes[i].SectionPosition].Strength,
					body.BoxesInfo[flBoxes[i].SectionPosition].Speed,
					body.BoxesInfo[flBoxes[i].SectionPosition].Constitution, maxValueBody);
				yield return new WaitForEndOfFrame();
				break;
			case FlashingBox.RobotSection.Mace:
				cube.GetComponent<FriendlyBoxPhysics>().Strength = mace.BoxesInfo[flBoxes[i].SectionPosition].Strength;
				cube.GetComponent<FriendlyBoxPhysics>().Speed = mace.BoxesInfo[flBoxes[i].SectionPosition].Speed;
				cube.GetComponent<FriendlyBoxPhysics>().Constitution = mace.BoxesInfo[flBoxes[i].SectionPosition].Constitution;
				yield return new WaitForEndOfFrame();
				cube.GetComponent<FriendlyBoxFace>().GenerateFace(mace.BoxesInfo[flBoxes[i].SectionPosition].Eyes,
				                                                  mace.BoxesInfo[flBoxes[i].SectionPosition].Mouth,
				                                                  mace.BoxesInfo[flBoxes[i].SectionPosition].Accesory);
				GameObject.Find("GUI/MaceStats").GetComponent<SectionStats>().AddValue(
					mace.BoxesInfo[flBoxes[i].SectionPosition].Strength,
					mace.BoxesInfo[flBoxes[i].SectionPosition].Speed,
					mace.BoxesInfo[flBoxes[i].SectionPosition].Constitution, maxValueMace);
				yield return new WaitForEndOfFrame();
				break;
			case FlashingBox.RobotSection.Feet:
				cube.GetComponent<FriendlyBoxPhysics>().Strength = legs.BoxesInfo[flBoxes[i].SectionPosition].Strength;
				cube.GetComponent<FriendlyBoxPhysics>().Speed = legs.BoxesInfo[flBoxes[i].SectionPosition].Speed;
				cube.GetComponent<FriendlyBoxPhysics>().Constitution = legs.BoxesInfo[flBoxes[i].SectionPosition].Constitution;
				yield return new WaitForEndOfFrame();
				cube.GetComponent<FriendlyBoxFace>().GenerateFace(legs.BoxesInfo[flBoxes[i].SectionPosition].Eyes,
				                                                  legs.BoxesInfo[flBoxes[i].SectionPosition].Mouth,
				                                                  legs.BoxesInfo[flBoxes[i].SectionPosition].Accesory);
				GameObject.Find("GUI/FeetStats").GetComponent<SectionStats>().AddValue(
					legs.BoxesInfo[flBoxes[i].SectionPosition].Strength,
					legs.BoxesInfo[flBoxes[i].SectionPosition].Speed,
					legs.BoxesInfo[flBoxes[i].SectionPosition].Constitution, maxValueFeet);
				yield return new WaitForEndOfFrame();
				break;
			}
		}
		// From here on the loaded robot is the "Robot" that SaveSlot tags and saves.
		robot.name = "Robot";
		slotToSave = slotNumber;
		
		

		GameObject.Find("LoadRobotQuestion").transform.position = new Vector3(0f, 0, -2f);
		iTween.FadeTo(GameObject.Find("LoadRobotQuestion"), 1f, 0.5f);
		yield return 0;
	}
	
	/// <summary>
	/// Dismisses the loading operation... again...
	/// </summary>
	internal IEnumerator DismissLoad() {
		iTween.FadeTo(GameObject.Find("LoadRobotQuestion"), 0f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("LoadRobotQuestion").transform.position = new Vector3(50f, 0, 0);
		iTween.FadeTo(GameObject.Find("GUI"), 0f, 0.5f);
		FriendlyBoxFace[] boxes = (FriendlyBoxFace[])FindObjectsOfType(typeof(FriendlyBoxFace));
		for(int i = 0; i < boxes.Length; i++) {
			iTween.FadeTo(boxes[i].gameObject, 0f, 0.5f);
		}
		string type = GameObject.Find("Robot").GetComponent<Robot>().RobotType;
		iTween.FadeTo(GameObject.Find("PlanosAzules/Lineas" + type), 0f, 0.5f);
		GameObject.Find("FlashingObjects" + type + "/Body").SetActiveRecursively(false);
		GameObject.Find("FlashingObjects" + type + "/Feet").SetActiveRecursively(false);
		GameObject.Find("FlashingObjects" + type + "/Mace").SetActiveRecursively(false);
		yield return new WaitForSeconds(0.5f);

		for(int i = 0; i < boxes.Length; i++) {
			Destroy(boxes[i].gameObject);
		}
		GameObject.Find("GUI/BodyStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		GameObject.Find("GUI/MaceStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		GameObject.Find("GUI/FeetStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		
		GameObject.Find("SaveLoadSlots").transform.position = new Vector3(0f, 0, 0);
		iTween.FadeTo(GameObject.Find("SaveLoadSlots"), 1f, 0.25f);
		currentCreatorState = CreatorStateEnum.LoadRobot;
		iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.25f);
	}

	/// <summary>
	/// Used by the back button in the auto robot state. It clears the preview and returns to type
	/// selection.
	/// </summary>
	internal IEnumerator DismissUse() {
		iTween.FadeTo(GameObject.Find("AutoRobotQuestion"), 0f, 0.5f);
		iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("AutoRobotQuestion").transform.position = new Vector3(50f, 0, 0);
		
		iTween.FadeTo(GameObject.Find("GUI"), 0f, 0.5f);
		FriendlyBoxFace[] boxes = (FriendlyBoxFace[])FindObjectsOfType(typeof(FriendlyBoxFace));
		for(int i = 0; i < boxes.Length; i++) {
			iTween.FadeTo(boxes[i].gameObject, 0f, 0.5f);
		}
		string type = GameObject.Find("Robot").GetComponent<Robot>().RobotType;
		iTween.FadeTo(GameObject.Find("PlanosAzules/Lineas" + type), 0f, 0.5f);
		GameObject.Find("FlashingObjects" + type + "/Body").SetActiveRecursively(false);
		GameObject.Find("FlashingObjects" + type + "/Feet").SetActiveRecursively(false);
		GameObject.Find("FlashingObjects" + type + "/Mace").SetActiveRecursively(false);
		yield return new WaitForSeconds(0.5f);
		
		
		for(int i = 0; i < boxes.Length; i++) {
			Destroy(boxes[i].gameObject);
		}
		GameObject.Find("GUI/BodyStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		GameObject.Find("GUI/MaceStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		GameObject.Find("GUI/FeetStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		
		
		
		GameObject.Find("RobotType").transform.position = new Vector3(0f, 0, -2f);
		iTween.FadeTo(GameObject.Find("RobotType"), 1f, 0.5f);
		currentCreatorState = CreatorStateEnum.SelectType;
		iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.5f);
		
	}
	
	/// <summary>
	/// Does the back button when the robot creator is active.
	/// </summary>
	internal IEnumerator DoCreatorBackButton() {
		//Initial state, the back button returns the user to the menu screen.
		if(currentCreatorState == CreatorStateEnum.Initial) {
			((MusicManager) FindObjectOfType(typeof(MusicManager))).EndClip();
			iTween.CameraFadeTo(1, 0.5f);
			yield return new WaitForSeconds(0.5f);
			// The object is destroyed after LoadLevel is called. DontDestroyOnLoad would otherwise
			// keep this manager alive past the title screen.
			Application.LoadLevel("TitleScreen");
			//this object is the one that is carrying players 1 and 2, so we must destroy it for a proper functioning.
			Destroy(this.gameObject);
		} else if(currentCreatorState == CreatorStateEnum.RobotOptions) {
			iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
			iTween.FadeTo(GameObject.Find("RobotOptions"), 0f, 0.25f);
			yield return new WaitForSeconds(0.25f);
			GameObject.Find("RobotOptions").transform.position = new Vector3(50f, 0, 0);
			currentCreatorState = CreatorStateEnum.Initial;
			GameObject.Find("RobotFace").transform.position = new Vector3(0f, 0, 0);
			iTween.FadeTo(GameObject.Find("RobotFace"), 1f, 0.5f);
			iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.5f);
		} else if(currentCreatorState == CreatorStateEnum.LoadRobot) {
			iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
			iTween.FadeTo(GameObject.Find("SaveLoadSlots"), 0f, 0.25f);
			yield return new WaitForSeconds(0.25f);
			GameObject.Find("SaveLoadSlots").transform.position = new Vector3(50f, 0, 0);
			iTween.FadeTo(GameObject.Find("RobotOptions"), 1f, 0.25f);
			GameObject.Find("RobotOptions").transform.position = new Vector3(0f, 0, -2f);
			currentCreatorState = CreatorStateEnum.RobotOptions;
			iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.25f);
		} else if(currentCreatorState == CreatorStateEnum.CreateRobot) {
			iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.5f);
			iTween.FadeTo(GameObject.Find("SkipButton"), 0f, 0.25f);
			iTween.FadeTo(GameObject.Find("GUI"), 0f, 0.5f);
			DraggableBoxFace[] boxes = (DraggableBoxFace[])FindObjectsOfType(typeof(DraggableBoxFace));
			for(int i = 0; i < boxes.Length; i++) {
				iTween.FadeTo(boxes[i].gameObject, 0f, 0.5f);
			}
			string type = GameObject.Find("Robot").GetComponent<Robot>().RobotType;
			iTween.FadeTo(GameObject.Find("PlanosAzules/Lineas" + type), 0f, 0.5f);
			GameObject.Find("FlashingObjects" + type + "/Body").SetActiveRecursively(false);
			GameObject.Find("FlashingObjects" + type + "/Feet").SetActiveRecursively(false);
			GameObject.Find("FlashingObjects" + type + "/Mace").SetActiveRecursively(false);
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < boxes.Length; i++) {
				Destroy(boxes[i].gameObject);
			}
			GameObject.Find("GUI/BodyStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
			GameObject.Find("GUI/MaceStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
			GameObject.Find("GUI/FeetStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
			
			GameObject.Find("RobotType").transform.position = new Vector3(0f, 0, -2f);
			iTween.FadeTo(GameObject.Find("RobotType"), 1f, 0.5f);
			currentCreatorState = CreatorStateEnum.SelectType;
			iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.5f);
		} else if(currentCreatorState == CreatorStateEnum.SelectType) {
			iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
			iTween.FadeTo(GameObject.Find("RobotType"), 0f, 0.25f);
			yield return new WaitForSeconds(0.25f);
			GameObject.Find("RobotType").transform.position = new Vector3(50f, 0, 0);
			iTween.FadeTo(GameObject.Find("RobotOptions"), 1f, 0.25f);
			GameObject.Find("RobotOptions").transform.position = new Vector3(0f, 0, -2f);
			currentCreatorState = CreatorStateEnum.RobotOptions;
			iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.25f);
		} else if(currentCreatorState == CreatorStateEnum.CreateAutoRobot) {
			yield return StartCoroutine(DismissUse());
		}
		yield return 0;
	}
	
	/// <summary>
	/// What a collision... this method simply skips a batch of boxes.
	/// Number of boxes are generated.
	/// </summary>
	internal IEnumerator SkipRobotCreatorBatch() {
		//There's a limit for skipping the initial batch.
		if(remainingCreatorSkips > 0) {
			remainingCreatorSkips--;
			DraggableBox[] boxes = (DraggableBox[])FindObjectsOfType(typeof(DraggableBox));
			for(int i = 0; i < boxes.Length; i++) {
				// The current batch is disposed before the new one is generated.
				boxes[i].DisposeBox();
			}
			
			GameObject.Find("BoxGenerator").GetComponent<BoxGenerator>().GenerateBoxes();
			GameObject.Find("SkipButton/SkipsValue").GetComponent<TextMesh>().text = remainingCreatorSkips.ToString();
			//When we reach the max times of skipping, we'll simply dismiss the button.
			if(remainingCreatorSkips == 0) {
				// A one second fade to hidden after the last skip is used.
				iTween.FadeTo(GameObject.Find("SkipButton"), 0f, 1f);
			}
		}
		yield return new WaitForSeconds(3);
		SkipButton sk =  (SkipButton) FindObjectOfType(typeof(SkipButton));
		sk.CanBeUsed = true;
	}
	
	/// <summary>
	/// Start the fight scene on the selected stage.
	/// </summary>
	internal IEnumerator StartStage(BackgroundTags stage) {
		if(!stageAlreadySelected) {
			((MusicManager) FindObjectOfType(typeof(MusicManager))).EndClip();
			stageAlreadySelected = true;
			iTween.CameraFadeTo(1, 0.5f);
			yield return new WaitForSeconds(0.5f);
			if(stage == BackgroundTags.Random) {
				// Random.Range with ints excludes the upper bound, so the result is a value from 0
				// to 3, cast to BackgroundTags.
				stageSelected = (BackgroundTags) Random.Range(0,4);
			} else {
				stageSelected = stage;
			}
			DontDestroyOnLoad(GameObject.Find("Robot1"));
			DontDestroyOnLoad(GameObject.Find("Robot2"));
			// Waits a further second after the fade before the Fight scene loads.
			yield return new WaitForSeconds(1);
			Application.LoadLevel("Fight");
		}
		yield return 0;
	}
	
	/// <summary>
	/// Makes another autorobot, regenerating it on the fly.
	/// </summary>
	internal IEnumerator RegenerateRobot() {
		iTween.FadeTo(GameObject.Find("AutoRobotQuestion"), 0f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("AutoRobotQuestion").transform.position = new Vector3(50f, 0, 0);
		
		// The previous automatic robot's sample cubes are faded and destroyed, and the counts
		// reset, before a new one is generated.
		FriendlyBoxPhysics[] boxes = (FriendlyBoxPhysics[])FindObjectsOfType(typeof(FriendlyBoxPhysics));
		for(int i = 0; i < boxes.Length; i++) {
			iTween.FadeTo(boxes[i].gameObject, 0f, 0.5f);
		}
		yield return new WaitForSeconds(0.5f);
		for(int i = 0; i < boxes.Length; i++) {
			Destroy(boxes[i].gameObject);
		}
		GameObject.Find("BoxGenerator").GetComponent<BoxGenerator>().CurrentCubeCount = 0;
		GameObject.Find("GUI/BodyStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		GameObject.Find("GUI/FeetStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		GameObject.Find("GUI/MaceStats").GetComponent<SectionStats>().SetValue(0, 0, 0, 1);
		yield return new WaitForSeconds(0.1f);
		
		string type = GameObject.Find("Robot").GetComponent<Robot>().RobotType;
		GameObject.Find("Robot").GetComponent<Robot>().GenerateRobotCubes(type);
		GameObject.Find("Robot").GetComponent<Robot>().CreateAutoRobot();
		
		BodyGenerator body =  GameObject.Find("Robot").GetComponentInChildren<BodyGenerator>();
		MaceGenerator mace = GameObject.Find("Robot").GetComponentInChildren<MaceGenerator>();
		FeetGenerator legs = GameObject.Find("Robot").GetComponentInChildren<FeetGenerator>();
		
		FlashingBox[] flBoxes = (FlashingBox[]) FindObjectsOfType(typeof(FlashingBox));
		
		//the robot now needs to be drawn by replacing the boxes...
		int maxValueFeet = 0;
		int maxValueBody = 0;
		int maxValueMace = 0;
		for(int i = 0; i < flBoxes.Length; i++) {
			switch(flBoxes[i].Section) {
			case FlashingBox.RobotSection.Body:
				maxValueBody++;
				break;
			case FlashingBox.RobotSection.Mace:
				maxValueMace++;
				break;
			case FlashingBox.RobotSection.Feet:
				maxValueFeet++;
				break;
			}
		}
		//each box is worth 10 points. So the stats are 'recalculated' to allow
		//a correct sum and indicate indeed how 'strong' a robot section is.
		maxValueFeet *= 10;
		maxValueBody *= 10;
		maxValueMace *= 10;
		for(int i = 0; i < flBoxes.Length; i++) {
			
			
			//similar to GeneratrBoxes() in BoxGenerator, the FriendlyBox objects
			//will be instantiated from the dismissed boxes
			Transform par = GameObject.Find("BoxGenerator").transform;
			flBoxes[i].RestoreDisposed();
			GameObject cube = (GameObject) Instantiate(sampleBoxPrefab);
			cube.GetComponent<FriendlyBoxPhysics>().SampleBox = true;
			cube.transform.parent = par;
			if(flBoxes[i].IsRound) {
				cube.GetComponent<MeshFilter>().mesh = flBoxes[i].Cylinder.GetComponent<MeshFilter>().sharedMesh;
				cube.transform.localScale = new Vector3 (1, 0.5f, 1);
				cube.transform.localRotation = Quaternion.Euler(90, 0, 0);
				cube.renderer.materials[0].mainTexture = (Texture2D) Resources.Load("Boxes/Textures/Body/marcoRedondo", typeof(Texture2D));
				cube.renderer.materials[1].mainTextureScale = new Vector2 (1,1);
				cube.renderer.materials[2].mainTextureScale = new Vector2 (1,1);
				cube.renderer.materials[3].mainTextureScale = new Vector2 (1,1);
			}
			cube.transform.position = flBoxes[i].transform.position;
			//depending on the section the flying block is from, we'll give the flying block
			//the character of that particular piece.
			switch(flBoxes[i].Section) {
			case FlashingBox.RobotSection.Body:
				cube.GetComponent<FriendlyBoxPhysics>().Strength = body.BoxesInfo[flBoxes[i].SectionPosition].Strength;
				cube.GetComponent<FriendlyBoxPhysics>().Speed = body.BoxesInfo[flBoxes[i].SectionPosition].Speed;
				cube.GetComponent<FriendlyBoxPhysics>().Constitution = body.BoxesInfo[flBoxes[i].SectionPosition].Constitution;
				yield return new WaitForEndOfFrame();
				cube.GetComponent<FriendlyBoxFace>().GenerateFace(body.BoxesInfo[flBoxes[i].SectionPosition].Eyes,
				                                                  body.BoxesInfo[flBoxes[i].SectionPosition].Mouth,
				                                                  body.BoxesInfo[flBoxes[i].SectionPosition].Accesory);
				GameObject.Find("GUI/BodyStats").GetComponent<SectionStats>().AddValue(
					body.BoxesInfo[flBoxes[i].SectionPosition].Strength,
					body.BoxesInfo[flBoxes[i].SectionPosition].Speed,
					body.BoxesInfo[flBoxes[i].SectionPosition].Constitution, maxValueBody);
				yield return new WaitForEndOfFrame();
				break;
			case FlashingBox.RobotSection.Mace:
				cube.GetComponent<FriendlyBoxPhysics>().Strength = mace.BoxesInfo[flBoxes[i].SectionPosition].Strength;
				cube.GetComponent<FriendlyBoxPhysics>().Speed = mace.BoxesInfo[flBoxes[i].SectionPosition].Speed;
				cube.GetComponent<FriendlyBoxPhysics>().Constitution = mace.BoxesInfo[flBoxes[i].SectionPosition].Constitution;
				yield return new WaitForEndOfFrame();
				cube.GetComponent<FriendlyBoxFace>().GenerateFace(mace.BoxesInfo[flBoxes[i].SectionPosition].Eyes,
				                                                  mace.BoxesInfo[flBoxes[i].SectionPosition].Mouth,
				                                                  mace.BoxesInfo[flBoxes[i].SectionPosition].Accesory);
				GameObject.Find("GUI/MaceStats").GetComponent<SectionStats>().AddValue(
					mace.BoxesInfo[flBoxes[i].SectionPosition].Strength,
					mace.BoxesInfo[flBoxes[i].SectionPosition].Speed,
					mace.BoxesInfo[flBoxes[i].SectionPosition].Constitution, maxValueMace);
				yield return new WaitForEndOfFrame();
				break;
			case FlashingBox.RobotSection.Feet:
				cube.GetComponent<FriendlyBoxPhysics>().Strength = legs.BoxesInfo[flBoxes[i].SectionPosition].Strength;
				cube.GetComponent<FriendlyBoxPhysics>().Speed = legs.BoxesInfo[flBoxes[i].SectionPosition].Speed;
				cube.GetComponent<FriendlyBoxPhysics>().Constitution = legs.BoxesInfo[flBoxes[i].SectionPosition].Constitution;
				yield return new WaitForEndOfFrame();
				cube.GetComponent<FriendlyBoxFace>().GenerateFace(legs.BoxesInfo[flBoxes[i].SectionPosition].Eyes,
				                                                  legs.BoxesInfo[flBoxes[i].SectionPosition].Mouth,
				                                                  legs.BoxesInfo[flBoxes[i].SectionPosition].Accesory);
				GameObject.Find("GUI/FeetStats").GetComponent<SectionStats>().AddValue(
					legs.BoxesInfo[flBoxes[i].SectionPosition].Strength,
					legs.BoxesInfo[flBoxes[i].SectionPosition].Speed,
					legs.BoxesInfo[flBoxes[i].SectionPosition].Constitution, maxValueFeet);
				yield return new WaitForEndOfFrame();
				break;
			}
		}

		GameObject.Find("AutoRobotQuestion").transform.position = new Vector3(0f, 0, -2f);
		iTween.FadeTo(GameObject.Find("AutoRobotQuestion"), 1f, 0.5f);
		yield return 0;
	}

	/// <summary>
	/// An small workaround, this method simply goes back to the robot option screen.
	/// Since you can arrive from different places to the robot options screen, this was
	/// made a coroutine over the target.
	/// If someone wants to invest some time making a command pattern and add this to it,
	/// gladly accepted :)
	/// </summary>
	internal IEnumerator RobotOptions() {
		iTween.FadeTo(GameObject.Find("BackButton"), 0f, 0.25f);
		iTween.FadeTo(GameObject.Find("RobotFace"), 0f, 0.25f);
		yield return new WaitForSeconds(0.25f);
		GameObject.Find("RobotFace").transform.position = new Vector3(50f, 0, 0);
		currentCreatorState = CreatorStateEnum.RobotOptions;
		GameObject.Find("RobotOptions").transform.position = new Vector3(0, 0, 0);
		iTween.FadeTo(GameObject.Find("RobotOptions"), 1f, 0.5f);
		iTween.FadeTo(GameObject.Find("BackButton"), 1f, 0.5f);
	}
}
