/*
 * Runs a climbing game scene. It builds a tower of floors for the selected level, spawns and
 * respawns the hero, awards distance and video coins, and drives the menus, music and effects.
 * Update calls RunUpdateMakeBuilding each frame, and StartNewLevel feeds it: after one second
 * StartRemakeBuiding picks a random style and sets step counts. Then one tower step runs every
 * fifth frame, removing old floors, stacking a base, random floors and a roof, and finally
 * spawning the hero. GetHeightBuilding, the top of the stack in containFloor, links building,
 * camera placement and arrow flights. The hero, game-over and control-lock flags, level and coins
 * are shared through static Modules fields.
 */
using MelraTo.ThirdPersonSystem;
using ClimbSystem = MelraTo.ThirdPersonSystem.ClimbingSystem;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public List<GameObject> listCharacters;
    /// <summary>
    /// Indexed by indexStyle together with listMat, so listMat needs an entry for each style in
    /// this list.
    /// </summary>
    public List<ListFloors> listFloors;
    public List<ListMaterials> listMat;
    public GameObject roof, floor, checkFail, containFloor, containCamera, boxLoading, boxGameOver, boxGameWin, boxHeroStore, boxCoinStore, boxLevelList, boxExitGame, boxQuitGame;
    public GameObject topRightMenu;
    public SwipeController mySwiper;

    public Text textLevel, textMeter;

    public AudioSource audioSounds, audioReward, audioMenu, audioPlay, audioRoof, audioEffect, audioChestOpen, audioClearLevel, audioSpinGear, audioBreakObstacle, audioHighScore;

    public AudioClip audioJump, audioClimb, audioWin, audioLose, audioBonus, audioUnlock, audioPopUp, audioPopupOver, audioOpenChest, audioLevelClear, audioSpining, audioJumpArrow, audioFirstStepRoof, audioObstacleBreak, audioScoreHigh;

    public List<AudioClip> listAudioEffect;

    public GameObject effectBonus, guideFirstTime;

    public Text m_Coins;

    /// <summary>
    /// Camera height captured in Start, before the menu camera is set; UpdateMeter subtracts it so
    /// the meter reads zero at that origin.
    /// </summary>
    float offsetCamera;
    bool startCreateBuilding;

    /// <summary>
    /// Frames per tower step: one floor is removed or added every fifth frame, and the step counts
    /// in RunUpdateMakeBuilding are multiples of this.
    /// </summary>
    int spaceLoading = 5;

    public Vector3 pointHeroStart = new Vector3(0f, 1f, -4.8f);

    /// <summary>
    /// Frame counter for the current build, reset in StartRemakeBuiding and advanced every frame
    /// while startCreateBuilding is set.
    /// </summary>
    int countRunCreate;
    int totalTimeCreate;
    /// <summary>
    /// Number of children in containFloor when a rebuild starts; that many steps are spent removing
    /// them before anything new is placed.
    /// </summary>
    int totalOldFloor;
    private Image processCreate;

    Transform terrainNow;

    /// <summary>
    /// Last random floor index; -1 lets the first pick of a rebuild be any floor.
    /// </summary>
    int oldIndexFloor = -1;

    int indexStyle, indexMat;

    float offsetYCam = -5f, offsetZCam = -20f;

    [HideInInspector]
    public bool firstStep = true;

    /// <summary>
    /// Hero height at which the last distance bonus was paid, or the spawn height after CreateHero.
    /// </summary>
    float checkBonus;

    public Animator aniScene;
    public List<ParticleSystem> particleUnlock;
    public GameObject levelTextContain;

    bool moveArrow;
    Vector3 velocity = Vector3.zero;
    float smoothTime = 0.75f;
    Vector3 targetMove;
    public GameObject effectArrow, effectObstacle;

    /// <summary>
    /// Degrees turned so far during an arrow flight; the spin stops once it reaches 360.
    /// </summary>
    float rotated;


    /// <summary>
    /// Adds to the shared coin count and writes it under the "PlayerCoin" key at once, so the total
    /// survives even if the app closes straight after.
    /// </summary>
    public void AddCoins(int num)
    {
        Modules.playerCoin += num;
        PlayerPrefs.SetInt("PlayerCoin", Modules.playerCoin);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Loads save data and registers this manager and the character list in Modules before any
    /// Start runs, so other scripts can reach them from their own Start.
    /// </summary>
    void Awake()
    {
        Modules.LoadSave();
        Modules.gameManager = this;
        Modules.listCharacters = listCharacters;
    }
    void Start()
    {
        // Starts in the menu state: the meter origin is read before the camera moves to its menu
        // pose, and a style is picked so the terrain and play music are set before any level is
        // built.
        Modules.UpdatePlayerCoin(0, false, true);
        offsetCamera = containCamera.GetComponent<CameraFollower>().originPoint.y;
        containCamera.GetComponent<CameraFollower>().SetMenuCam();
        PlayAudioMenu();
        RandomTerrain();      
    }

    void Update()
    {
        RunUpdateMakeBuilding();
        UpdateMeter();
        CheckBonusDistance();
        HandleMoveItem();
        UpdateCoins();
        TopRightMenuControl();
    }

    void TopRightMenuControl()
    {
        // Re-activates the menu every frame, so turning it off from elsewhere lasts only until the
        // next Update.
        topRightMenu.SetActive(true); 
    }

    void UpdateMeter()
    {
        textMeter.text = (containCamera.transform.position.y - offsetCamera).ToString("F1");
    }

    void UpdateCoins()
    {
        m_Coins.text = Modules.playerCoin.ToString();
    }

    /// <summary>
    /// Each step runs when countRunCreate is a multiple of spaceLoading, and the stages follow from
    /// the counter. Example: with 3 old floors and level 2, totalTimeCreate is 35. Steps 0, 5 and
    /// 10 remove floors, 15 places the base, 20 and 25 place random floors, 30 places the roof and
    /// hero, and 35 finishes. Spacing steps apart also means a floor removed by Destroy is gone
    /// before the next step reads the top child.
    /// </summary>
    void RunUpdateMakeBuilding()
    {
        if (startCreateBuilding == true)
        {
            if (countRunCreate % spaceLoading == 0)
            {

                if (countRunCreate < totalTimeCreate)
                {
                    int levelSelected = Modules.levelSelected;
                    // Levels above maxFloor build a maxFloor-high tower; StartRemakeBuiding clamps
                    // the same way so the step counts match.
                    if (levelSelected > Modules.maxFloor)
                    {
                        levelSelected = Modules.maxFloor;
                    }

                    // Removal always takes the topmost child and lowers the camera by its height;
                    // a base floor without Floors counts as pointHeroStart.y tall.
                    if (countRunCreate < (totalOldFloor * spaceLoading))
                    {
                        Floors floorScript = containFloor.transform.GetChild(containFloor.transform.childCount - 1).GetComponent<Floors>();
                        FirstFloor firstFloorScript = containFloor.transform.GetChild(containFloor.transform.childCount - 1).GetComponent<FirstFloor>();
                        float h = 0f;
                        if(floorScript != null)
                        {
                            h = floorScript.height;
                        }
                        else if(firstFloorScript != null)
                        {
                            h = pointHeroStart.y;
                        }

                        containCamera.transform.position = new Vector3(containCamera.transform.position.x, containCamera.transform.position.y - h, containCamera.transform.position.z);
                        Destroy(containFloor.transform.GetChild(containFloor.transform.childCount - 1).gameObject);
                    }
                    else if (countRunCreate == (totalOldFloor * spaceLoading))
                    {
                        GameObject floord = Instantiate(floor, containFloor.transform);
                        // The base floor is stretched to pointHeroStart.y and placed at zero, so
                        // its top sits exactly at the hero's start height.
                        floord.transform.localScale = new Vector3(floord.transform.localScale.x, pointHeroStart.y, floord.transform.localScale.z);
                        floord.transform.localPosition = Vector3.zero;
                        foreach (Renderer rd in floord.GetComponent<FirstFloor>().matBuilding)
                        {
                            rd.material = listMat[indexStyle].mat[indexMat].matBuiding;
                        }

                        containCamera.transform.position = new Vector3(containCamera.transform.position.x, containCamera.transform.position.y + pointHeroStart.y, containCamera.transform.position.z);
                    }
                    else if (countRunCreate < (totalOldFloor + levelSelected + 1) * spaceLoading)
                    {
                        float pointy = GetHeightBuilding();

                        int randomFl = 0;
                        // Rerolls until the pick differs from the previous floor, so two
                        // neighbouring floors never use the same prefab.
                        do
                        {
                            randomFl = Random.Range(0, listFloors[indexStyle].floors.Count);
                        }
                        while (randomFl == oldIndexFloor);
                        oldIndexFloor = randomFl;

                        GameObject floor = Instantiate(listFloors[indexStyle].floors[randomFl], containFloor.transform);
                        // Each floor sits on the current top of the stack, and the camera rises by
                        // its height to follow the growing tower.
                        floor.transform.localPosition = new Vector3(0f, pointy, 0f);
                        Floors floorScript = floor.GetComponent<Floors>();
                        if(floorScript != null)
                        {
                            float h = floorScript.height;
                            containCamera.transform.position = new Vector3(containCamera.transform.position.x, containCamera.transform.position.y + h, containCamera.transform.position.z);
                        }

                        foreach (Renderer rd in floor.GetComponent<Floors>().matBuilding)
                        {
                            rd.material = listMat[indexStyle].mat[indexMat].matBuiding;
                        }

                        foreach (Renderer rd in floor.GetComponent<Floors>().matGlass)
                        {
                            rd.material = listMat[indexStyle].mat[indexMat].matGlass;
                        }
                    }
                    else
                    {
                        // The roof step is the last one under totalTimeCreate; the hero is spawned
                        // with it, and the next step finishes the build.
                        float pointy = GetHeightBuilding();
                        GameObject roofd = Instantiate(roof, containFloor.transform);
                        roofd.transform.localPosition = new Vector3(0f, pointy, 0f);

                        foreach (Renderer rd in roofd.GetComponent<Floors>().matBuilding)
                        {
                            rd.material = listMat[indexStyle].mat[indexMat].matBuiding;
                        }

                        CreateHero();
                    }
                }
                else
                {
                    // Clears the game-over flag set by StartNewLevel, stops the builder, hides the
                    // loading box, and puts the camera at the tower top plus the follower's
                    // offset.
                    Modules.gameOver = false;
                    startCreateBuilding = false;
                    boxLoading.GetComponent<Animator>().Play("BoxHide");
                    CameraFollower camFollower = containCamera.GetComponent<CameraFollower>();
                    containCamera.transform.position = new Vector3(camFollower.originPoint.x, GetHeightBuilding() + camFollower.offset.y, camFollower.originPoint.z);
                    camFollower.SetEffectStartLevel();
                }
            }
            countRunCreate++;
            // Loading bar shows the share of frames done, e.g. 14 of 35 gives 0.4.
            processCreate.fillAmount = (float)countRunCreate / totalTimeCreate;
        }
        
    }

    /// <summary>
    /// Returns the local height of the tower top: the last child's y plus its Floors height, or
    /// plus pointHeroStart.y when it has no Floors. An empty container gives pointHeroStart.y.
    /// Example: last floor at y 4 with height 3 gives 7.
    /// </summary>
    float GetHeightBuilding()
    {
        float re = pointHeroStart.y;
        if (containFloor.transform.childCount > 0)
        {
            Transform lastChild = containFloor.transform.GetChild(containFloor.transform.childCount - 1);
            Floors floorScript = lastChild.GetComponent<Floors>();
            float h = pointHeroStart.y;
            if(floorScript != null)
            {
                h = lastChild.GetComponent<Floors>().height;
            }
            
            re = lastChild.transform.localPosition.y + h;
        }
        return re;
    }

    /// <summary>
    /// Sets gameOver while the tower is rebuilt, shows the loading box and level title, and starts
    /// the rebuild one second later by method name, so renaming StartRemakeBuiding silently stops
    /// it.
    /// </summary>
    public void StartNewLevel()
    {
        ActiveAudioRoof(false);
        PlayAudioMenu();

        Modules.gameOver = true;
        boxLoading.SetActive(true);
        processCreate = boxLoading.GetComponent<BoxLoadLevel>().myProcess;
        processCreate.fillAmount = 0f;
        SetShowHideLevelText(true);
        textLevel.text = "Level: " + Modules.levelSelected.ToString();
        Invoke("StartRemakeBuiding", 1f);
    }

    void StartRemakeBuiding()
    {
        oldIndexFloor = -1;

        // Places the loading camera above the old tower's top, offset by offsetYCam and
        // offsetZCam, before the old floors start coming down.
        float pointy = GetHeightBuilding() + 8f;
        containCamera.GetComponent<CameraFollower>().SetPointLoad();
        containCamera.transform.position = new Vector3(containCamera.transform.position.x, pointy + offsetYCam, containCamera.transform.position.z + offsetZCam);
        startCreateBuilding = true;

        // The style must be chosen before indexMat, which indexes into that style's material list.
        RandomTerrain();
        indexMat = Random.Range(0, listMat[indexStyle].mat.Count);

        countRunCreate = 0;

        // Read before any floor is removed; the removal stage and totalTimeCreate depend on it.
        // The +2 covers the base floor and roof, and the finish step comes one step after the
        // roof.
        totalOldFloor = containFloor.transform.childCount;
        int levelSelected = Modules.levelSelected;
        if(levelSelected > Modules.maxFloor)
        {
            levelSelected = Modules.maxFloor;
        }        
        totalTimeCreate = (totalOldFloor + levelSelected + 2) * spaceLoading;

        if (Modules.myHeroNow != null)
        {
            Destroy(Modules.myHeroNow);
        }
    }

    /// <summary>
    /// Switches to a random style: sets the play music clip and swaps which terrain object is
    /// active, hiding the one shown before.
    /// </summary>
    void RandomTerrain()
    {
        indexStyle = Random.Range(0, listFloors.Count);
        audioPlay.GetComponent<AudioSource>().clip = listFloors[indexStyle].background;
        if(terrainNow != null)
        {
            terrainNow.gameObject.SetActive(false);
        }
        terrainNow = listFloors[indexStyle].terrain;
        terrainNow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Spawns the prefab whose Characters id equals idHeroSelect at pointHeroStart, replacing any
    /// hero. The bonus baseline is reset to the start height. The input manager lookup runs after
    /// the spawn, so it can find one created with the hero.
    /// </summary>
    public void CreateHero()
    {
        for (int i = 0; i < Modules.listCharacters.Count; i++)
        {
            if (Modules.listCharacters[i].GetComponent<Characters>().id == Modules.idHeroSelect)
            {
                if (Modules.myHeroNow != null)
                {
                    Destroy(Modules.myHeroNow);
                }
                Modules.myHeroNow = Instantiate(Modules.listCharacters[i], pointHeroStart, Quaternion.identity);
                Modules.myHeroNow.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
                checkBonus = pointHeroStart.y;
                break;
            }
        }
        Modules.inputManager = FindObjectOfType<UnityInputManager>();
        firstStep = true;
        checkFail.GetComponent<CheckFail>().ResetPoint();
    }

    /// <summary>
    /// Respawns at Modules.pointBeforeHero, which PlayAudioJump records at each jump, and restores
    /// colliders, play state, controls and camera following. checkBonus is left as it was, so
    /// distance bonuses continue from the last payout.
    /// </summary>
    public void RebornHero()
    {
        if (boxGameOver.activeSelf == true)
            boxGameOver.GetComponent<Animator>().Play("BoxHide");

        checkFail.GetComponent<CheckFail>().ResetPoint();
        Modules.SetCollider(true);
        for (int i = 0; i < Modules.listCharacters.Count; i++)
        {
            if (Modules.listCharacters[i].GetComponent<Characters>().id == Modules.idHeroSelect)
            {
                if (Modules.myHeroNow != null)
                {
                    Destroy(Modules.myHeroNow);
                }
                Modules.myHeroNow = Instantiate(Modules.listCharacters[i], Modules.pointBeforeHero, Quaternion.identity);
                Modules.myHeroNow.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
                break;
            }
        }
        Modules.inputManager = FindObjectOfType<UnityInputManager>();
        Modules.gameOver = false;
        Modules.lockControll = false;
        containCamera.GetComponent<CameraFollower>().UnlockFollower();
    }

    void CheckBonusDistance()
    {
        if (Modules.myHeroNow == null)
        {
            return;
        }

        // Pays each time the hero climbs distanBonus above the last payout height, then moves the
        // baseline to the current height. Example: distance 10, baseline 1, hero at 11.4 pays once
        // and the new baseline is 11.4, so the extra 0.4 is not carried over.
        if (Modules.myHeroNow.transform.position.y - checkBonus >= Modules.distanBonus)
        {
            checkBonus = Modules.myHeroNow.transform.position.y;
            Modules.UpdatePlayerCoin(Modules.coinDistanBonus, true, true);
        }
    }

    public void ShowBoxGameOver()
    {
        boxGameOver.SetActive(true);
    }

    public void ShowBoxGameWin()
    {
        boxGameWin.SetActive(true);
    }

    public void ButResetClick()
    {
        if (boxGameOver.activeSelf == true)
            boxGameOver.GetComponent<Animator>().Play("BoxHide");
        if (boxGameWin.activeSelf == true)
            boxGameWin.GetComponent<Animator>().Play("BoxHide");

        StartNewLevel();
    }

    public void ButNextLevel()
    {
        // Raises the level first, so the StartNewLevel reached through ButResetClick builds the
        // next level.
        Modules.levelSelected++;
        ButResetClick();
    }

    /// <summary>
    /// indexScene 1 asks whether to leave the level, 0 asks whether to quit the app, and other
    /// values open nothing.
    /// </summary>
    public void ButQuitClick()
    {
        if (Modules.indexScene == 1)
        {
            boxExitGame.SetActive(true);
        }
        else if (Modules.indexScene == 0)
        {
            boxQuitGame.SetActive(true);
        }
    }

    /// <summary>
    /// Returns to the menu: every floor and the hero are destroyed, the roof sound stops, and any
    /// open result panel is hidden. A later StartNewLevel then starts from an empty container.
    /// </summary>
    public void ButHomeOverClick()
    {
        Modules.indexScene = 0;
        SetMenuScene();
        ActiveAudioRoof(false);
        foreach (Transform tr in containFloor.transform)
        {
            Destroy(tr.gameObject);
        }

        if (Modules.myHeroNow != null)
        {
            Destroy(Modules.myHeroNow);
        }
        if (boxGameOver.activeSelf == true)
            boxGameOver.GetComponent<Animator>().Play("BoxHide");
        if (boxGameWin.activeSelf == true)
            boxGameWin.GetComponent<Animator>().Play("BoxHide");
    }

    public void ButYesExitClick()
    {
        ButNoExitCLick();
        ButHomeOverClick();
    }

    public void ButNoExitCLick()
    {
        boxExitGame.GetComponent<Animator>().Play("BoxHide");
    }

    public void ButYesQuitClick()
    {
        print("Quit");
        SDKManager.Instance.QuitByType();
    }

    public void ButNoQuitCLick()
    {
        boxQuitGame.GetComponent<Animator>().Play("BoxHide");
    }

    /// <summary>
    /// The sound methods that use audioSounds share one source, so each new clip cuts off the one
    /// playing before it.
    /// </summary>
    public void PlayAudioClimb()
    {
        audioSounds.clip = audioClimb;
        audioSounds.Play();
    }

    public void PlayAudioJump()
    {
        audioSounds.clip = audioJump;
        audioSounds.Play();

        // Jumping also detaches the hero from any parent and stores a respawn point one unit above
        // it, which RebornHero uses.
        Modules.myHeroNow.transform.parent = null;
        Modules.pointBeforeHero = new Vector3(Modules.myHeroNow.transform.position.x, Modules.myHeroNow.transform.position.y + 1f, Modules.myHeroNow.transform.position.z);
    }

    public void PlayAudioJumpArrow()
    {
        audioSounds.clip = audioJumpArrow;
        audioSounds.Play();
    }

    public void PlayAudioWin()
    {
        audioSounds.clip = audioWin;
        audioSounds.Play();
    }

    public void PlayAudioLose()
    {
        audioSounds.clip = audioLose;
        audioSounds.Play();
    }

    public void PlayAudioBonus()
    {
        audioReward.clip = audioBonus;
        audioReward.Play();
    }

    public void PlayAudioUnlock()
    {
        audioSounds.clip = audioUnlock;
        audioSounds.Play();
    }

    public void PlayAudioFirstStep()
    {
        audioSounds.clip = audioFirstStepRoof;
        audioSounds.Play();
    }

    public void PlayAudioBreakObstacle()
    {
        audioBreakObstacle.clip = audioObstacleBreak;
        audioBreakObstacle.Play();
    }

    public void PlayAudioClearLevel()
    {
        audioClearLevel.clip = audioLevelClear;
        audioClearLevel.Play();
    }

    public void PlayAudioOpenChest()
    {
        audioChestOpen.clip = audioOpenChest;
        audioChestOpen.Play();
    }

    public void PlayAudioSpinGear()
    {
        audioSpinGear.clip = audioSpining;
        audioSpinGear.Play();
    }

    public void PlayAudioHighScore()
    {
        audioHighScore.clip = audioScoreHigh;
        audioHighScore.Play();
    }

    /// <summary>
    /// Uses a separate pop-up clip while the game-over panel is open.
    /// </summary>
    public void PlayAudioPopUp()
    {
        if (boxGameOver.activeSelf == true)
        {
            audioSounds.clip = audioPopupOver;
        }
        else
        {
            audioSounds.clip = audioPopUp;
        }
        audioSounds.Play();
    }

    public void PlayAudioEffect()
    {
        audioEffect.clip = listAudioEffect[Random.Range(0, listAudioEffect.Count)];
        audioEffect.Play();
    }

    /// <summary>
    /// Cycles the selected hero id, wrapping to 0 at the list count; e.g. with 3 characters, 2
    /// becomes 0.
    /// </summary>
    public void ChangeCharacter()
    {
        Modules.idHeroSelect++;
        if (Modules.idHeroSelect >= Modules.listCharacters.Count)
        {
            Modules.idHeroSelect = 0;
        }
    }

    public void ButHeroStore()
    {
        boxHeroStore.SetActive(true);
        boxHeroStore.GetComponent<BoxHeroStore>().CallStart();
    }

    public void ButCoinStore()
    {
        boxCoinStore.SetActive(true);
        boxCoinStore.GetComponent<BoxCoinStore>().CallStart();
    }

    public void ButPlayClick()
    {
        boxLevelList.SetActive(true);
        boxLevelList.GetComponent<BoxLevelList>().CallStart();
    }

    public void SetPlayScene()
    {
        aniScene.Play("PanelPlayPlay");
    }

    /// <summary>
    /// Music is switched by activating objects: play music on, menu music off. PlayAudioMenu does
    /// the reverse, so at most one of the two objects stays active.
    /// </summary>
    public void PlayAudioPlay()
    {
        if(audioMenu.gameObject.activeSelf == true)
        {
            audioMenu.gameObject.SetActive(false);
        }
        if (audioPlay.gameObject.activeSelf == false)
        {
            audioPlay.gameObject.SetActive(true);
        }
    }

    public void SetMenuScene()
    {
        aniScene.Play("PanelPlayMenu");
        PlayAudioMenu();
        containCamera.GetComponent<CameraFollower>().SetMenuCam();
    }

    public void PlayAudioMenu()
    {
        if (audioMenu.gameObject.activeSelf == false)
        {
            audioMenu.gameObject.SetActive(true);
        }
        if (audioPlay.gameObject.activeSelf == true)
        {
            audioPlay.gameObject.SetActive(false);
        }
    }

    public void ActiveAudioRoof(bool play)
    {
        audioRoof.gameObject.SetActive(play);
    }

    public void PlayUnlockParticle()
    {
        foreach (ParticleSystem pa in particleUnlock)
        {
            pa.Play();
        }
    }

    public void SetShowHideLevelText(bool show)
    {
        levelTextContain.SetActive(show);
    }

    /// <summary>
    /// Effect instances remove themselves after three seconds.
    /// </summary>
    public void ShowEffectArrow(Vector3 point)
    {
        Destroy(Instantiate(effectArrow, point, Quaternion.identity), 3f);
    }

    public void ShowEffectObstacle(Vector3 point)
    {
        Destroy(Instantiate(effectObstacle, point, Quaternion.identity), 3f);
    }

    /// <summary>
    /// Starts an arrow flight to the tower top. The hero is made kinematic without gravity and lets
    /// go of a ladder (typeHold 0) or wall (typeHold 1). Its movement abilities are turned off,
    /// controls lock, and input is cleared so HandleMoveItem alone moves it. The target keeps the
    /// hero's x and z at the tower-top height.
    /// </summary>
    public void MoveArrowItem()
    {
        Modules.myHeroNow.transform.parent = null;
        Modules.myHeroNow.GetComponent<Rigidbody>().useGravity = false;
        Modules.myHeroNow.GetComponent<Rigidbody>().isKinematic = true;
        if (Modules.typeHold == 0)
        {
            Modules.myHeroNow.GetComponent<ClimbSystem.ClimbLadderAbility>().SetLeaveObject();
        }
        Modules.myHeroNow.GetComponent<ClimbSystem.ClimbLadderAbility>().enabled = false;
        if (Modules.typeHold == 1)
        {
            Modules.myHeroNow.GetComponent<ClimbSystem.ClimbingAbility>().SetLeaveObject();
        }
        Modules.myHeroNow.GetComponent<ClimbSystem.ClimbingAbility>().enabled = false;
        Modules.myHeroNow.GetComponent<JumpAbility>().enabled = false;
        Modules.myHeroNow.GetComponent<FallAbility>().enabled = false;
        Modules.myHeroNow.GetComponent<Locomotion>().enabled = false;
        Modules.myHeroNow.GetComponent<ThirdPersonSystem>().enabled = false;
        Modules.lockControll = true;
        moveArrow = true;
        targetMove = new Vector3(Modules.myHeroNow.transform.position.x, GetHeightBuilding(), Modules.myHeroNow.transform.position.z);
        containCamera.GetComponent<CameraFollower>().SetMoreSmoothTime(-0.3f);
        Modules.inputManager.Move = Vector2.zero;
        PlayAudioJumpArrow();
        rotated = 0f;
    }

    /// <summary>
    /// Eases the hero toward the target with a 0.75 s smooth time while spinning it at 500 degrees
    /// per second, which completes one turn in about 0.72 s.
    /// </summary>
    void HandleMoveItem()
    {
        if (moveArrow == false)
            return;

        // Going home or to a new level destroys the hero mid-flight; the flight ends with it.
        if (Modules.myHeroNow == null)
        {
            moveArrow = false;
            containCamera.GetComponent<CameraFollower>().SetMoreSmoothTime(0f);
            return;
        }

        Modules.myHeroNow.transform.position = Vector3.SmoothDamp(Modules.myHeroNow.transform.position, targetMove, ref velocity, smoothTime);
        if (rotated < 360f)
        {
            rotated += Time.deltaTime * 500f;
            Modules.myHeroNow.transform.eulerAngles = new Vector3(0f, rotated, 0f);
        }

        // Within 0.5 units of the target the flight ends. Physics and abilities come back, the
        // climbing hold is released, and forward input plus a jump press are sent, so the hero
        // moves off the arrival point. Rotation is then reset.
        if (Vector3.Distance(Modules.myHeroNow.transform.position, targetMove) <= 0.5f)
        {
            moveArrow = false;

            Modules.myHeroNow.GetComponent<Rigidbody>().useGravity = true;
            Modules.myHeroNow.GetComponent<Rigidbody>().isKinematic = false;
            Modules.myHeroNow.GetComponent<ClimbSystem.ClimbLadderAbility>().enabled = true;
            Modules.myHeroNow.GetComponent<ClimbSystem.ClimbingAbility>().enabled = true;
            Modules.myHeroNow.GetComponent<JumpAbility>().enabled = true;
            Modules.myHeroNow.GetComponent<FallAbility>().enabled = true;
            Modules.myHeroNow.GetComponent<Locomotion>().enabled = true;
            Modules.myHeroNow.GetComponent<ThirdPersonSystem>().enabled = true;
            Modules.lockControll = false;
            Modules.myHeroNow.GetComponent<ClimbSystem.ClimbingAbility>().SetLeaveObject();
            Modules.inputManager.Move = new Vector2(0f, 1f);
            Modules.inputManager.jumpButton.SetButtonState(true, false, true);
            containCamera.GetComponent<CameraFollower>().SetMoreSmoothTime(0f);
            Modules.myHeroNow.transform.eulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Both ad buttons share one reward callback; typeWatchVideo is stored first so
    /// RewardWatchVideo knows to respawn (0) or grant coins (any other value).
    /// </summary>
    public void ButWatchAdReborn()
    {
        Modules.typeWatchVideo = 0;
        SDKManager.Instance.ShowRewardVideo(RewardWatchVideo);
    }

    public void ButWatchAdCoins()
    {
        Modules.typeWatchVideo = 1;
        SDKManager.Instance.ShowRewardVideo(RewardWatchVideo);
    }

    void RewardWatchVideo()
    {
        if (Modules.typeWatchVideo == 0)
        {
            RebornHero();
        }
        else
        {
            AddCoins(Modules.coinWatchVideo);
        }
    }
}


/// <summary>
/// Building and glass materials for one colour variant of a style.
/// </summary>
[System.Serializable]
public class ListStyleBuilding
{
    public Material matBuiding, matGlass;
    public ListStyleBuilding(Material matBuidingInput, Material matGlassInput)
    {
        matBuiding = matBuidingInput;
        matGlass = matGlassInput;
    }
}

/// <summary>
/// Material variants for one style, picked at random per level through indexMat.
/// </summary>
[System.Serializable]
public class ListMaterials
{
    public List<ListStyleBuilding> mat;
    public ListMaterials(List<ListStyleBuilding> matInput)
    {
        mat = matInput;
    }
}

/// <summary>
/// One building style: its floor prefabs, a terrain object shown while the style is active, and its
/// play music.
/// </summary>
[System.Serializable]
public class ListFloors
{
    public List<GameObject> floors;
    public Transform terrain;
    public AudioClip background;
    public ListFloors(List<GameObject> floorsInput, Transform terrainInput, AudioClip backgroundInput)
    {
        floors = floorsInput;
        terrain = terrainInput;
        background = backgroundInput;
    }
}
