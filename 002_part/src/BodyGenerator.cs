/*
 * Builds a robot out of ten instances of one box prefab, placed in a layout chosen by robot type
 * ("A" or "B") and by side, and sets each box's stats from the matching entry in boxesInfo. Fill
 * boxesInfo first, through GenerateRandomValues or the setters, then call GenerateRobot, which
 * reads those entries. Each box is handed the box or boxes it is linked to through
 * GenerateBoxProperties. The sibling mace and feet generators are then triggered, full
 * constitution and faces are applied, and box 0 is detached from this object as the character box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BodyGenerator: MonoBehaviour{
	
	
	/// <summary>
	/// The prefab must carry FriendlyBoxPhysics, FriendlyBoxFace, LimitZRigidBody and a rigidbody,
	/// because every instance is configured through them; if it is left null, GenerateRobot builds
	/// nothing.
	/// </summary>
	[SerializeField]
	GameObject boxPrefab;
	[SerializeField]
	int robotFace;
	[SerializeField]
	FriendlyBoxInfo[] boxesInfo = new FriendlyBoxInfo[10];

	
	/// <summary>
	/// The named accessors are fixed slots in this array: Body1 to Body4 are 0 to 3, Player is 4,
	/// Body5 to Body8 are 5 to 8 and Head is 9.
	/// </summary>
	public FriendlyBoxInfo[] BoxesInfo{
		get{
			return boxesInfo;
		}set{
			boxesInfo = value;
		}
	}
	
	public FriendlyBoxInfo Player{
		get{
			return boxesInfo[4];
		}set{
			boxesInfo[4] = value;
		}
	}
	
	public FriendlyBoxInfo Body1{
		get{
			return boxesInfo[0];
		}set{
			boxesInfo[0] = value;
		}
	}
	
	public FriendlyBoxInfo Body2{
		get{
			return boxesInfo[1];
		}set{
			boxesInfo[1] = value;
		}
	}
	
	public FriendlyBoxInfo Body3{
		get{
			return boxesInfo[2];
		}set{
			boxesInfo[2] = value;
		}
	}
	
	public FriendlyBoxInfo Body4{
		get{
			return boxesInfo[3];
		}set{
			boxesInfo[3] = value;
		}
	}
	
	public FriendlyBoxInfo Body5{
		get{
			return boxesInfo[5];
		}set{
			boxesInfo[5] = value;
		}
	}
	
	public FriendlyBoxInfo Body6{
		get{
			return boxesInfo[6];
		}set{
			boxesInfo[6] = value;
		}
	}
	
	public FriendlyBoxInfo Body7{
		get{
			return boxesInfo[7];
		}set{
			boxesInfo[7] = value;
		}
	}
	
	public FriendlyBoxInfo Body8{
		get{
			return boxesInfo[8];
		}set{
			boxesInfo[8] = value;
		}
	}
	
	public FriendlyBoxInfo Head{
		get{
			return boxesInfo[9];
		}set{
			boxesInfo[9] = value;
		}
	}
	
	public int RobotFace{
		get{
			return robotFace;
		}set{
			robotFace = value;
		}
	}
	
	// Use this for initialization
	public void Start () {
		
	}
	
	/// <summary>
	/// The face is stored before the prefab check, so RobotFace holds the new value even when
	/// nothing is built.
	/// </summary>
	public void GenerateRobot(MaceSide side, string robotType, int robotFace){
		this.robotFace = robotFace;
		
		if(boxPrefab != null){
			GenerateBody(side,robotType);
		}
		
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	/// <summary>
	/// Matching is exact and case-sensitive, and any type other than "A" or "B" builds nothing.
	/// </summary>
	void GenerateBody(MaceSide side, string robotType){
		if(robotType=="A"){
			MakeBodyTypeA(side,robotType);
		}else if(robotType == "B"){
			MakeBodyTypeB(side,robotType);
		}
	}
	
	/// <summary>
	/// Type B lays its boxes in two rows, y 0 and y 1, mirrored by side: box 0 sits at x -1 on the
	/// left and at x 0 on the right, and box 1 at x -4 or x 3 on the upper row.
	/// </summary>
	void MakeBodyTypeB(MaceSide side, string type){
		List<GameObject> list = new List<GameObject>();
		
		if(side == MaceSide.Left){
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-1,0,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-4,1,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-3,1,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-2,1,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-2,0,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-1,1,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(0,1,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(0,0,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(1,0,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(1,1,0)), Quaternion.identity)as GameObject);
		}else{
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(0,0,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(3,1,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(2,1,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(1,1,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-2,0,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-1,0,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-1,1,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(0,1,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(1,0,0)), Quaternion.identity)as GameObject);
			list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-2,1,0)), Quaternion.identity)as GameObject);
		}
		
		
		// Each box is first given half of its constitution, using integer division, so 7 becomes 3
		// and 1 becomes 0. The full value is only restored after the mace and feet exist.
		for(int i =0; i < boxesInfo.Length;i++){
			
			list[i].GetComponent<FriendlyBoxPhysics>().Constitution = 0;
			list[i].GetComponent<FriendlyBoxPhysics>().Speed = 0;
			list[i].GetComponent<FriendlyBoxPhysics>().Strength = 0;
			
			list[i].GetComponent<FriendlyBoxPhysics>().Constitution = boxesInfo[i].Constitution/2;
			list[i].GetComponent<FriendlyBoxPhysics>().Speed = boxesInfo[i].Speed;
			list[i].GetComponent<FriendlyBoxPhysics>().Strength = boxesInfo[i].Strength;
			list[i].GetComponent<FriendlyBoxPhysics>().IsHinge = false;
				
			list[i].transform.parent = transform;
			list[i].rigidbody.useGravity = true;
			
			list[i].name = "Box"+ i;
			// The tag and layer are derived from this object's own tag and layer name with "Body"
			// appended, so a tag and a layer with those derived names must exist.
			list[i].tag = tag+"Body";
			
			list[i].layer = LayerMask.NameToLayer(LayerMask.LayerToName(gameObject.layer)+"Body");
			list[i].GetComponent<LimitZRigidBody>().FixedZPosition = 0.1f;
		}
		
		// Box 0 overrides the loop's values with constitution 0, speed 5 and strength 5. It gets
		// empty link arrays and the Character tag instead of the Body tag.
		list[0].GetComponent<FriendlyBoxPhysics>().Constitution = 0;
		list[0].GetComponent<FriendlyBoxPhysics>().Speed = 5;
		list[0].GetComponent<FriendlyBoxPhysics>().Strength = 5;
		list[0].rigidbody.useGravity = true;
		list[0].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[0],new GameObject[0]);
		list[0].tag = tag+"Character";
		// Each box after 0 receives the box or boxes it is linked to, plus the whole list. Boxes 1
		// and 2 chain the same way on both sides, while the rest differ: on the right, boxes 3 and
		// 7 point at each other and box 9 links to boxes 4 and 6.
		list[1].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[2]},list.ToArray());
		list[2].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[3]},list.ToArray());
		
		if(side == MaceSide.Right){
			list[3].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[7]},list.ToArray());
			list[4].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[5]},list.ToArray());
			list[5].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[6]},list.ToArray());
			list[6].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[7]},list.ToArray());
			list[7].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[3]},list.ToArray());
			list[8].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[3]},list.ToArray());
			list[9].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[4],list[6]},list.ToArray());
		}else{
			// On the left side, boxes 4 and 5 both link to box 3, the chain runs 6 to 5 and 8 to
			// 7, and box 9 links to boxes 6 and 8.
			list[3].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[7]},list.ToArray());	
			list[4].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[3]},list.ToArray());
			list[5].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[3]},list.ToArray());
			list[6].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[5]},list.ToArray());
			list[7].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[6]},list.ToArray());
			list[8].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[7]},list.ToArray());
			list[9].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[6],list[8]},list.ToArray());
		}
		
		// Uses transform.parent, so this object needs a parent; BoxMace and BoxFeet are looked up
		// among its children, and either one is skipped when absent.
		Transform mace = transform.parent.Find("BoxMace");
		if(mace!=null){
			mace.GetComponent<MaceGenerator>().GenerateMace(side, type);
		}
		
		Transform feet = transform.parent.Find("BoxFeet");
		if(feet!=null){
			feet.GetComponent<FeetGenerator>().GenerateFeet(side, type);		
		}
		
		// Starts at 1, so box 0 keeps constitution 0 and gets the player face below instead of a
		// generated one.
		for(int i = 1; i < boxesInfo.Length; i++){
			list[i].GetComponent<FriendlyBoxPhysics>().Constitution = boxesInfo[i].Constitution;
			list[i].GetComponent<FriendlyBoxFace>().GenerateFace(boxesInfo[i].Eyes,boxesInfo[i].Mouth,boxesInfo[i].Accesory);
		}
		
		list[0].GetComponent<FriendlyBoxFace>().GeneratePlayerFace(robotFace);
		// Unparenting lets box 0 move independently of this object, and renaming it "Box0" plus
		// this object's tag keeps its name distinct from the "BoxN" names of the boxes that stay
		// under this object.
		list[0].transform.parent = null;
		list[0].name = "Box0"+tag;
	}
	
	/// <summary>
	/// Type A is a 3 by 3 grid centred on box 0 with box 9 one cell above the top middle; the
	/// layout does not depend on side, which is only forwarded to the mace and feet.
	/// </summary>
	void MakeBodyTypeA(MaceSide side, string type){
		List<GameObject> list = new List<GameObject>();
		
		
		
		list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(0,0,0)), Quaternion.identity)as GameObject);
		list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-1,-1,0)), Quaternion.identity)as GameObject);
		list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(0,-1,0)), Quaternion.identity)as GameObject);
		list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(1,-1,0)), Quaternion.identity)as GameObject);
		list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-1,0,0)), Quaternion.identity)as GameObject);
		list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(1,0,0)), Quaternion.identity)as GameObject);
		list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(-1,1,0)), Quaternion.identity)as GameObject);
		list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(0,1,0)), Quaternion.identity)as GameObject);
		list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(1,1,0)), Quaternion.identity)as GameObject);
		list.Add (Instantiate(boxPrefab, transform.position+(new Vector3(0,2,0)), Quaternion.identity)as GameObject);
		
		
		for(int i =0; i < boxesInfo.Length;i++){
			
			list[i].GetComponent<FriendlyBoxPhysics>().Constitution = 0;
			list[i].GetComponent<FriendlyBoxPhysics>().Speed = 0;
			list[i].GetComponent<FriendlyBoxPhysics>().Strength = 0;
			
			// Unlike type B, the halved constitution is clamped to at least 1, so 1 stays 1 and 7
			// becomes 3.
			list[i].GetComponent<FriendlyBoxPhysics>().Constitution = Mathf.Max(1,boxesInfo[i].Constitution/2);
			list[i].GetComponent<FriendlyBoxPhysics>().Speed = boxesInfo[i].Speed;
			list[i].GetComponent<FriendlyBoxPhysics>().Strength = boxesInfo[i].Strength;
			list[i].GetComponent<FriendlyBoxPhysics>().IsHinge = false;
			
			list[i].transform.parent = transform;
			list[i].rigidbody.useGravity = true;
			
			list[i].name = "Box"+ i;
			list[i].tag = tag+"Body";
			
			list[i].layer = LayerMask.NameToLayer(LayerMask.LayerToName(gameObject.layer)+"Body");
			list[i].GetComponent<LimitZRigidBody>().FixedZPosition = 0.1f;
		}
		
		list[0].GetComponent<FriendlyBoxPhysics>().Constitution = 0;
		list[0].GetComponent<FriendlyBoxPhysics>().Speed = 5;
		list[0].GetComponent<FriendlyBoxPhysics>().Strength = 5;
		list[0].rigidbody.useGravity = true;
		list[0].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[0],new GameObject[0]);
		list[0].tag = tag+"Character";
		
		
		// The eight outer grid boxes form a closed ring, 1 to 2 to 3 to 5 to 8 to 7 to 6 to 4 and
		// back to 1, and box 9 links to box 7 below it.
		list[1].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[2]},list.ToArray());
		list[2].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[3]},list.ToArray());
		list[3].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[5]},list.ToArray());
		list[4].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[1]},list.ToArray());
		list[5].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[8]},list.ToArray());
		list[6].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[4]},list.ToArray());
		list[7].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[6]},list.ToArray());
		list[8].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[7]},list.ToArray());
		list[9].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] {list[7]},list.ToArray());
		
		Transform mace = transform.parent.Find("BoxMace");
		if(mace!=null){
			mace.GetComponent<MaceGenerator>().GenerateMace(side, type);
		}
		
		Transform feet = transform.parent.Find("BoxFeet");
		if(feet!=null){
			feet.GetComponent<FeetGenerator>().GenerateFeet(side, type);		
		}
		
		
		for(int i = 1; i < boxesInfo.Length; i++){
			// Constitution is assigned unclamped before GenerateFace, so an entry of 0 holds 0
			// during that call.
			list[i].GetComponent<FriendlyBoxPhysics>().Constitution = boxesInfo[i].Constitution;
			list[i].GetComponent<FriendlyBoxFace>().GenerateFace(boxesInfo[i].Eyes,boxesInfo[i].Mouth,boxesInfo[i].Accesory);
			// The full value once the faces are made, kept at 1 or more as while the parts were built.
			list[i].GetComponent<FriendlyBoxPhysics>().Constitution = Mathf.Max(1,boxesInfo[i].Constitution);
		}

		// Same tail as type B: box 0 gets the player face, leaves this transform and is renamed.
		list[0].GetComponent<FriendlyBoxFace>().GeneratePlayerFace(robotFace);
		list[0].transform.parent = null;
		list[0].name = "Box0"+tag;
	}
	
	/// <summary>
	/// A difficulty of -1 selects the random mode with stats from 4 to 10. Otherwise the lower
	/// bound is 1 plus twice (difficulty + 1), with an exclusive upper bound of 11: difficulty 0
	/// gives 3 to 10, and difficulty 2 gives 7 to 10.
	/// </summary>
	internal void GenerateRandomValues(int difficulty){
		bool isRandom=false;
		if(difficulty == -1){
			isRandom = true;
		}
		difficulty++;
		for(int i = 0; i < boxesInfo.Length; i++){
			boxesInfo[i].Constitution = 0;
			boxesInfo[i].Speed = 0;
			boxesInfo[i].Strength = 0;
			
			if(isRandom){
				boxesInfo[i].Constitution = Mathf.Max(UnityEngine.Random.Range(4,11),1);
				boxesInfo[i].Speed = Mathf.Max(UnityEngine.Random.Range(4,11),1);
				boxesInfo[i].Strength = Mathf.Max(UnityEngine.Random.Range(4,11),1);
			}else{
				boxesInfo[i].Constitution = Mathf.Max(UnityEngine.Random.Range(1+(difficulty*2),11),1);
				boxesInfo[i].Speed = Mathf.Max(UnityEngine.Random.Range(1+(difficulty*2),11),1);
				boxesInfo[i].Strength = Mathf.Max(UnityEngine.Random.Range(1+(difficulty*2),11),1);
			}
			
			// Integer Random.Range excludes its maximum, so Eyes is 1 to 8, Mouth 1 to 11, and
			// Accesory is 1 to 7 on about half the draws and -1 otherwise.
			boxesInfo[i].Eyes = UnityEngine.Random.Range(1,9);
   	   boxesInfo[i].Mouth = UnityEngine.Random.Range(1,12);
			
			
			if(UnityEngine.Random.value > 0.5f){
				boxesInfo[i].Accesory = UnityEngine.Random.Range(1,8);
			}else{
				boxesInfo[i].Accesory = -1;
			}
			
		}
		
		
		
		
	}
	
}
