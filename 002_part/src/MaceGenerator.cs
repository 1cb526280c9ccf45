/*
 * Builds a mace out of box prefabs as children of this object, copies each box's stats, face, tag
 * and layer from boxesInfo, links each box to its neighbours through
 * FriendlyBoxPhysics.GenerateBoxProperties, and keeps box 0 as the hinge. Each physics step the
 * mace root is pinned just above one box of the sibling BoxBody, and a buffered swing key press
 * from an allowed player reverses the hinge motor. GenerateRandomValues fills boxesInfo, and it
 * has to run before GenerateMace if random stats are wanted. boxesInfo must hold filled entries
 * and no more than the boxes the chosen layout spawns, since the loops run to boxesInfo.Length and
 * index the spawned list.
 */
using UnityEngine;
using System.Collections.Generic;

/**
	<summary>
		Class that generates Mace body with all its attributes.
	</summary>
**/
public class MaceGenerator : MonoBehaviour
{
    [SerializeField]
    private GameObject boxPrefab;
    [SerializeField]
    private FriendlyBoxInfo[] boxesInfo = new FriendlyBoxInfo[9];
    [SerializeField]
    private bool canControlPlayer1;
    [SerializeField]
    private bool canControlPlayer2;

    /// <summary>
    /// The box of the sibling BoxBody that the mace root follows; it stays null until a mace is
    /// generated, so FixedUpdate does not move the root before then.
    /// </summary>
    private GameObject connectedBox;
    /// <summary>
    /// Box 0 of the last generated mace, whose motor the swing keys reverse; the Unity null check
    /// skips swings before generation.
    /// </summary>
    private GameObject hingeBox;
    /// <summary>
    /// Presses latched by Update and consumed by the next FixedUpdate.
    /// </summary>
    private bool swingPlayer1;
    private bool swingPlayer2;

    public FriendlyBoxInfo[] BoxesInfo { get { return boxesInfo; } set { boxesInfo = value; } }

    //Accessors of Hinging box.
    public FriendlyBoxInfo Hinge { get { return boxesInfo[0]; } set { boxesInfo[0] = value; } }

    //Accessors of Handle boxes.
    public FriendlyBoxInfo Handle1 { get { return boxesInfo[1]; } set { boxesInfo[1] = value; } }
    public FriendlyBoxInfo Handle2 { get { return boxesInfo[2]; } set { boxesInfo[2] = value; } }

    //Accessors of Body boxes.
    public FriendlyBoxInfo Body1 { get { return boxesInfo[3]; } set { boxesInfo[3] = value; } }
    public FriendlyBoxInfo Body2 { get { return boxesInfo[4]; } set { boxesInfo[4] = value; } }
    public FriendlyBoxInfo Body3 { get { return boxesInfo[5]; } set { boxesInfo[5] = value; } }
    public FriendlyBoxInfo Body4 { get { return boxesInfo[6]; } set { boxesInfo[6] = value; } }
    /// <summary>
    /// Slots 7 and 8 exist only in a 9-entry array, so with a 7-entry array, which is all
    /// GenerateMaceTypeB spawns boxes for, Body5 and Body6 throw IndexOutOfRangeException.
    /// </summary>
    public FriendlyBoxInfo Body5 { get { return boxesInfo[7]; } set { boxesInfo[7] = value; } }
    public FriendlyBoxInfo Body6 { get { return boxesInfo[8]; } set { boxesInfo[8] = value; } }

    /// <summary>
    /// The two flags gate the two swing keys independently, so both may be true and both keys then
    /// act on the same hinge.
    /// </summary>
    public bool CanControlPlayer1 { get { return canControlPlayer1; } set { canControlPlayer1 = value; } }
    public bool CanControlPlayer2 { get { return canControlPlayer2; } set { canControlPlayer2 = value; } }

	public void Start()
	{

	}

    public void Update()
    {
        // The |= keeps a press set until FixedUpdate clears it, and a press made while timeScale
        // is 0 is dropped rather than queued for after the pause.
        swingPlayer1 |= Input.GetKeyDown(KeyCode.Space) && Time.timeScale > 0.0f;
        swingPlayer2 |= Input.GetKeyDown(KeyCode.RightControl) && Time.timeScale > 0.0f;
    }
	
	public void FixedUpdate()
	{
        if (connectedBox != null)
        {
            // The root takes the followed box's x and its y plus 0.25 and keeps its own z, and the
            // spawned boxes are its children, so the whole mace moves with it.
            transform.position = new Vector3(connectedBox.transform.position.x, connectedBox.transform.position.y + 0.25f, transform.position.z);   
        }

        // GetKeyDown is true only for the frame of the press, which may have no physics step or
        // several, so Update keeps a press (none while paused) for the next step to take here.
        bool swing1 = swingPlayer1, swing2 = swingPlayer2;
        // Both flags are cleared even when control is off, so a press made while disabled does not
        // fire later once control is enabled.
        swingPlayer1 = swingPlayer2 = false;
        // If both players are allowed and both press before the same step, the motor is reversed
        // twice and ends up unchanged.
        if (CanControlPlayer1 && swing1 && hingeBox)
        {
            hingeBox.GetComponent<FriendlyBoxPhysics>().ChangeMotorDirection();
        }

        if (CanControlPlayer2 && swing2 && hingeBox)
        {
            hingeBox.GetComponent<FriendlyBoxPhysics>().ChangeMotorDirection();
        }
	}

    /// <summary>
    /// Any value other than "A", null included, builds type B.
    /// </summary>
    public void GenerateMace(MaceSide side, string type)
    {
        if (type == "A")
        {
            GenerateMaceTypeA(side);
        }
        else
        {
            GenerateMaceTypeB(side);
        }
    }

    private void GenerateMaceTypeB(MaceSide side)
    {
        List<GameObject> go_BoxList = new List<GameObject>();

        // Type B has 7 boxes: the hinge at y 0.5 and two rows of three (x -1, 0, 1) at y 1.5 and
        // 2.5.
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(-1, 1.5f, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(0, 1.5f, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(1, 1.5f, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(-1, 2.5f, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(0, 2.5f, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(1, 2.5f, 0.0f), Quaternion.identity));

        //Assign to every box its corresponding attributes.
        for(int i = 0; i < boxesInfo.Length; i++)
        {
            go_BoxList[i].GetComponent<FriendlyBoxPhysics>().Constitution = boxesInfo[i].Constitution;
            go_BoxList[i].GetComponent<FriendlyBoxPhysics>().Speed = boxesInfo[i].Speed;
            go_BoxList[i].GetComponent<FriendlyBoxPhysics>().Strength = boxesInfo[i].Strength;
            go_BoxList[i].GetComponent<FriendlyBoxPhysics>().IsHinge = false;
            go_BoxList[i].transform.parent = this.transform;
            go_BoxList[i].name = "Box" + i;
            go_BoxList[i].tag = this.tag + "Mace";
            // Tag and layer are derived from this object's own by appending "Mace", so a layer
            // named X puts every box on layer XMace.
            go_BoxList[i].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "Mace");
        }

        //Instantiate hinge.
        go_BoxList[0].GetComponent<FriendlyBoxPhysics>().IsHinge = true;
        // Links are made only after every box has its attributes, since each call receives the
        // whole box array as well as the box or boxes it links to; here the hinge links to box 1.
        go_BoxList[0].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[1] }, go_BoxList.ToArray()); //0 Hinge
        hingeBox = go_BoxList[0];

        //Generate relations on each one of the boxes of the mace.
        go_BoxList[1].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[2] }, go_BoxList.ToArray()); //1
        // Type B links are 1→2, 2→0, 3→2, 4→1 and 5, 5→2 and 6→3 and 5, so boxes 0, 1 and 2 form a
        // loop.
        go_BoxList[2].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[0] }, go_BoxList.ToArray()); //2
        go_BoxList[3].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[2] }, go_BoxList.ToArray()); //3
        go_BoxList[4].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[1], go_BoxList[5] }, go_BoxList.ToArray()); //4
        go_BoxList[5].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[2] }, go_BoxList.ToArray()); //5
        go_BoxList[6].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[3], go_BoxList[5] }, go_BoxList.ToArray()); //6

        //Generate the faces of every box.
        for(int i = 0; i < boxesInfo.Length; i++)
        {
            go_BoxList[i].GetComponent<FriendlyBoxFace>().GenerateFace(boxesInfo[i].Eyes, boxesInfo[i].Mouth, boxesInfo[i].Accesory);
        }

        // Type B always follows Box1 of BoxBody, whatever the side; if the parent has no such
        // child, Find returns null and .gameObject throws.
        connectedBox = transform.parent.Find("BoxBody/Box1").gameObject;
    }

    private void GenerateMaceTypeA(MaceSide side)
    {
        List<GameObject> go_BoxList = new List<GameObject>();

        // Type A has 9 boxes: the hinge at the origin, a column at y 1 and 2, then two rows of
        // three (x -1, 0, 1) at y 3 and 4.
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(0, 0f, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(0, 1f, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(0, 2f, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(-1, 3f, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(0, 3f, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(1, 3f, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(-1, 4, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(0, 4, 0.0f), Quaternion.identity));
        go_BoxList.Add((GameObject)Instantiate(boxPrefab, transform.position + new Vector3(1, 4, 0.0f), Quaternion.identity));

        //Assign to every box its corresponding attributes.
        for (int i = 0; i < boxesInfo.Length; i++)
        {
            go_BoxList[i].GetComponent<FriendlyBoxPhysics>().Constitution = boxesInfo[i].Constitution;
            go_BoxList[i].GetComponent<FriendlyBoxPhysics>().Speed = boxesInfo[i].Speed;
            go_BoxList[i].GetComponent<FriendlyBoxPhysics>().Strength = boxesInfo[i].Strength;
            go_BoxList[i].GetComponent<FriendlyBoxPhysics>().IsHinge = false;
            go_BoxList[i].transform.parent = this.transform;
            go_BoxList[i].name = "Box" + i;
            go_BoxList[i].tag = this.tag + "Mace";
            go_BoxList[i].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "Mace");
        }

        //Instantiate hinge.
        go_BoxList[0].GetComponent<FriendlyBoxPhysics>().IsHinge = true;
        go_BoxList[0].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[1] }, go_BoxList.ToArray()); //0 Hinge
        hingeBox = go_BoxList[0];

        //Generate relations on each one of the boxes of the mace.
        go_BoxList[1].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[0] }, go_BoxList.ToArray()); //1
        go_BoxList[2].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[1] }, go_BoxList.ToArray()); //2
        go_BoxList[3].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[4] }, go_BoxList.ToArray()); //3
        go_BoxList[4].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[2] }, go_BoxList.ToArray()); //4
        go_BoxList[5].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[4] }, go_BoxList.ToArray()); //5
        go_BoxList[6].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[3], go_BoxList[7] }, go_BoxList.ToArray()); //6
        go_BoxList[7].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[4] }, go_BoxList.ToArray()); //7
        go_BoxList[8].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { go_BoxList[5], go_BoxList[7] }, go_BoxList.ToArray()); //8

        //Generate the faces of every box.
        for (int i = 0; i < boxesInfo.Length; i++)
        {
            go_BoxList[i].GetComponent<FriendlyBoxFace>().GenerateFace(boxesInfo[i].Eyes, boxesInfo[i].Mouth, boxesInfo[i].Accesory);
        }

        // Right follows Box8 of BoxBody, and every other side value follows Box6.
        if (side == MaceSide.Right)
        {
            connectedBox = transform.parent.Find("BoxBody/Box8").gameObject;
        }
        else
        {
            connectedBox = transform.parent.Find("BoxBody/Box6").gameObject;
        }

    }

    /**
        <summary>
            Generate random values for the AI.
            It also generates all boxes atribbutes.
        </summary>
    **/
    internal void GenerateRandomValues(int difficulty)
    {
        // The lower bound becomes 1 + 2·(difficulty + 1), and the integer Random.Range excludes
        // 11. With difficulty -1 stats fall in 1..10, with 0 in 3..10, and with 3 in 9..10.
        difficulty++;
        for (int i = 0; i < boxesInfo.Length; i++)
        {
            // The Max with 1 only matters when the lower bound drops below 1: difficulty -2 gives
            // a range of -1..10, and -1 or 0 become 1.
            boxesInfo[i].Constitution = Mathf.Max(Random.Range(1 + difficulty * 2, 11), 1);
            boxesInfo[i].Speed = Mathf.Max(Random.Range(1 + difficulty * 2, 11), 1);
            boxesInfo[i].Strength = Mathf.Max(Random.Range(1 + difficulty * 2, 11), 1);
            // Eyes fall in 1..8 and mouth in 1..11, since the upper bound is exclusive.
            boxesInfo[i].Eyes = Random.Range(1, 9);
            boxesInfo[i].Mouth = Random.Range(1, 12);

            // On about half the boxes the accessory is drawn from 1..7, and on the rest it is set
            // to -1.
            if (Random.value > 0.5f)
            {
                boxesInfo[i].Accesory = Random.Range(1, 8);
            }
            else
            {
                boxesInfo[i].Accesory = -1;
            }
            
        }
    }
}
