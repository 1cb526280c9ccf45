/*
 * Runs one versus match from scene setup to the result screen. Awake sets up physics layers and
 * intro text, picks the CPU opponent and stage in CPU play, then starts Intro. Intro starts the
 * first round through StartFight, and a robot reports each defeat through EndRound. End scores
 * that defeat and either starts another FightRound or, once a side reaches 3 wins, keeps this
 * object, the GUI and both robots alive and loads the "Winner" scene. OnLevelWasLoaded then runs
 * ShowWinner, which names the winner, moves arcade progress forward and either offers the next
 * step or loads "Outro" after the final arcade win.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
    
    /// <summary>
    /// Set false at the start of every FightRound and true as soon as End begins, so it reads true
    /// from a defeat until the next round begins.
    /// </summary>
    private bool someoneLost;

    /// <summary>
    /// Rounds won by each side. End adds one per defeat and ends the match when either reaches 3;
    /// ShowWinner compares the two to name the winner.
    /// </summary>
    private int robot1Score;
    private int robot2Score;
    /// <summary>
    /// Counts FightRound calls. The round label shows it, and the key hints appear only while it
    /// equals 1.
    /// </summary>
    private int round;
    /// <summary>
    /// Set only in Awake when the match is against the CPU; ShowWinner uses it to label a win by
    /// the second side as "CPU".
    /// </summary>
    private bool robot2CPU;

    #region Properties 

    /// <summary>
    /// Lets other code check whether the current round has already been decided, before the next
    /// FightRound clears it.
    /// </summary>
    public bool SomeoneLost
    {
        get { return someoneLost; }
    }
    
      
    
    public int Robot1Score
    {
        get { return robot1Score; }
    }

    public int Robot2Score
    {
        get { return robot2Score; }
    }

    #endregion Properties 

    #region Methods 
    
    // Public Methods 

    public void Awake()
    {
        //Starting values

        iTween.FadeTo(GameObject.Find("VSText"), 0, 0.01f);
        // The intro texts and both key-hint labels are made transparent almost at once (0.01 s),
        // so Intro and FightRound can fade them in later; the pause button is made fully visible.
        iTween.FadeTo(GameObject.Find("MatchText"), 0, 0.01f);
        iTween.FadeTo(GameObject.Find("PauseButton"), 1, 0.01f);
        
        iTween.FadeTo(GameObject.Find("GUI/AD"), 0, 0.01f);
        iTween.FadeTo(GameObject.Find("GUI/Arrows"), 0, 0.01f);

        // The round label and its shadow start disabled; FightRound enables them at the start of
        // each round.
        GameObject.Find("GUI/Round").guiText.enabled = false;
        GameObject.Find("GUI/Round/DropShadow").guiText.enabled = false;
        
        
        // Each robot's body and feet pass through everything on the Default layer, for both
        // players.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player1Body"),LayerMask.NameToLayer("Default"));  
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player1LeftFoot"),LayerMask.NameToLayer("Default"));  
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player1RightFoot"),LayerMask.NameToLayer("Default"));  

        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player2Body"), LayerMask.NameToLayer("Default"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player2LeftFoot"), LayerMask.NameToLayer("Default"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player2RightFoot"), LayerMask.NameToLayer("Default"));

        // Each robot's body and feet ignore its own mace, so a mace only registers contact with
        // the other robot's parts.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player1Body"), LayerMask.NameToLayer("Player1Mace"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player1LeftFoot"), LayerMask.NameToLayer("Player1Mace"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player1RightFoot"), LayerMask.NameToLayer("Player1Mace"));

        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player2Body"), LayerMask.NameToLayer("Player2Mace"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player2LeftFoot"), LayerMask.NameToLayer("Player2Mace"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player2RightFoot"), LayerMask.NameToLayer("Player2Mace"));

        // All four pairings of the two players' foot-ground layers are ignored, so the robots'
        // ground contacts never collide with each other.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player1LeftFootGround"), LayerMask.NameToLayer("Player2LeftFootGround"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player1LeftFootGround"), LayerMask.NameToLayer("Player2RightFootGround"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player1RightFootGround"), LayerMask.NameToLayer("Player2LeftFootGround"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player1RightFootGround"), LayerMask.NameToLayer("Player2RightFootGround"));
        
        
        // Managers are found by type. All setup below runs only when both the background and
        // general managers exist; without them no stage is built and Intro never starts.
        BackgroundManager bm = (BackgroundManager)FindObjectOfType(typeof(BackgroundManager));
        GeneralManager gm = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
        LocaleManager lm = (LocaleManager)FindObjectOfType(typeof(LocaleManager));

        if (bm && gm)
        {

            // Covers the view with an opaque camera fade right away. FightRound fades it back to 0
            // after both robots are built, so their construction is never seen.
            iTween.CameraFadeAdd();
            iTween.CameraFadeDepth(0);
            iTween.CameraFadeTo(1, 0.01f);
            

            GameObject.Find("MatchText").guiText.text = lm.GetText("MatchTextRegular");
            // Random.Range with integer arguments leaves out the upper bound, so the appended
            // number is from 1 to 65535.
            GameObject.Find("MatchText").guiText.text += "\n" + lm.GetText("FaceCubeFriend") + Random.Range(1, 65536);
        
            GameObject.Find("MenuText").guiText.text = lm.GetText("Menu");
            GameObject.Find("GUI/Wins").guiText.text = lm.GetText("Wins");
        
            #region game parameters
            if (gm.VersusCPU)
            {
                // Recorded here so ShowWinner can still tell a CPU victory apart after the scene
                // changes.
                robot2CPU = true;

                if (gm.ArcadeMode)
                {
                    // Arcade levels are shown counting from one, so ArcadeLevel 0 reads "1/4".
                    // Levels 0 to 2 append a number from their own range, and level 3 replaces the
                    // whole text with the final label and a fixed "1".
                    GameObject.Find("MatchText").guiText.text = lm.GetText("MatchTextArcade") + " " + (gm.ArcadeLevel + 1) + "/4";
                    switch (gm.ArcadeLevel)
                    {
                        case 0:
                            GameObject.Find("MatchText").guiText.text += "\n" + lm.GetText("FaceCubeFriend") + Random.Range(256, 65536);
                            break;
                        case 1:
                            GameObject.Find("MatchText").guiText.text += "\n" + lm.GetText("FaceCubeFriend") + Random.Range(256, 16385);
                            break;
                        case 2:
                            GameObject.Find("MatchText").guiText.text += "\n" + lm.GetText("FaceCubeFriend") + Random.Range(2, 256);
                            break;
                        case 3:
                            GameObject.Find("MatchText").guiText.text = lm.GetText("MatchTextArcade") + " final";
                            GameObject.Find("MatchText").guiText.text += "\n" + lm.GetText("FaceCubeFriend") + "1";
                            break;
                        
                    }
                    
                    string robot1Type;
                    int robot1Face;
                    // When continuing, player 1's robot comes from SaveManager.LoadRobotInfo. It
                    // is renamed "Robot1" so later lookups find it, gets player-1 control, and
                    // takes its face from the ArcadeRobotFace preference.
                    if (gm.Continuing)
                    {
                        SaveManager sm = (SaveManager)FindObjectOfType(typeof(SaveManager));
                        
                        GameObject robot1 = sm.LoadRobotInfo(7);
                        robot1.name = "Robot1";
                        
                        robot1.GetComponent<Robot>().CanControlPlayer1 = true;
                        
                        robot1.GetComponent<Robot>().RobotFace = PlayerPrefs.GetInt("ArcadeRobotFace");
                        
                        robot1Face = PlayerPrefs.GetInt("ArcadeRobotFace");
                        // The CPU type is chosen below from player 1's robot type.
                        robot1Type = robot1.GetComponent<Robot>().RobotType;
                    }
                    else
                    {
                        // Otherwise player 1's robot is already in the scene under the name
                        // "Robot1".
                        robot1Type = GameObject.Find("Robot1").GetComponent<Robot>().RobotType;
                        robot1Face = GameObject.Find("Robot1").GetComponent<Robot>().RobotFace;
                    }
                    // Each arcade level fixes the CPU face, difficulty and stage. Levels 0 and 2
                    // give the CPU the other type (A becomes B, anything else becomes A). Level 1
                    // pairs A with A and any other type with B. Level 3 copies player 1's type and
                    // takes face 2 if player 1 has face 1, otherwise face 1, so the two faces
                    // never match.
                    switch (gm.ArcadeLevel)
                    {
                        case 0:
                            if (robot1Type == "A")
                            {
                                GameObject.Find("RobotCPU").GetComponent<Robot>().RobotType = "B";
                            }
                            else
                            {
                                GameObject.Find("RobotCPU").GetComponent<Robot>().RobotType = "A";
                            }
                            GameObject.Find("RobotCPU").GetComponent<Robot>().RobotFace = 3;
                            gm.CpuDifficulty = 1;
                            gm.StageSelected = BackgroundTags.Junkyard;
                            break;
                        case 1:

                            if (robot1Type == "A")
                            {
                                GameObject.Find("RobotCPU").GetComponent<Robot>().RobotType = "A";
                            }
                            else
                            {
                                GameObject.Find("RobotCPU").GetComponent<Robot>().RobotType = "B";
                            }

                            GameObject.Find("RobotCPU").GetComponent<Robot>().RobotFace = 4;
                            gm.CpuDifficulty = 1;
                            gm.StageSelected = BackgroundTags.Factory;
                            break;
                        case 2:
                            if (robot1Type == "A")
                            {
                                GameObject.Find("RobotCPU").GetComponent<Robot>().RobotType = "B";
                            }
                            else
                            {
                                GameObject.Find("RobotCPU").GetComponent<Robot>().RobotType = "A";
                            }
                            GameObject.Find("RobotCPU").GetComponent<Robot>().RobotFace = 5;
                            gm.CpuDifficulty = 2;
                            gm.StageSelected = BackgroundTags.City;
                            break;
                        case 3:
                            GameObject.Find("RobotCPU").GetComponent<Robot>().RobotType = robot1Type;
                            if (robot1Face == 1)
                                GameObject.Find("RobotCPU").GetComponent<Robot>().RobotFace = 2;
                            else
                                GameObject.Find("RobotCPU").GetComponent<Robot>().RobotFace = 1;
                            gm.CpuDifficulty = 2;
                            gm.StageSelected = BackgroundTags.Landscape;
                            break;
                    }
                    
                    // Built after the level switch so it uses the difficulty just stored in gm.
                    // The second argument is true on this arcade branch and false in plain CPU
                    // play.
                    GameObject.Find("RobotCPU").GetComponent<Robot>().CreateCPURobot(gm.CpuDifficulty, true);
                }
                else
                {
                    GameObject.Find("RobotCPU").GetComponent<Robot>().CreateCPURobot(gm.CpuDifficulty, false);
                }
                
                // If an object named "Rematch" exists, the freshly built RobotCPU and that marker
                // are destroyed, so "Robot2" must already exist, for example one kept alive by
                // End. Otherwise RobotCPU loses both control flags and is renamed "Robot2", the
                // name every later lookup uses.
                if (GameObject.Find("Rematch"))
                {
                    Destroy(GameObject.Find("RobotCPU"));
                    Destroy(GameObject.Find("Rematch"));   
                
                }
                else
                {
                    GameObject.Find("RobotCPU").GetComponent<Robot>().CanControlPlayer1 = false;
                    GameObject.Find("RobotCPU").GetComponent<Robot>().CanControlPlayer2 = false;
                    GameObject.Find("RobotCPU").name = "Robot2";
                
                }
            
            }
            #endregion
            
            // The face index picks each intro portrait, e.g. face 3 loads
            // "Fight/Textures/Players/MadCube3".
            int robot1FaceIndex = GameObject.Find("Robot1").GetComponent<Robot>().RobotFace;
            int robot2FaceIndex = GameObject.Find("Robot2").GetComponent<Robot>().RobotFace;
            
            GameObject.Find("Cube1").guiTexture.texture = (Texture2D)Resources.Load("Fight/Textures/Players/MadCube" + robot1FaceIndex, typeof(Texture2D));
            GameObject.Find("Cube2").guiTexture.texture = (Texture2D)Resources.Load("Fight/Textures/Players/MadCube" + robot2FaceIndex, typeof(Texture2D));
        
            
            // The stage comes from gm.StageSelected, which the arcade branch may have just
            // overwritten.
            bm.Background = gm.StageSelected;
            bm.CreateStage();
            
            // Intro drives the rest of the match from here.
            StartCoroutine(Intro());
       }
       
    }
    

    public void Update()
    {
    }

    /// <summary>
    /// Called by Intro for the first round and by End for every round after it.
    /// </summary>
    public void StartFight()
    {
        StartCoroutine(FightRound());
    }

    // Internal Methods 

    internal void EndRound(Transform loser)
    {
        // Entry point when a robot is defeated. End needs the loser to carry a FriendlyBoxFace and
        // reads a tag containing "1" as player 1 losing.
        StartCoroutine(End(loser));
    }

    // Private Methods 

    private IEnumerator Intro()
    {
        
        GeneralManager gm = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
        
        // Timeline: after 2 s the portraits slide in over 1 s and the texts fade in. They stay 4 s
        // (5 s on the final arcade level), then slide out, and after a further 1 s (2 s on the
        // final level) the first round starts.
        yield return new WaitForSeconds(2);
        iTween.MoveTo(GameObject.Find("Cube1"), new Vector3(0.1f, 0.5f, 5), 1);
        iTween.MoveTo(GameObject.Find("Cube2"), new Vector3(0.9f, 0.5f, 5), 1);
        
        iTween.FadeTo(GameObject.Find("VSText"), 1, 0.5f);
        iTween.FadeTo(GameObject.Find("MatchText"), 1, 0.5f);
        

        if (gm.ArcadeMode && gm.ArcadeLevel == 3)
        {
            yield return new WaitForSeconds(5);
        }
        else
        {
            yield return new WaitForSeconds(4);
        }

        // GUI positions are in viewport units from 0 to 1, so x -0.5 and 1.5 move the portraits
        // past the left and right edges.
        iTween.MoveTo(GameObject.Find("Cube1"), new Vector3(-0.5f, 0.5f, 5), 1);
        iTween.MoveTo(GameObject.Find("Cube2"), new Vector3(1.5f, 0.5f, 5), 1);
        
        iTween.FadeTo(GameObject.Find("VSText"), 0, 0.5f);
        iTween.FadeTo(GameObject.Find("MatchText"), 0, 0.5f);
        
        if (gm.ArcadeMode && gm.ArcadeLevel == 3)
        {
            yield return new WaitForSeconds(2);
        }
        else
        {
            yield return new WaitForSeconds(1);
        }
        
        StartFight();
    }

    private IEnumerator FightRound()
    {
        LocaleManager lm = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        // The counter goes up before anything else, so the first call shows "Round 1".
        round ++;
        someoneLost = false;
        
        //To prevent collision problems due instances overlapping
        
        FriendlyBoxFace[] faces = (FriendlyBoxFace[])FindSceneObjectsOfType(typeof(FriendlyBoxFace));
        // Destroy takes effect only after the current frame's update. Each robot is moved to its
        // spawn x (-8 or 8) and given an end-of-frame wait before GenerateRobot runs.
        foreach (FriendlyBoxFace face in faces)
	    {
            Destroy(face.gameObject);
        }
        
        FriendlyBoxCylinderFace[] cylinderFaces = (FriendlyBoxCylinderFace[])FindSceneObjectsOfType(typeof(FriendlyBoxCylinderFace));
        foreach (FriendlyBoxCylinderFace cylinderFace in cylinderFaces)
	    {
            Destroy(cylinderFace.gameObject);
        }
        
        GameObject.Find("Robot1").transform.position = new Vector3(-8, 0,0);
        
        yield return new WaitForEndOfFrame();
        
        GameObject.Find("Robot1").GetComponent<Robot>().GenerateRobot();    
        
        GameObject.Find("Robot2").transform.position = new Vector3(8, 0,0);
        
        yield return new WaitForEndOfFrame();
        
        GameObject.Find("Robot2").GetComponent<Robot>().GenerateRobot();
        
        // Fades the opaque cover from Awake or End away over 0.5 s, showing the freshly generated
        // robots.
        iTween.CameraFadeTo(0, 0.5f);
        yield return new WaitForSeconds(0.1f);
        // The hints are filled every round but shown only in round 1. Two human players see both
        // sets; against the CPU only the A-D set is shown, moved to the screen centre.
        GameObject.Find("GUI/AD").guiText.text = lm.GetText("Keys");
        GameObject.Find("GUI/AD").guiText.text += "\nA - D";
        GameObject.Find("GUI/Arrows").guiText.text = lm.GetText("Keys");
        GameObject.Find("GUI/Arrows").guiText.text += "\n<-  ->";
        if (round == 1)
        {
            if (GameObject.Find("Robot2").GetComponent<Robot>().IAmCPU == false)
            {
                iTween.FadeTo(GameObject.Find("GUI/AD"), 1, 0.4f);
                iTween.FadeTo(GameObject.Find("GUI/Arrows"), 1, 0.4f);
                
            }
            else
            {
                GameObject.Find("GUI/AD").transform.position = new Vector3(0.5f, 0.55f, 2);
                iTween.FadeTo(GameObject.Find("GUI/AD"), 1, 0.4f);
            }
        }
        
        // The round and fight sounds play only when the SoundOn preference is set.
        if (PlayerPrefsX.GetBool("SoundOn"))
        {
            AudioClip sound = (AudioClip)Resources.Load("Sound/Sfx/round", typeof(AudioClip));
            iTween.Stab(gameObject, sound, 0);
        }
        // The label and its shadow get the same text so the shadow stays aligned under it.
        GameObject.Find("GUI/Round").guiText.text = lm.GetText("Round") + " " + round;
        GameObject.Find("GUI/Round/DropShadow").guiText.text = lm.GetText("Round") + " " + round;
        GameObject.Find("GUI/Round").guiText.enabled = true;
        GameObject.Find("GUI/Round/DropShadow").guiText.enabled = true;
        
        yield return new WaitForSeconds(2);
        
        // After 2 s the label switches from the round number to the fight text.
        GameObject.Find("GUI/Round").guiText.text = lm.GetText("Fight");
        GameObject.Find("GUI/Round/DropShadow").guiText.text = lm.GetText("Fight");

        if (PlayerPrefsX.GetBool("SoundOn"))
        {
            AudioClip sound = (AudioClip)Resources.Load("Sound/Sfx/fight", typeof(AudioClip));
            iTween.Stab(gameObject, sound, 0);
        }
        int i = 0;
        // Ten toggles, each followed by three end-of-frame waits, give five blinks over about 30
        // frames. An even count leaves the label on, so it is disabled explicitly afterwards.
        while (i < 10) //How much blinks does it do
        {
           GameObject.Find("GUI/Round").guiText.enabled = !GameObject.Find("GUI/Round").guiText.enabled;
           GameObject.Find("GUI/Round/DropShadow").guiText.enabled = !GameObject.Find("GUI/Round/DropShadow").guiText.enabled; 
           yield return new WaitForEndOfFrame();
           yield return new WaitForEndOfFrame();
           yield return new WaitForEndOfFrame();
           i++;
        }
        
        GameObject.Find("GUI/Round").guiText.enabled = false;
        GameObject.Find("GUI/Round/DropShadow").guiText.enabled = false;
        
        iTween.FadeTo(GameObject.Find("GUI/AD"), 0, 0.3f);
        iTween.FadeTo(GameObject.Find("GUI/Arrows"), 0, 0.3f);
        // After fading out, the hints are parked at x 100, far outside the viewport, and later
        // rounds never fade them in again.
        GameObject.Find("GUI/AD").transform.position = new Vector3(100, 0, 2);
        GameObject.Find("GUI/Arrows").transform.position = new Vector3(100, 0, 2);
        
        //Real Fight Starts here
        yield return new WaitForEndOfFrame();
        // Control is enabled only after the countdown and hint cleanup, so neither robot can act
        // before "Fight" has finished blinking.
        GameObject.Find("Robot1").GetComponent<Robot>().EnableRobotControl();
        GameObject.Find("Robot2").GetComponent<Robot>().EnableRobotControl();
    }

    private IEnumerator End(Transform loser)
    {
        LocaleManager lm = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        // Both robots lose control first, so no more hits land while the result is shown.
        GameObject.Find("Robot1").GetComponent<Robot>().DisableRobotControl();
        GameObject.Find("Robot2").GetComponent<Robot>().DisableRobotControl();
        someoneLost = true;
        
        
        // Slow motion at quarter speed. WaitForSeconds and Time.deltaTime follow this scale, so
        // the zoom and the 0.5 s wait below take four times longer in real time (0.5 s becomes 2
        // s) until the scale is set back to 1.
        Time.timeScale = 0.25f;
       
        Camera.mainCamera.GetComponent<Camera2D>().ChangeTarget(loser);
        
        // The loser must have a FriendlyBoxFace on the given transform, or this call fails.
        loser.GetComponent<FriendlyBoxFace>().DefeatFace();
                

        
        // Each frame moves the orthographic size 2*deltaTime of the way toward 2 and stops once it
        // reaches 4 or less. For example, size 6 with deltaTime 0.004 becomes 6 - 4*0.008 = 5.968.
        // If the size is already 4 or less, the zoom is skipped.
        while (Camera.mainCamera.orthographicSize > 4)
        {
            Camera.mainCamera.orthographicSize = Mathf.Lerp(Camera.mainCamera.orthographicSize, 2, 2 * Time.deltaTime);        
            yield return new WaitForEndOfFrame();
        }    
        
        
        // Any loser tag without "1" counts as a player 1 win. A CPU win in arcade mode clears
        // UnbeatenFights, and only a human second player gets a fight stat submitted.
        if (loser.tag.Contains("1"))//Lose=1 -> This mean player 2 winned
        {
            
            robot2Score ++;
            
            if (GameObject.Find("Robot2").GetComponent<Robot>().IAmCPU)
            {
                GeneralManager gm = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
                if (gm.ArcadeMode)
                {
                    PlayerPrefsX.SetBool("UnbeatenFights", false);
                }
                GameObject.Find("GUI/Player").guiText.text = "CPU";
            }
            else
            {
                Kongregate.SubmitStat("Player2FightsWon", 1);
                GameObject.Find("GUI/Player").guiText.text = lm.GetText("Player") + " 2";
            }
               
        }
        else 
        {

            robot1Score ++;
            GameObject.Find("GUI/Player").guiText.text = lm.GetText("Player") + " 1";
            Kongregate.SubmitStat("Player1FightsWon", 1);
        }
        
        // The camera fades to opaque over 1 s. The 0.5 s wait still runs at quarter speed, so real
        // time resumes about 2 s later.
        iTween.CameraFadeTo(1, 1);
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1; 
        
        // The winner name and the Wins label slide to the centre, 0.5 s apart.
        iTween.MoveTo(GameObject.Find("GUI/Player"), new Vector3(0.5f, 0.6f, 2), 2);
        
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(GameObject.Find("GUI/Wins"), new Vector3(0.5f, 0.4f, 2), 2);
        
        

        yield return new WaitForSeconds(1.5f);
        
        // Fills the star that matches each side's score, e.g. a score of 2 fills Star2. A score of
        // 0 fills nothing, and both sides are checked after every round.
        switch (robot2Score)
        {
            case 1:
                GameObject.Find("GUI/Stars/P2/Star1").GetComponent<Star>().FillStar();
                break;
            case 2:
                GameObject.Find("GUI/Stars/P2/Star2").GetComponent<Star>().FillStar();
                break;
            case 3:
                GameObject.Find("GUI/Stars/P2/Star3").GetComponent<Star>().FillStar();
                break;
            default:
                break;
        }
        
        switch (robot1Score)
        {
            case 1:
                GameObject.Find("GUI/Stars/P1/Star1").GetComponent<Star>().FillStar();
                break;
            case 2:
                GameObject.Find("GUI/Stars/P1/Star2").GetComponent<Star>().FillStar();
                break;
            case 3:
                GameObject.Find("GUI/Stars/P1/Star3").GetComponent<Star>().FillStar();
                break;
            default:
                break;
        }
        
        

        yield return new WaitForSeconds(3);
        
        // The labels slide off, the name upward and the Wins label downward, before the next round
        // or scene change.
        iTween.MoveTo(GameObject.Find("GUI/Player"), new Vector3(0.5f, 1.6f, 2), 3);
        iTween.MoveTo(GameObject.Find("GUI/Wins"), new Vector3(0.5f, -1.4f, 2), 5);
        

        yield return new WaitForSeconds(1.5f);
        
        // The first side to reach 3 wins the match; otherwise the next round starts.
        if (robot1Score != 3 && robot2Score != 3)
        {
            StartFight();    
        }
        else 
        {
            ((MusicManager)FindObjectOfType(typeof(MusicManager))).EndClip();
            // These objects survive the Winner scene load. This manager lives on so
            // OnLevelWasLoaded can run ShowWinner, and both robots live on so their faces can be
            // read. Every star object and each of its parents is marked one by one.
            DontDestroyOnLoad(gameObject);
            DontDestroyOnLoad(GameObject.Find("GUI/Stars/P1/Star1"));
            DontDestroyOnLoad(GameObject.Find("GUI/Stars/P1/Star2"));
            DontDestroyOnLoad(GameObject.Find("GUI/Stars/P1/Star3"));
            DontDestroyOnLoad(GameObject.Find("GUI/Stars/P1"));
            DontDestroyOnLoad(GameObject.Find("GUI/Stars/P2/Star1"));
            DontDestroyOnLoad(GameObject.Find("GUI/Stars/P2/Star2"));
            DontDestroyOnLoad(GameObject.Find("GUI/Stars/P2/Star3"));
            DontDestroyOnLoad(GameObject.Find("GUI/Stars/P2"));
            DontDestroyOnLoad(GameObject.Find("GUI/Stars"));            
            DontDestroyOnLoad(GameObject.Find("GUI"));            
            DontDestroyOnLoad(GameObject.Find("Robot1"));
            DontDestroyOnLoad(GameObject.Find("Robot2"));
            
            // All FriendlyBoxPhysics objects in the scene are destroyed before the scene change.
            FriendlyBoxPhysics[] cubes = (FriendlyBoxPhysics[])FindObjectsOfType(typeof(FriendlyBoxPhysics));
            for (int i = 0; i < cubes.Length; i++)
            {
                Destroy(cubes[i].gameObject);
            }
           
            
            yield return new WaitForSeconds(1.5f);
            
            

                Application.LoadLevel("Winner");
        }
        
        // Runs after either branch, aiming the camera back at the object named DummyMidPoint.
        Camera.mainCamera.GetComponent<Camera2D>().ChangeTarget(GameObject.Find("DummyMidPoint").transform);

        yield return new WaitForEndOfFrame();                
        
    }

    public void OnLevelWasLoaded(int level)
    {
        // Only loading the Winner scene does anything. The locale is reloaded before ShowWinner
        // reads its texts.
        if (Application.loadedLevelName == "Winner")
        {
            LocaleManager lm = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
            lm.ReloadLocale();
            StartCoroutine(ShowWinner());
        }
    }
    
    private IEnumerator ShowWinner()
    {
        // The hint labels kept in the persisted GUI are hidden again in the new scene.
        iTween.FadeTo(GameObject.Find("GUI/AD"), 0, 0.01f);
        iTween.FadeTo(GameObject.Find("GUI/Arrows"), 0, 0.01f);
        yield return new WaitForEndOfFrame();
        GeneralManager gm = (GeneralManager)FindObjectOfType(typeof(GeneralManager));
        SaveManager sm = (SaveManager) FindObjectOfType(typeof(SaveManager));
        
        bool arcadewinner = false;
        
        LocaleManager lm = (LocaleManager)FindObjectOfType(typeof(LocaleManager));
        
        // The three buttons start invisible. They are faded in only on the path where the game
        // does not end.
        iTween.FadeTo(GameObject.Find("RematchButton"), 0, 0.01f);
        iTween.FadeTo(GameObject.Find("Continue"), 0, 0.01f);
        iTween.FadeTo(GameObject.Find("Menu"), 0, 0.01f);
        
        iTween.CameraFadeAdd();
        iTween.CameraFadeDepth(0);
        iTween.CameraFadeTo(1, 0.01f);
        
        iTween.FadeTo(GameObject.Find("Continue"), 0, 0.01f);
        
        // The faces of the kept robots pick the box textures, e.g. face 4 loads
        // "Boxes/Textures/Friends/4".
        int face1 = GameObject.Find("Robot1").GetComponent<Robot>().RobotFace;
        int face2 = GameObject.Find("Robot2").GetComponent<Robot>().RobotFace;
        
        GameObject.Find("WinnerBox1").GetComponent<WinnerBox>().RobotFace = face1;
        GameObject.Find("WinnerBox2").GetComponent<WinnerBox>().RobotFace = face2;
        GameObject.Find("WinnerBox1").renderer.material.mainTexture 
            = (Texture2D)Resources.Load("Boxes/Textures/Friends/" + face1, typeof(Texture2D));
        GameObject.Find("WinnerBox2").renderer.material.mainTexture
            = (Texture2D)Resources.Load("Boxes/Textures/Friends/" + face2, typeof(Texture2D));
        
        // Renaming through temporary names avoids a clash. With face1 equal to 2, renaming
        // ConfettiBox1 straight to ConfettiBox2 would leave two objects with that name, and the
        // next lookup could return the wrong one. End-of-frame waits separate the steps.
        GameObject.Find("ConfettiBox1").name = "ConfettiBoxOne";//We need to do this to prevent weird bugs          
        GameObject.Find("ConfettiBox2").name = "ConfettiBoxTwo";
        
        yield return new WaitForEndOfFrame();
        
        GameObject.Find("ConfettiBoxOne").name = "ConfettiBox" + face1;          
        GameObject.Find("ConfettiBoxTwo").name = "ConfettiBox" + face2;
        
        yield return new WaitForEndOfFrame();
        
        // End stops the match when one side reaches 3, so the larger score names the winner.
        if (robot1Score > robot2Score)//Player 1 won.
        {
            
            Kongregate.SubmitStat("Player1MatchesWon", 1);
            
            // At arcade level 3 a player 1 win sets arcadewinner, shows "..." and marks neither
            // box as winner. Only arcadewinner then moves the arcade level forward.
            if (gm.ArcadeLevel == 3)
            {
                arcadewinner = true;
                GameObject.Find("GUI/Player").guiText.text = "...";// Evil Laugh.
                GameObject.Find("WinnerBox1").GetComponent<WinnerBox>().IAmWinner = false;
                GameObject.Find("WinnerBox2").GetComponent<WinnerBox>().IAmWinner = false;
            }
            else
            {
                GameObject.Find("GUI/Player").guiText.text = lm.GetText("Player") + " 1";
                GameObject.Find("WinnerBox1").GetComponent<WinnerBox>().IAmWinner = true;
                GameObject.Find("WinnerBox2").GetComponent<WinnerBox>().IAmWinner = false;
            }
            
             
        }
        else //Player 2 or CPU won
        {
            // robot2CPU comes from Awake, so a CPU victory gets no match stat.
            if (robot2CPU)//an enemy robot won.
            {
                GameObject.Find("GUI/Player").guiText.text = "CPU";
            }
            else
            {
                Kongregate.SubmitStat("Player2MatchesWon", 1);
                GameObject.Find("GUI/Player").guiText.text = lm.GetText("Player") + " 2";
            }
            GameObject.Find("WinnerBox1").GetComponent<WinnerBox>().IAmWinner = false;
            GameObject.Find("WinnerBox2").GetComponent<WinnerBox>().IAmWinner = true;
             
        }
        
        // The name starts off to the left and slides to the centre later.
        GameObject.Find("GUI/Player").transform.position = new Vector3(-0.35f, 0.65f, 2);
        
        yield return new WaitForSeconds(1);
        
        iTween.CameraFadeTo(0, 0.5f);
        
        yield return new WaitForSeconds(1);

        // The Winner object moves up to y 3.5 over 1 s, after the cover has faded.
        iTween.MoveTo(GameObject.Find("Winner"), new Vector3(0, 3.5f, 0), 1);

        yield return new WaitForSeconds(1);
        

        

        iTween.MoveTo(GameObject.Find("GUI/Player"), new Vector3(0.5f, 0.65f, 2), 1);

        yield return new WaitForSeconds(0.5f);
        
        GameObject.Find("WinnerBox1").GetComponent<WinnerBox>().StartWinnerAnimation();
        GameObject.Find("WinnerBox2").GetComponent<WinnerBox>().StartWinnerAnimation();
        
        
        
        // The win clip plays once at volume 0.6 when sound is on. Looping is turned back on only
        // where the game continues.
        if(PlayerPrefsX.GetBool("SoundOn"))
        {
            ((MusicManager)FindObjectOfType(typeof(MusicManager))).audio.loop = false;
            ((MusicManager)FindObjectOfType(typeof(MusicManager))).audio.volume = 0.6f;
            ((MusicManager)FindObjectOfType(typeof(MusicManager))).audio.clip 
                = ((MusicManager)FindObjectOfType(typeof(MusicManager))).clipWin;
            ((MusicManager)FindObjectOfType(typeof(MusicManager))).audio.Play();
        }
        
        yield return new WaitForSeconds(1);

        // In arcade mode a win (winner box 1 or arcadewinner) raises and saves the arcade level
        // and places Continue on screen. A loss clears Unbeaten and offers Rematch. Versus play
        // always offers Rematch, and Menu is always placed.
        if (gm.ArcadeMode)
        {
            if (GameObject.Find("WinnerBox1").GetComponent<WinnerBox>().IAmWinner
                || arcadewinner)
            {               
                gm.ArcadeLevel ++;
                sm.SaveArcadeLevel(gm.ArcadeLevel);
                GameObject.Find("Continue").transform.position = new Vector3(-3, -4, 0);
            }
            else 
            {
                PlayerPrefsX.SetBool("Unbeaten", false);
                GameObject.Find("RematchButton").transform.position = new Vector3(-3, -4, 0);    
                
                
            }
        }
        else
        {
            GameObject.Find("RematchButton").transform.position = new Vector3(-3, -4, 0);    
                
        }
        
        GameObject.Find("Menu").transform.position = new Vector3(3, -4, 0);
        
        
        // Winning level 3 raises the level to 4 and ends arcade mode. The buttons move away, a
        // cover fades in at depth 3, the kept objects are destroyed and stats submitted, WonGame
        // is set, the saved level is deleted and Outro loads.
        if (gm.ArcadeMode && gm.ArcadeLevel > 3)
        {
            GameObject.Find("Menu").transform.position = new Vector3(30, 0, 0);
            GameObject.Find("RematchButton").transform.position = new Vector3(30, 0, 0); 
            GameObject.Find("Continue").transform.position = new Vector3(30, 0, 0);
            
            iTween.CameraFadeAdd();
            iTween.CameraFadeDepth(3);
            
            yield return new WaitForSeconds(2);
            
            iTween.CameraFadeTo(1, 2);
            
            yield return new WaitForSeconds(1.5f);
            
            Destroy(GameObject.Find("GUI"));
            Destroy(GameObject.Find("GameManager"));
            Destroy(GameObject.Find("GeneralManager"));
            Destroy(GameObject.Find("Robot1"));
            Destroy(GameObject.Find("Robot2"));
            
            Kongregate.SubmitStat("ArcadeModeWon", 1);
            
            // Each stat is sent only if its preference is still set. ShowWinner clears Unbeaten on
            // a lost arcade match, and End clears UnbeatenFights on an arcade round lost to the
            // CPU.
            if (PlayerPrefsX.GetBool("Unbeaten"))
            {
                Kongregate.SubmitStat("ArcadeModeWonWithoutLosingAMatch", 1);
            }
            
            if (PlayerPrefsX.GetBool("UnbeatenFights"))
            {
                Kongregate.SubmitStat("ArcadeModeWonWithoutLosingAFight", 1);
            }
            
            PlayerPrefsX.SetBool("WonGame", true);
            PlayerPrefs.DeleteKey("ArcadeLevel");
            
            Application.LoadLevel("Outro");
        }
        else
        {
            // Otherwise the buttons fade in, and 1.5 s later the looping menu music restarts with
            // clipIntroB.
            iTween.FadeTo(GameObject.Find("RematchButton"), 1, 0.25f);
            iTween.FadeTo(GameObject.Find("Continue"), 1, 0.25f);
            iTween.FadeTo(GameObject.Find("Menu"), 1, 0.25f);
            
            yield return new WaitForSeconds(1.5f);
            
            ((MusicManager)FindObjectOfType(typeof(MusicManager))).audio.loop = true;
            ((MusicManager)FindObjectOfType(typeof(MusicManager))).StartClip(((MusicManager)FindObjectOfType(typeof(MusicManager))).clipIntroB);
        }
        
    }
    #endregion Methods 

}
