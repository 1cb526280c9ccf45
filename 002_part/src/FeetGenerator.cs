/*
 * Builds a robot's two legs from box and cylinder prefabs and then drives them on each physics
 * step, from keyboard axes for player one or two or from a small random state machine for the CPU.
 * GenerateFeet has to run first. It records the leg type and mace side, spawns six pieces under
 * this object, copies stats from boxesInfo onto them, sums their speed and strength, and sets
 * tags, layers, neighbour lists and faces. FixedUpdate then uses that shared state. It slides the
 * parent along x at a rate derived from the speed sum, clamps x by side, and for human control
 * spins the two ground cylinders and jumps when a press was latched in Update and the ground
 * raycast hits. GenerateRandomValues refills boxesInfo with random stats, which reach the pieces
 * only if it runs before GenerateFeet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FeetGenerator : MonoBehaviour
{
    /// <summary>
    /// Prefab for the square pieces. It must carry FriendlyBoxPhysics, LimitZRigidBody and
    /// Rigidbody, plus either FriendlyBoxFace or FriendlyBoxCylinderFace, because the generators
    /// fetch these with no null checks.
    /// </summary>
    [SerializeField]
    private GameObject boxPrefab;

    /// <summary>
    /// Prefab for the ground pieces. Besides the components the box prefab needs, it must have a
    /// child named Cylinder, which FixedUpdate rotates and the generators retag.
    /// </summary>
    [SerializeField]
    private GameObject cylinderPrefab;

	/// <summary>
	/// Stats and face choices for the six pieces, in spawn order. They are copied onto the pieces
	/// only during generation, so later edits here do not change pieces already spawned.
	/// </summary>
	[SerializeField]
	private FriendlyBoxInfo[] boxesInfo = new FriendlyBoxInfo[6];

	/// <summary>
	/// When both flags are set, player one's input wins for sliding and spinning, but the jump
	/// checks look at each flag on its own.
	/// </summary>
	[SerializeField]
	private bool canControlPlayer1;
	
	[SerializeField]
	private bool canControlPlayer2;
	
	/// <summary>
	/// Sums of Speed and Strength over all pieces, reset to zero by each generator. Slide rate is
	/// max(speed sum / 10, 2.5) units per second, spin rate is speed sum * 10 degrees per second,
	/// and strength is added to a base jump impulse of 20.
	/// </summary>
	private float combinedSpeed;
	private float combinedStrength;
	/// <summary>
	/// Pieces in spawn order. FixedUpdate reads indices 2 and 5 for type A and 0 and 1 for type B,
	/// which are the cylinders in each layout.
	/// </summary>
	private List<GameObject> boxes = new List<GameObject>();
	/// <summary>
	/// Empty until GenerateFeet runs, so before that the switch in FixedUpdate matches no case and
	/// only sliding and clamping happen.
	/// </summary>
	private string type = string.Empty;
	
	/// <summary>
	/// 0 means not yet resolved. HandleAI sets it once: 1 for a parent named Robot1, 2 for any
	/// other.
	/// </summary>
	private int robotAInumber;
	private bool canCPUControl;
	/// <summary>
	/// CPU state: 0 start, 1 retreat, 2 advance, 3 and 4 stand still until a height condition
	/// clears.
	/// </summary>
	private int state;
	private MaceSide side;
	/// <summary>
	/// Latched jump presses, set in Update and cleared by the next FixedUpdate.
	/// </summary>
	private bool jumpPlayer1;
	private bool jumpPlayer2;

	public FriendlyBoxInfo[] BoxesInfo
	{
		get { return this.boxesInfo; }
		set { this.boxesInfo = value; }
	}

	/// <summary>
	/// These properties address slots 0 to 5 by fixed index. Which piece a slot configures depends
	/// on the generator's spawn order: in type B, for example, slot 1 is the right cylinder, not a
	/// left piece.
	/// </summary>
	public FriendlyBoxInfo FoottLeft1
	{
		get { return this.boxesInfo[0]; }
		set { this.boxesInfo[0] = value; }
	}

	public FriendlyBoxInfo FootLeft2
	{
		get { return this.boxesInfo[1]; }
		set { this.boxesInfo[1] = value; }
	}

	public FriendlyBoxInfo FootLeft3
	{
		get { return this.boxesInfo[2]; }
		set { this.boxesInfo[2] = value; }
	}

	public FriendlyBoxInfo FootRight1
	{
		get { return this.boxesInfo[3]; }
		set { this.boxesInfo[3] = value; }
	}

	public FriendlyBoxInfo FootRight2
	{
		get { return this.boxesInfo[4]; }
		set { this.boxesInfo[4] = value; }
	}

	public FriendlyBoxInfo FootRight3
	{
		get { return this.boxesInfo[5]; }
		set { this.boxesInfo[5] = value; }
	}

	public bool CanControlPlayer1
	{
		get { return this.canControlPlayer1; }
		set { this.canControlPlayer1 = value; }
	}

	public bool CanControlPlayer2
	{
		get { return this.canControlPlayer2; }
		set { this.canControlPlayer2 = value; }
	}

	public bool CanCPUControl
	{
		get { return this.canCPUControl; }
		set { this.canCPUControl = value; }
	}

    public IEnumerator Start()
    {
		yield return new WaitForSeconds(2.0f);
    }

	public void Update()
	{
		// The OR-assignment keeps a press from an earlier frame until FixedUpdate clears it, so
		// several rendered frames between two physics steps cannot lose it.
		this.jumpPlayer1 |= Input.GetKeyDown(KeyCode.W) && Time.timeScale > 0.0f;
		this.jumpPlayer2 |= Input.GetKeyDown(KeyCode.UpArrow) && Time.timeScale > 0.0f;
	}

	public void FixedUpdate()
	{
		// GetKeyDown holds for one rendered frame, which may have no physics step or several, so
		// Update keeps a jump press (none while paused) for the next step to take here.
		bool jump1 = this.jumpPlayer1, jump2 = this.jumpPlayer2;
		// Both latches are cleared before any branch runs, so each press is used at most once,
		// even when no jump follows (in the air, or under CPU control).
		this.jumpPlayer1 = this.jumpPlayer2 = false;

		// The CPU moves the parent before the clamp below, so its motion is bounded by the same
		// window.
		if (this.canCPUControl)
		{
			this.HandleAI();
		}

		if (this.canControlPlayer1)
		{
			// Example: pieces with a speed sum of 40 give max(4, 2.5) = 4 units per second at full
			// axis. A sum of 20 gives 2, which the floor raises to 2.5.
			this.transform.parent.position += Vector3.right * Input.GetAxis("HorizontalPlayer1") * Time.deltaTime * Mathf.Max((this.combinedSpeed / 10.0f), 2.5f);
		}
		else if (this.canControlPlayer2)
		{
			this.transform.parent.position += Vector3.right * Input.GetAxis("HorizontalPlayer2") * Time.deltaTime * Mathf.Max((this.combinedSpeed / 10.0f), 2.5f);
		}

		// The clamp window is offset by side: Left stays in [-20, 16], the other side in [-16,
		// 20], so the two robots have mirrored, overlapping ranges.
		if (this.side == MaceSide.Left)
		{
			this.transform.position = new Vector3(
				Mathf.Clamp(this.transform.position.x, -20.0f, 16.0f),
				this.transform.position.y,
				this.transform.position.z);

			this.transform.parent.position = new Vector3(
				Mathf.Clamp(this.transform.parent.position.x, -20.0f, 16.0f),
				this.transform.parent.position.y,
				this.transform.parent.position.z);
		}
		else
		{
			this.transform.position = new Vector3(
				Mathf.Clamp(this.transform.position.x, -16.0f, 20.0f),
				this.transform.position.y,
				this.transform.position.z);

			this.transform.parent.position = new Vector3(
				Mathf.Clamp(this.transform.parent.position.x, -16.0f, 20.0f),
				this.transform.parent.position.y,
				this.transform.parent.position.z);
		}

		// CPU-controlled robots stop here, so they never spin their cylinders or jump.
		if (this.canCPUControl)
		{
			return;
		}

		switch (this.type)
		{
		case "A":
			// In type A, pieces 2 and 5 are the cylinders at the foot of each leg. The null checks
			// skip the whole step when either one is gone.
			if (this.boxes.Count > 4)
			{
				if ((this.boxes[2] != null) && (this.boxes[5] != null))
				{
					if (this.canControlPlayer1)
					{
						// Spin per step is axis * deltaTime * speed sum * 10 degrees about -up.
						// With a sum of 30 and full axis, that is 300 degrees per second.
						this.boxes[2].transform.Find("Cylinder").Rotate(-Vector3.up, Input.GetAxis("HorizontalPlayer1") * Time.deltaTime * (this.combinedSpeed * 10.0f));
						this.boxes[5].transform.Find("Cylinder").Rotate(-Vector3.up, Input.GetAxis("HorizontalPlayer1") * Time.deltaTime * (this.combinedSpeed * 10.0f));
					}
					else if (this.canControlPlayer2)
					{
						this.boxes[2].transform.Find("Cylinder").Rotate(-Vector3.up, Input.GetAxis("HorizontalPlayer2") * Time.deltaTime * (this.combinedSpeed * 10.0f));
						this.boxes[5].transform.Find("Cylinder").Rotate(-Vector3.up, Input.GetAxis("HorizontalPlayer2") * Time.deltaTime * (this.combinedSpeed * 10.0f));
					}
				
					// Casts 0.75 units down along this object's -up from each cylinder centre,
					// hitting the GameGround layer only. For type A, one grounded cylinder is
					// enough.
					bool canBeLifted = Physics.Raycast(this.boxes[2].transform.position, this.transform.up * -1.0f, 0.75f, 1 << LayerMask.NameToLayer("GameGround"));
					canBeLifted = canBeLifted || Physics.Raycast(this.boxes[5].transform.position, this.transform.up * -1.0f, 0.75f, 1 << LayerMask.NameToLayer("GameGround"));

					if (canBeLifted)
					{
						if (this.canControlPlayer1)
						{
							if (jump1)
							{
								// The impulse is 20 plus combinedStrength, e.g. 20 + 30 = 50 for a
								// strength sum of 30.
								this.boxes[2].GetComponent<Rigidbody>().AddForce(Vector3.up * (20.0f + this.combinedStrength), ForceMode.Impulse);
								this.boxes[5].GetComponent<Rigidbody>().AddForce(Vector3.up * (20.0f + this.combinedStrength), ForceMode.Impulse);
							}
						}
						
						if (this.canControlPlayer2)
						{
							if (jump2)
							{
								// Player two's type A jump uses a fixed 50, whatever the strength.
								this.boxes[2].GetComponent<Rigidbody>().AddForce(Vector3.up * 50.0f, ForceMode.Impulse);
								this.boxes[5].GetComponent<Rigidbody>().AddForce(Vector3.up * 50.0f, ForceMode.Impulse);
							}
						}
					}
				}
			}
			break;
		case "B":
			// Type B's ground pieces are 0 and 1, the two cylinders on the bottom row.
			if (this.boxes.Count > 2)
			{
				if ((this.boxes[0] != null) && (this.boxes[1] != null))
				{
					if (this.canControlPlayer1)
					{
						this.boxes[0].transform.Find("Cylinder").Rotate(-Vector3.up, Input.GetAxis("HorizontalPlayer1") * Time.deltaTime * (this.combinedSpeed * 10.0f));
						this.boxes[1].transform.Find("Cylinder").Rotate(-Vector3.up, Input.GetAxis("HorizontalPlayer1") * Time.deltaTime * (this.combinedSpeed * 10.0f));
					}
					else if (this.canControlPlayer2)
					{
						this.boxes[0].transform.Find("Cylinder").Rotate(-Vector3.up, Input.GetAxis("HorizontalPlayer2") * Time.deltaTime * (this.combinedSpeed * 10.0f));
						this.boxes[1].transform.Find("Cylinder").Rotate(-Vector3.up, Input.GetAxis("HorizontalPlayer2") * Time.deltaTime * (this.combinedSpeed * 10.0f));
					}
					
					bool canBeLifted = Physics.Raycast(this.boxes[0].transform.position, this.transform.up * -1.0f, 0.75f, 1 << LayerMask.NameToLayer("GameGround"));
					// Unlike type A, both cylinders must be over ground before a jump is allowed.
					canBeLifted = canBeLifted && Physics.Raycast(this.boxes[1].transform.position, this.transform.up * -1.0f, 0.75f, 1 << LayerMask.NameToLayer("GameGround"));

					if (canBeLifted)
					{
						if (this.canControlPlayer1)
						{
							if (jump1)
							{
								this.boxes[0].GetComponent<Rigidbody>().AddForce(Vector3.up * (20.0f + this.combinedStrength), ForceMode.Impulse);
								this.boxes[1].GetComponent<Rigidbody>().AddForce(Vector3.up * (20.0f + this.combinedStrength), ForceMode.Impulse);
							}
						}
						
						if (this.canControlPlayer2)
						{
							if (jump2)
							{
								this.boxes[0].GetComponent<Rigidbody>().AddForce(Vector3.up * (20.0f + this.combinedStrength), ForceMode.Impulse);
								this.boxes[1].GetComponent<Rigidbody>().AddForce(Vector3.up * (20.0f + this.combinedStrength), ForceMode.Impulse);
							}
						}
					}
				}
			}
			break;
        }
	}

	/// <summary>
	/// Moves the parent by state rather than by input. Every step it looks up the scene objects
	/// Box0Player1, Box0Player2, Robot1 and Robot1/BoxMace by name, so a missing one throws as soon
	/// as its transform is read.
	/// </summary>
	private void HandleAI()
	{
		if (this.robotAInumber == 0)
		{
			if (this.transform.parent.name == "Robot1")
			{
				this.robotAInumber = 1;
			}
			else
			{
				this.robotAInumber = 2;
			}
		}

		if (this.canCPUControl)
		{
			// Only the robot resolved as 2 runs the machine; setting the CPU flag on Robot1 does
			// nothing here.
			if (this.robotAInumber != 1)
			{
				switch (this.state)
				{
				case 0:
					// State 0 lasts exactly one step.
					this.state = 1;
				break;

				case 1:
					// Intenta mantener la distancia
					this.transform.parent.position += Vector3.right * -1.0f * Time.deltaTime * Mathf.Max((this.combinedSpeed / 10.0f), 2.5f);
					
					// En ciertos casos cambia a estado ofensivo
					if ((Vector3.Distance(GameObject.Find("Box0Player1").transform.position, GameObject.Find("Box0Player2").transform.position) < 6.0f && Random.value < 0.25f) || Random.value < 0.01f)
					{
						// The switch to advance also needs both Box0Player2 and Robot1/BoxMace to
						// have more than three children.
						if (GameObject.Find("Box0Player2").transform.childCount > 3 && GameObject.Find("Robot1/BoxMace").transform.childCount > 3)
						{
							this.state = 2;
						}
					}
					
					// Levantar en el caso que este abajo y que sea una caja
					if (GameObject.Find("Box0Player2").transform.position.y < -1.0f && this.type == "A" && Random.value < 0.2f)
					{
						// The checks run in order after the advance check, so the last match wins:
						// state 4 overrides 3, and 3 overrides 2.
						this.state = 3;
					}
					
					// Levantar en el caso que este abajo y que sea una caja
					if (GameObject.Find("Box0Player1").transform.localPosition.y < -1.0f && GameObject.Find("Robot1").GetComponent<Robot>().RobotType == "A")
					{
						this.state = 4;
					}
					
					// Levantar en el caso que este abajo y que sea un cilindro
					if (GameObject.Find("Box0Player1").transform.localPosition.y < -3.0f && GameObject.Find("Robot1").GetComponent<Robot>().RobotType == "B")
					{
						this.state = 4;
					}
				break;

				case 2:
					// Intenta acercarse
					this.transform.parent.position += Vector3.right * 1.0f * Time.deltaTime * Mathf.Max((this.combinedSpeed / 10.0f), 2.5f);
					
					// The advance ends with a 25% chance per step when the boxes are more than 14
					// apart, or with a 1 in 40 chance on any step.
					if ((Vector3.Distance(GameObject.Find("Box0Player1").transform.position, GameObject.Find("Box0Player2").transform.position) > 14.0f && Random.value < 0.25f) || Random.value < 0.025f)
					{
						this.state = 1;
					}
					
					// Levantar en el caso que este abajo y que sea una caja
					if (GameObject.Find("Box0Player2").transform.position.y < -1.0f && this.type == "A" && Random.value < 0.2f)
					{
						this.state = 3;
					}
					
					// Levantar en el caso que este abajo y que sea una caja
					if (GameObject.Find("Box0Player1").transform.localPosition.y < -1.0f && GameObject.Find("Robot1").GetComponent<Robot>().RobotType == "A")
					{
						this.state = 4;
					}
					
					// Levantar en el caso que este abajo y que sea un cilindro
					if (GameObject.Find("Box0Player1").transform.localPosition.y < -3.0f && GameObject.Find("Robot1").GetComponent<Robot>().RobotType == "B")
					{
						this.state = 4;
					}
				break;

				case 3:
					// Se detiene al llegar a -1 en este estado.
					if (GameObject.Find("Box0Player2").transform.position.y > -1.0f && this.type == "A")
					{
						// Range with int bounds excludes 3, so the machine goes back to retreat or
						// advance with equal chance.
						this.state = UnityEngine.Random.Range(1, 3);
					}
				break;

				case 4:
					// Se detiene al llegar a -1 si el oponente es tipo A
					if (GameObject.Find("Box0Player1").transform.localPosition.y > -1.0f && GameObject.Find("Robot1").GetComponent<Robot>().RobotType == "A")
					{
						this.state = UnityEngine.Random.Range(1, 3);
					}

					// Se detiene al llegar a -3 si el opnente es tipo B
					if (GameObject.Find("Box0Player1").transform.localPosition.y > -3.0f && GameObject.Find("Robot1").GetComponent<Robot>().RobotType == "B")
					{
						this.state = UnityEngine.Random.Range(1, 3);
					}
				break;
				}
			}
		}
	}

	public void GenerateFeet(MaceSide side, string type)
	{
		// Stored before building so that FixedUpdate's branch and clamp window match the new legs.
		this.type = type;
		this.side = side;
	
		if (type == "A")
		{
			// Any type other than "A" gets the type B layout. The parent must have BoxBody/Box1
			// and Box3 for A, or Box4 and Box8 for B, or the hook lookup throws.
			this.GenerateFeetTypeA();
		}
		else
		{
			this.GenerateFeetTypeB(side);
		}
	}

	private void GenerateFeetTypeB(MaceSide side)
	{
		this.boxes = new List<GameObject>();

		combinedSpeed = 0.0f;
		combinedStrength = 0.0f;

			// Layout relative to this object: cylinders at x -1 and +2 on the bottom row, and
			// boxes at x -1, 0, +1, +2 one unit above.
			this.boxes.Add((GameObject)Instantiate(this.cylinderPrefab, this.transform.position + new Vector3(-1.0f, 0.0f, 0.0f), Quaternion.identity));
			this.boxes.Add((GameObject)Instantiate(this.cylinderPrefab, this.transform.position + new Vector3(+2.0f, 0.0f, 0.0f), Quaternion.identity));
			this.boxes.Add((GameObject)Instantiate(this.boxPrefab, this.transform.position + new Vector3(-1.0f, 1.0f, 0.0f), Quaternion.identity));
			this.boxes.Add((GameObject)Instantiate(this.boxPrefab, this.transform.position + new Vector3(+0.0f, 1.0f, 0.0f), Quaternion.identity));
			this.boxes.Add((GameObject)Instantiate(this.boxPrefab, this.transform.position + new Vector3(+1.0f, 1.0f, 0.0f), Quaternion.identity));
			this.boxes.Add((GameObject)Instantiate(this.boxPrefab, this.transform.position + new Vector3(+2.0f, 1.0f, 0.0f), Quaternion.identity));

		// The loops run over boxesInfo.Length (6 by default, one per box made), so the
		// array length has to match the box count.
		for (int i = 0; i < this.boxesInfo.Length; i++)
		{
			// This reads the field type, not the parameter. Since this method runs for any type
			// except "A", constitution is halved only when the type is exactly "B". Example: 7
			// becomes 3 by integer division, and 1 becomes max(1, 0) = 1.
			if (type == "B")
			{
				this.boxes[i].GetComponent<FriendlyBoxPhysics>().Constitution = Mathf.Max(1, this.boxesInfo[i].Constitution / 2);
			}
			else
			{
				this.boxes[i].GetComponent<FriendlyBoxPhysics>().Constitution = this.boxesInfo[i].Constitution;
			}

			this.boxes[i].GetComponent<FriendlyBoxPhysics>().Speed = this.boxesInfo[i].Speed;
			this.boxes[i].GetComponent<FriendlyBoxPhysics>().Strength = this.boxesInfo[i].Strength;

			// Parenting under this object makes the pieces follow its transform, including the
			// parent moves made in FixedUpdate.
			this.boxes[i].transform.parent = this.transform;
			this.boxes[i].name = "Box" + i;
			this.boxes[i].GetComponent<LimitZRigidBody>().FixedZPosition = 0.1f;
			this.boxes[i].AddComponent<HoverStabilizer>();
            this.boxes[i].GetComponent<Rigidbody>().useGravity = true;
		}

		// Only Constitution is halved, so these sums equal the raw Speed and Strength values from
		// boxesInfo.
		for (int i = 0; i < this.boxesInfo.Length; i++)
		{
			this.combinedSpeed += this.boxes[i].GetComponent<FriendlyBoxPhysics>().Speed;
			this.combinedStrength += this.boxes[i].GetComponent<FriendlyBoxPhysics>().Strength;
		}

			// Each tag and layer name is this object's own tag or layer name plus a suffix. Each
			// combined layer must exist, since NameToLayer returns -1 for an unknown name.
			this.boxes[0].tag = this.tag + "LeftFootGround";
            this.boxes[0].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "LeftFootGround");
			// The Cylinder child takes the same layer and tag as its piece, so it counts as that
			// foot for collisions and raycasts.
			this.boxes[0].transform.Find("Cylinder").gameObject.layer = boxes[0].layer;
			this.boxes[0].transform.Find("Cylinder").gameObject.tag = boxes[0].tag;
			this.boxes[0].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { }, this.boxes.ToArray());

			this.boxes[1].tag = this.tag + "RightFootGround";
            this.boxes[1].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "RightFootGround");
			this.boxes[1].transform.Find("Cylinder").gameObject.layer = boxes[1].layer;
			this.boxes[1].transform.Find("Cylinder").gameObject.tag = boxes[1].tag;
			this.boxes[1].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { }, this.boxes.ToArray());

			this.boxes[2].tag = this.tag + "LeftFoot";
            this.boxes[2].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "LeftFoot");
			// Box 2 sits above the left cylinder (box 0) and next to box 3, and also gets body
			// piece Box4. Box 5 mirrors this on the right with box 1, box 4 and Box8.
			GameObject boxHook = this.transform.parent.Find("BoxBody/Box4").gameObject;
			this.boxes[2].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { this.boxes[0], this.boxes[3], boxHook }, this.boxes.ToArray());
			
			this.boxes[3].tag = this.tag + "LeftFoot";
            this.boxes[3].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "LeftFoot");
			this.boxes[3].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { this.boxes[2], this.boxes[4] }, this.boxes.ToArray());
			
			this.boxes[4].tag = this.tag + "RightFoot";
            this.boxes[4].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "RightFoot");
			this.boxes[4].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { this.boxes[3], this.boxes[5] }, this.boxes.ToArray());

			this.boxes[5].tag = this.tag + "RightFoot";
            this.boxes[5].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "RightFoot");
			GameObject boxHook2 = this.transform.parent.Find("BoxBody/Box8").gameObject;
			this.boxes[5].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { this.boxes[1], this.boxes[4], boxHook2 }, this.boxes.ToArray());

		// Constitution goes back to the full value while the faces are built and is halved again
		// at the end, so for type B the halved value is what stays.
		for (int i = 0; i < this.boxesInfo.Length; i++)
		{
			if (type == "B")
			{
				this.boxes[i].GetComponent<FriendlyBoxPhysics>().Constitution = this.boxesInfo[i].Constitution;
			}

			FriendlyBoxFace faceGraphics = this.boxes[i].gameObject.GetComponent<FriendlyBoxFace>();

			if (faceGraphics == null)
			{
				// Pieces without FriendlyBoxFace must carry FriendlyBoxCylinderFace instead.
				this.boxes[i].gameObject.GetComponent<FriendlyBoxCylinderFace>().GenerateFace(this.boxesInfo[i].Eyes, this.boxesInfo[i].Mouth, this.boxesInfo[i].Accesory);
			}
			else
			{
				this.boxes[i].gameObject.GetComponent<FriendlyBoxFace>().GenerateFace(this.boxesInfo[i].Eyes, this.boxesInfo[i].Mouth, this.boxesInfo[i].Accesory);
			}

			if (type == "B")
			{
				this.boxes[i].GetComponent<FriendlyBoxPhysics>().Constitution = Mathf.Max(1, this.boxesInfo[i].Constitution / 2);
			}
		}

		// Only the two cylinders and the two left boxes get mass 5 and drag 2.5; the other pieces
		// keep their prefab values.
		this.boxes[0].GetComponent<Rigidbody>().mass = 5.0f;
        this.boxes[0].GetComponent<Rigidbody>().drag = 2.5f;
        this.boxes[1].GetComponent<Rigidbody>().mass = 5.0f;
        this.boxes[1].GetComponent<Rigidbody>().drag = 2.5f;
        this.boxes[2].GetComponent<Rigidbody>().mass = 5.0f;
        this.boxes[2].GetComponent<Rigidbody>().drag = 2.5f;
        this.boxes[3].GetComponent<Rigidbody>().mass = 5.0f;
        this.boxes[3].GetComponent<Rigidbody>().drag = 2.5f;
	}

	private void GenerateFeetTypeA()
	{
		this.boxes = new List<GameObject>();

		this.combinedSpeed = 0.0f;
		this.combinedStrength = 0.0f;

		// Each leg is a column stepping down one unit at a time: box, box, cylinder. The left leg
		// is at x -1 (pieces 0 to 2) and the right leg at x +1 (pieces 3 to 5).
		this.boxes.Add((GameObject)Instantiate(this.boxPrefab, this.transform.position + new Vector3(-1.0f,  0.0f, 0.0f), Quaternion.identity));
		this.boxes.Add((GameObject)Instantiate(this.boxPrefab, this.transform.position + new Vector3(-1.0f, -1.0f, 0.0f), Quaternion.identity));
		this.boxes.Add((GameObject)Instantiate(this.cylinderPrefab, this.transform.position + new Vector3(-1.0f, -2.0f, 0.0f), Quaternion.identity));
		
		this.boxes.Add((GameObject)Instantiate(this.boxPrefab, this.transform.position + new Vector3(+1.0f, 0.0f, 0.0f), Quaternion.identity));
		this.boxes.Add((GameObject)Instantiate(this.boxPrefab, this.transform.position + new Vector3(+1.0f, -1.0f, 0.0f), Quaternion.identity));
		this.boxes.Add((GameObject)Instantiate(this.cylinderPrefab, this.transform.position + new Vector3(+1.0f, -2.0f, 0.0f), Quaternion.identity));

		for (int i = 0; i < this.boxesInfo.Length; i++)
		{
			this.boxes[i].GetComponent<FriendlyBoxPhysics>().Constitution = this.boxesInfo[i].Constitution;
			this.boxes[i].GetComponent<FriendlyBoxPhysics>().Speed = this.boxesInfo[i].Speed;
			this.boxes[i].GetComponent<FriendlyBoxPhysics>().Strength = this.boxesInfo[i].Strength;

			this.boxes[i].transform.parent = this.transform;
			this.boxes[i].name = "Box" + i;
			this.boxes[i].GetComponent<LimitZRigidBody>().FixedZPosition = 0.1f;
			this.boxes[i].AddComponent<HoverStabilizer>();
            this.boxes[i].GetComponent<Rigidbody>().useGravity = true;
		}

		for (int i = 0; i < this.boxesInfo.Length; i++)
		{
			this.combinedSpeed += this.boxes[i].GetComponent<FriendlyBoxPhysics>().Speed;
			this.combinedStrength += this.boxes[i].GetComponent<FriendlyBoxPhysics>().Strength;
		}

		// Each leg is passed as a chain. The top box lists the box below it and body piece Box1
		// (Box3 on the right), the middle box lists the cylinder, and the cylinder lists nothing.
		this.boxes[0].tag = this.tag + "LeftFoot";
        this.boxes[0].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "LeftFoot");
		GameObject boxHook = this.transform.parent.Find("BoxBody/Box1").gameObject;
		this.boxes[0].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { this.boxes[1], boxHook }, this.boxes.ToArray());

		this.boxes[1].tag = this.tag + "LeftFoot";
        this.boxes[1].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "LeftFoot");
		this.boxes[1].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { this.boxes[2] }, this.boxes.ToArray());

		this.boxes[2].tag = this.tag + "LeftFootGround";
        this.boxes[2].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "LeftFootGround");
		this.boxes[2].transform.Find("Cylinder").gameObject.layer = boxes[2].layer;
		this.boxes[2].transform.Find("Cylinder").gameObject.tag = boxes[2].tag;
		this.boxes[2].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { }, this.boxes.ToArray());
		
		this.boxes[3].tag = this.tag + "RightFoot";
        this.boxes[3].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "RightFoot");
		boxHook = this.transform.parent.Find("BoxBody/Box3").gameObject;
		this.boxes[3].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { this.boxes[4], boxHook }, this.boxes.ToArray());

		this.boxes[4].tag = this.tag + "RightFoot";
        this.boxes[4].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "RightFoot");
		this.boxes[4].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { this.boxes[5] }, this.boxes.ToArray());

		this.boxes[5].tag = this.tag + "RightFootGround";
        this.boxes[5].layer = LayerMask.NameToLayer(LayerMask.LayerToName(this.gameObject.layer) + "RightFootGround");
		this.boxes[5].transform.Find("Cylinder").gameObject.layer = boxes[5].layer;
		this.boxes[5].transform.Find("Cylinder").gameObject.tag = boxes[5].tag;
		this.boxes[5].GetComponent<FriendlyBoxPhysics>().GenerateBoxProperties(new GameObject[] { }, this.boxes.ToArray());

		for (int i = 0; i < this.boxesInfo.Length; i++)
		{
			FriendlyBoxFace faceGraphics = this.boxes[i].gameObject.GetComponent<FriendlyBoxFace>();

			if (faceGraphics == null)
			{
				this.boxes[i].gameObject.GetComponent<FriendlyBoxCylinderFace>().GenerateFace(this.boxesInfo[i].Eyes, this.boxesInfo[i].Mouth, this.boxesInfo[i].Accesory);
			}
			else
			{
				this.boxes[i].gameObject.GetComponent<FriendlyBoxFace>().GenerateFace(this.boxesInfo[i].Eyes, this.boxesInfo[i].Mouth, this.boxesInfo[i].Accesory);
			}
		}

		// Only the two cylinders get mass 5 and drag 2.5.
		this.boxes[2].GetComponent<Rigidbody>().mass = 5.0f;
        this.boxes[2].GetComponent<Rigidbody>().drag = 2.5f;
        this.boxes[5].GetComponent<Rigidbody>().mass = 5.0f;
        this.boxes[5].GetComponent<Rigidbody>().drag = 2.5f;
	}

	internal void GenerateRandomValues(int difficulty) 
    {
        // The shift makes difficulty 0 count as 1, so the lower bound is 1 + 2 * (difficulty + 1).
        difficulty++;

		for (int i = 0; i < this.boxesInfo.Length; i++)
		{
			// Range with int bounds excludes 11. Difficulty 0 gives Range(3, 11), which is 3 to
			// 10; difficulty 3 gives Range(9, 11), which is 9 or 10. Max keeps each stat at 1 or
			// more.
			boxesInfo[i].Constitution = Mathf.Max(UnityEngine.Random.Range(  1 + (difficulty*2), 11), 1);
			boxesInfo[i].Speed        = Mathf.Max(UnityEngine.Random.Range(  1 + (difficulty*2), 11), 1);
			boxesInfo[i].Strength     = Mathf.Max(UnityEngine.Random.Range(  1 + (difficulty*2), 11), 1);

			// Eyes are 1 to 8 and Mouth is 1 to 11, since the upper bounds are exclusive.
			boxesInfo[i].Eyes   = UnityEngine.Random.Range(1,9);
			boxesInfo[i].Mouth  = UnityEngine.Random.Range(1,12);
            
            // About half the pieces get an accessory from 1 to 7; the rest get -1.
            if (UnityEngine.Random.value > 0.50f)
            {
                boxesInfo[i].Accesory = UnityEngine.Random.Range(1, 8);
            }
            else
            {
                boxesInfo[i].Accesory = -1;
            }
		}
	}
}
