/*
 * Keeps settings and robot designs in PlayerPrefs. Awake loads the language, music and sound
 * settings with defaults of "EN", on and on. On the first run it writes those defaults back
 * through the Save methods, which also update LocaleManager and MusicManager. SaveRobotInfo
 * flattens the body, mace and feet parts of a robot into six parallel int arrays each, and
 * LoadRobotInfo rebuilds a new robotPrefab instance from them. Keys join a field name and the slot
 * number; for example, slot 2 body strength is "RobotBodySTR2".
 */
using UnityEngine;

public class SaveManager : MonoBehaviour {
	
	// Variables
		[SerializeField] private GameObject robotPrefab;
		
		/// <summary>
		/// Stays empty until Awake loads the stored value.
		/// </summary>
		private string language = string.Empty;
		public string Language {
			get { return language; }
			set { language = value; }
		}
	
		private bool musicOn = true;
		public bool MusicOn {
			get { return musicOn; }
			set { musicOn = value; }
		}
		
		private bool soundOn = true;
		public bool SoundOn {
			get { return soundOn; }
			set { soundOn = value; }
		}
		
	// Use this for initialization
	public void Awake () 
	{
		bool firstTime = false;
		
		// Only the "Language" key marks a first run, so a stored language with missing music or
		// sound keys still counts as a later run.
		if( !PlayerPrefs.HasKey("Language") ) 
		{
			firstTime = true;
		}
			
		language = PlayerPrefs.GetString("Language", "EN");
		// Any nonzero stored value means on, and a missing key defaults to 1.
		musicOn = (PlayerPrefs.GetInt("MusicOn",1) != 0);
		soundOn = (PlayerPrefs.GetInt("SoundOn",1) != 0);
		
		
		
		// This needs a LocaleManager on this object and a MusicManager in the scene, because
		// SaveLanguage and SaveMusic both use them.
		if( firstTime ) {
			SaveMusic(true);
			SaveSound(true);
			SaveLanguage("EN");
		}
	}
	
	public void Update () 
	{
	}
	
	
	/// <summary>
	/// The parameter shadows the field, hence this.language. The new locale is pushed straight to
	/// the LocaleManager on this object.
	/// </summary>
	public void SaveLanguage( string language ) {
		this.language = language;
		PlayerPrefs.SetString("Language", language);
		GetComponent<LocaleManager>().CurrentLocale = this.language;
	}
	
	/// <summary>
	/// Stores 1 or 0. Turning music on also starts the title clip with 0.4 as its second argument,
	/// and turning it off ends the current clip.
	/// </summary>
	public void SaveMusic( bool music ) {
		musicOn = music;
		
		if( music == true ) {
			PlayerPrefs.SetInt("MusicOn",1);
			((MusicManager)FindObjectOfType(typeof(MusicManager))).StartClip(((MusicManager)FindObjectOfType(typeof(MusicManager))).clipTitleScreen, 0.4f);
		} else {
			((MusicManager)FindObjectOfType(typeof(MusicManager))).EndClip();
			PlayerPrefs.SetInt("MusicOn",0);
		}
	}
	
	/// <summary>
	/// Stores 1 or 0; unlike SaveMusic, it starts or stops nothing.
	/// </summary>
	public void SaveSound( bool sound ) {
		soundOn = sound;
		
		if( sound == true ) {
			PlayerPrefs.SetInt("SoundOn",1);
		} else {
			PlayerPrefs.SetInt("SoundOn",0);
		}
	}
	
// ------------------------------------------------------------------

	public void SaveRobotInfo(Robot rob, int slotNumber) {
		// The stored name is always "Robot" plus the slot number, not the robot's own name.
		// LoadRobotInfo treats the presence of this key as proof the slot exists.
		PlayerPrefs.SetString("RobotName"+slotNumber, "Robot"+slotNumber);
		PlayerPrefs.SetString("RobotType"+slotNumber, rob.RobotType);
		
		// The part objects are found by child name here, while LoadRobotInfo finds them by
		// component type.
		BodyGenerator body = rob.transform.Find("BoxBody").GetComponent<BodyGenerator>();
		MaceGenerator mace = rob.transform.Find("BoxMace").GetComponent<MaceGenerator>();
		FeetGenerator feet = rob.transform.Find("BoxFeet").GetComponent<FeetGenerator>();
		
		// BODY
		int[] STRarray = new int[ body.BoxesInfo.Length ];
		// The six arrays run in parallel, with index i holding the fields of box i.
		int[] SPDarray = new int[ body.BoxesInfo.Length ];
		int[] CONarray = new int[ body.BoxesInfo.Length ];
		int[] MOUTHarray = new int[ body.BoxesInfo.Length ];
		int[] EYESarray = new int[ body.BoxesInfo.Length ];
		int[] ACCarray = new int[ body.BoxesInfo.Length ];
		
		for( int i = 0; i < body.BoxesInfo.Length; i++ ) {
			STRarray[i] = body.BoxesInfo[i].Strength;
			SPDarray[i] = body.BoxesInfo[i].Speed;
			CONarray[i] = body.BoxesInfo[i].Constitution;
			MOUTHarray[i] = body.BoxesInfo[i].Mouth;
			EYESarray[i] = body.BoxesInfo[i].Eyes;
			ACCarray[i] = body.BoxesInfo[i].Accesory;
		}
		
		PlayerPrefsX.SetIntArray("RobotBodySTR"+slotNumber, STRarray);
		PlayerPrefsX.SetIntArray("RobotBodySPD"+slotNumber, SPDarray);
		PlayerPrefsX.SetIntArray("RobotBodyCON"+slotNumber, CONarray);
		PlayerPrefsX.SetIntArray("RobotBodyMouth"+slotNumber, MOUTHarray);
		PlayerPrefsX.SetIntArray("RobotBodyEyes"+slotNumber, EYESarray);
		PlayerPrefsX.SetIntArray("RobotBodyAccesory"+slotNumber, ACCarray);
		
		
		
		
		// MACE
		STRarray = new int[ mace.BoxesInfo.Length ];
		SPDarray = new int[ mace.BoxesInfo.Length ];
		CONarray = new int[ mace.BoxesInfo.Length ];
		MOUTHarray = new int[ mace.BoxesInfo.Length ];
		EYESarray = new int[ mace.BoxesInfo.Length ];
		ACCarray = new int[ mace.BoxesInfo.Length ];
		
		for( int i = 0; i < mace.BoxesInfo.Length; i++ ) {
			STRarray[i] = mace.BoxesInfo[i].Strength;
			SPDarray[i] = mace.BoxesInfo[i].Speed;
			CONarray[i] = mace.BoxesInfo[i].Constitution;
			MOUTHarray[i] = mace.BoxesInfo[i].Mouth;
			EYESarray[i] = mace.BoxesInfo[i].Eyes;
			ACCarray[i] = mace.BoxesInfo[i].Accesory;
		}
		
		PlayerPrefsX.SetIntArray("RobotMaceSTR"+slotNumber, STRarray);
		PlayerPrefsX.SetIntArray("RobotMaceSPD"+slotNumber, SPDarray);
		PlayerPrefsX.SetIntArray("RobotMaceCON"+slotNumber, CONarray);
		PlayerPrefsX.SetIntArray("RobotMaceMouth"+slotNumber, MOUTHarray);
		PlayerPrefsX.SetIntArray("RobotMaceEyes"+slotNumber, EYESarray);
		PlayerPrefsX.SetIntArray("RobotMaceAccesory"+slotNumber, ACCarray);
		
		
		// FEET
		STRarray = new int[ feet.BoxesInfo.Length ];
		SPDarray = new int[ feet.BoxesInfo.Length ];
		CONarray = new int[ feet.BoxesInfo.Length ];
		MOUTHarray = new int[ feet.BoxesInfo.Length ];
		EYESarray = new int[ feet.BoxesInfo.Length ];
		ACCarray = new int[ feet.BoxesInfo.Length ];
		
		for( int i = 0; i < feet.BoxesInfo.Length; i++ ) {
			STRarray[i] = feet.BoxesInfo[i].Strength;
			SPDarray[i] = feet.BoxesInfo[i].Speed;
			CONarray[i] = feet.BoxesInfo[i].Constitution;
			MOUTHarray[i] = feet.BoxesInfo[i].Mouth;
			EYESarray[i] = feet.BoxesInfo[i].Eyes;
			ACCarray[i] = feet.BoxesInfo[i].Accesory;
		}
		
		// Feet data is stored under "RobotLegs" keys, and LoadRobotInfo reads the same keys.
		PlayerPrefsX.SetIntArray("RobotLegsSTR"+slotNumber, STRarray);
		PlayerPrefsX.SetIntArray("RobotLegsSPD"+slotNumber, SPDarray);
		PlayerPrefsX.SetIntArray("RobotLegsCON"+slotNumber, CONarray);
		PlayerPrefsX.SetIntArray("RobotLegsMouth"+slotNumber, MOUTHarray);
		PlayerPrefsX.SetIntArray("RobotLegsEyes"+slotNumber, EYESarray);
		PlayerPrefsX.SetIntArray("RobotLegsAccesory"+slotNumber, ACCarray);
		
	}
	
	/// <summary>
	/// Returns null when no prefab is set or the slot was never saved. Otherwise it returns a new
	/// instance, so the caller owns it and must destroy it. In each part, the STR array length sets
	/// the box count, and the other five arrays must be at least that long.
	/// </summary>
	public GameObject LoadRobotInfo(int slotNumber) {
		
		if( robotPrefab == null ) {
			return null;
		}
		
		if( !PlayerPrefs.HasKey("RobotName"+slotNumber) ) {
			return null;
		}
		
		GameObject rob = (GameObject) Instantiate(robotPrefab);
		rob.GetComponent<Robot>().RobotName = PlayerPrefs.GetString("RobotName"+slotNumber);
		rob.GetComponent<Robot>().RobotType = PlayerPrefs.GetString("RobotType"+slotNumber);
		
		BodyGenerator body = rob.GetComponentInChildren<BodyGenerator>();
		MaceGenerator mace = rob.GetComponentInChildren<MaceGenerator>();
		FeetGenerator feet = rob.GetComponentInChildren<FeetGenerator>();
		
		// BODY
		int[] STRarray = PlayerPrefsX.GetIntArray("RobotBodySTR"+slotNumber);
		int[] SPDarray = PlayerPrefsX.GetIntArray("RobotBodySPD"+slotNumber);
		int[] CONarray = PlayerPrefsX.GetIntArray("RobotBodyCON"+slotNumber);
		int[] MOUTHarray = PlayerPrefsX.GetIntArray("RobotBodyMouth"+slotNumber);
		int[] EYESarray = PlayerPrefsX.GetIntArray("RobotBodyEyes"+slotNumber);
		int[] ACCarray = PlayerPrefsX.GetIntArray("RobotBodyAccesory"+slotNumber);
		// Replaces the part's array entirely, so any boxes the prefab already had are discarded.
		body.BoxesInfo = new FriendlyBoxInfo[STRarray.Length];
		
		for( int i = 0; i < STRarray.Length; i++ ) {
			
			rob.GetComponentInChildren<BodyGenerator>().BoxesInfo[i] = new FriendlyBoxInfo();
			rob.GetComponentInChildren<BodyGenerator>().BoxesInfo[i].Strength = STRarray[i];
			rob.GetComponentInChildren<BodyGenerator>().BoxesInfo[i].Speed = SPDarray[i];
			rob.GetComponentInChildren<BodyGenerator>().BoxesInfo[i].Constitution = CONarray[i];
			rob.GetComponentInChildren<BodyGenerator>().BoxesInfo[i].Mouth = MOUTHarray[i];
			rob.GetComponentInChildren<BodyGenerator>().BoxesInfo[i].Eyes = EYESarray[i];
			rob.GetComponentInChildren<BodyGenerator>().BoxesInfo[i].Accesory = ACCarray[i];
		}
		
		// MACE
		STRarray = PlayerPrefsX.GetIntArray("RobotMaceSTR"+slotNumber);
		SPDarray = PlayerPrefsX.GetIntArray("RobotMaceSPD"+slotNumber);
		CONarray = PlayerPrefsX.GetIntArray("RobotMaceCON"+slotNumber);
		MOUTHarray = PlayerPrefsX.GetIntArray("RobotMaceMouth"+slotNumber);
		EYESarray = PlayerPrefsX.GetIntArray("RobotMaceEyes"+slotNumber);
		ACCarray = PlayerPrefsX.GetIntArray("RobotMaceAccesory"+slotNumber);
		mace.BoxesInfo = new FriendlyBoxInfo[STRarray.Length];
		
		for( int i = 0; i < STRarray.Length; i++ ) {
			rob.GetComponentInChildren<MaceGenerator>().BoxesInfo[i] = new FriendlyBoxInfo();
			rob.GetComponentInChildren<MaceGenerator>().BoxesInfo[i].Strength = STRarray[i];
			rob.GetComponentInChildren<MaceGenerator>().BoxesInfo[i].Speed = SPDarray[i];
			rob.GetComponentInChildren<MaceGenerator>().BoxesInfo[i].Constitution = CONarray[i];
			rob.GetComponentInChildren<MaceGenerator>().BoxesInfo[i].Mouth = MOUTHarray[i];
			rob.GetComponentInChildren<MaceGenerator>().BoxesInfo[i].Eyes = EYESarray[i];
			rob.GetComponentInChildren<MaceGenerator>().BoxesInfo[i].Accesory = ACCarray[i];
		}
		
		// FEET
		STRarray = PlayerPrefsX.GetIntArray("RobotLegsSTR"+slotNumber);
		SPDarray = PlayerPrefsX.GetIntArray("RobotLegsSPD"+slotNumber);
		CONarray = PlayerPrefsX.GetIntArray("RobotLegsCON"+slotNumber);
		MOUTHarray = PlayerPrefsX.GetIntArray("RobotLegsMouth"+slotNumber);
		EYESarray = PlayerPrefsX.GetIntArray("RobotLegsEyes"+slotNumber);
		ACCarray = PlayerPrefsX.GetIntArray("RobotLegsAccesory"+slotNumber);
		feet.BoxesInfo = new FriendlyBoxInfo[STRarray.Length];
		
		for( int i = 0; i < STRarray.Length; i++ ) {
			rob.GetComponentInChildren<FeetGenerator>().BoxesInfo[i] = new FriendlyBoxInfo();
			rob.GetComponentInChildren<FeetGenerator>().BoxesInfo[i].Strength = STRarray[i];
			rob.GetComponentInChildren<FeetGenerator>().BoxesInfo[i].Speed = SPDarray[i];
			rob.GetComponentInChildren<FeetGenerator>().BoxesInfo[i].Constitution = CONarray[i];
			rob.GetComponentInChildren<FeetGenerator>().BoxesInfo[i].Mouth = MOUTHarray[i];
			rob.GetComponentInChildren<FeetGenerator>().BoxesInfo[i].Eyes = EYESarray[i];
			rob.GetComponentInChildren<FeetGenerator>().BoxesInfo[i].Accesory = ACCarray[i];
		}
		
		
		return rob;
		
	}
	
// ------------------------------------------------------------------
	
	public void SaveArcadeLevel( int arcadeLevel ) {
		// Writes immediately, with no in-memory copy kept on this component.
		PlayerPrefs.SetInt("ArcadeLevel", arcadeLevel);
	}
	
	public void SaveArcadeRobotFace( int arcadeRobotFace ) {
		PlayerPrefs.SetInt("ArcadeRobotFace", arcadeRobotFace);
	}
}
