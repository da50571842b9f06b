/*
 * Plays the game end to end through its real objects and checks what the player would see at each
 * step. Each test drives the game with step strings passed to Play: an object name and a message,
 * "wait" with seconds, "move" with coordinates or "touch" with an object name. Game, Modules, Host
 * and PlayerPrefs hold the shared state that the assertions read back. PlayLevel(n) is used
 * wherever a test needs to start inside level n.
 */
using System.Linq;
using MelraTo.ThirdPersonSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played as the player would.
/// </summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Enumerating a Transform yields only its direct children, in sibling order, so grandchildren
    /// never appear and an index like tower[3] depends on spawn order.
    /// </summary>
    static GameObject[] Children(GameObject parent) => parent.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();

    /// <summary>
    /// Reads only animator layer 0, and matches the state that is current there.
    /// </summary>
    static bool IsIn(GameObject o, string state) => o.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    [Fact]
    public void SplashLoadsTheMainScene()
    {
        // After the splash, the GameManager must exist and no Attention object may remain.
        Assert.NotNull(Object.FindObjectOfType<GameManager>());
        Assert.Null(Object.FindObjectOfType<Attention>());
    }

    [Fact]
    public void MainMenuShowsTheSaveAndFollowsEachFrame()
    {
        // The saved coins are set before Host.Start so that the start-up read picks them up.
        PlayerPrefs.SetInt("PlayerCoin", 250);
        Host.Start();
        Assert.Equal("250", Game.m_Coins.text);
        Assert.Equal(new Vector3(0f, 35f, -45f), Game.containCamera.transform.position);
        Assert.True(Game.audioMenu.gameObject.activeSelf);
        Assert.False(Game.audioPlay.gameObject.activeSelf);
        Assert.Single(Game.listFloors, style => style.terrain.gameObject.activeSelf);
        // The meter reads 5 below the camera's height: 35 gives "30.0", and after the move to 17.5
        // one 0.02 s frame gives "12.5".
        Assert.Equal("30.0", Game.textMeter.text);
        Game.AddCoins(10);
        Game.containCamera.transform.position = new Vector3(0f, 17.5f, 0f);
        Host.Run(0.02f);
        Assert.Equal("260", Game.m_Coins.text);
        Assert.Equal("12.5", Game.textMeter.text);
    }

    [Fact]
    public void LevelListOpensOnTheLastPageAndWraps()
    {
        // With 20 levels and nine per page there are three pages: 1–9, 10–18 and 19–20; the list
        // opens on the last page.
        Modules.levelUnlocked = 20;
        Play("GameManager ButPlayClick");
        BoxLevelList box = Game.boxLevelList.GetComponent<BoxLevelList>();
        int[] Levels() => Children(box.listLevel).Select(item => item.GetComponent<ButtonLevel>().level).ToArray();
        Assert.Equal("3", box.textPage.text);
        Assert.Equal(new[] { 19, 20 }, Levels());
        // Going next from page 3 wraps to page 1, and going back twice from page 1 wraps to page 3
        // and then reaches page 2.
        Play("BoxLevelList ButNextPage");
        Assert.Equal(Enumerable.Range(1, 9), Levels());
        Play("BoxLevelList ButBackPage", "BoxLevelList ButBackPage");
        Assert.Equal("2", box.textPage.text);
        Assert.Equal(Enumerable.Range(10, 9), Levels());
        Play("BoxLevelList ButClose", "wait 0.5");
        Assert.False(Shown("BoxLevelList"));
    }

    [Fact]
    public void PlayingALevelBuildsTheTowerAndSpawnsTheHero()
    {
        Modules.levelUnlocked = 2;
        Play("GameManager ButPlayClick", "ItemLevel(Clone) ButLevelClick", "wait 0.5");
        Assert.Equal(2, Modules.levelSelected);
        Assert.True(IsIn(Game.aniScene.gameObject, "PanelPlayPlay"));
        Assert.False(Shown("BoxLevelList"));
        // Half a second after picking the level the floor container is still empty; the tower
        // appears within the next second.
        Assert.Equal(0, Game.containFloor.transform.childCount);
        Play("wait 1");
        GameObject[] tower = Children(Game.containFloor);
        // A level n tower has n + 2 children, a base, n floors and a roof, so at level 2 the roof
        // is at index 3.
        Assert.Equal(new[] { "Base(Clone)", "Roof(Clone)" }, new[] { tower[0].name, tower[3].name });
        Assert.NotEqual(tower[1].name, tower[2].name);
        Material building = tower[0].GetComponent<FirstFloor>().matBuilding[0].material;
        // Single requires the base's building material to belong to exactly one style, whose glass
        // must then appear on both middle floors.
        ListStyleBuilding style = Game.listMat.SelectMany(m => m.mat).Single(m => m.matBuiding == building);
        Assert.All(tower.Skip(1).Take(2), floor => Assert.Same(style.matGlass, floor.GetComponent<Floors>().matGlass[0].material));
        Assert.Equal(1f, Game.boxLoading.GetComponent<BoxLoadLevel>().myProcess.fillAmount);
        Assert.Equal(Game.pointHeroStart, Modules.myHeroNow.transform.position);
        // Control stays locked while the level starts and is released within about four more
        // seconds, with no guide shown.
        Assert.True(Modules.lockControll);
        Play("wait 4");
        Assert.False(Modules.lockControll);
        Assert.False(Modules.showGuide);
        // The camera must have settled within 0.5 units of the hero plus the follower's offset.
        Assert.True(Vector3.Distance(Game.containCamera.transform.position, Modules.myHeroNow.transform.position + Game.containCamera.GetComponent<CameraFollower>().offset) <= 0.5f);
    }

    [Fact]
    public void ClimbingPaysHeightCoins()
    {
        PlayLevel(1);
        // No coins at height 10.5; crossing to 11 pays one height bonus, which is also written to
        // PlayerPrefs.
        Play("move 0 10.5 -4.8");
        Assert.Equal(0, Modules.playerCoin);
        Play("move 0 11 -4.8");
        Assert.Equal(Modules.coinDistanBonus, Modules.playerCoin);
        Assert.Equal(Modules.coinDistanBonus, PlayerPrefs.GetInt("PlayerCoin"));
    }

    [Fact]
    public void ArrowCarriesTheHeroToTheTop()
    {
        // UnityEngine.Random is seeded so that the level's random choices repeat on every run.
        Random.InitState(2);
        PlayLevel(10);
        GameObject hero = Modules.myHeroNow;
        Play("touch Arrow");
        Assert.True(Shown("EffectArrow(Clone)"));
        // While the arrow carries the hero, its body is kinematic and locomotion is off.
        Assert.True(hero.GetComponent<Rigidbody>().isKinematic);
        Assert.False(hero.GetComponent<Locomotion>().enabled);
        Play("wait 3");
        // At level 10 the roof is child 11 (10 floors plus the base before it).
        Transform roof = Game.containFloor.transform.GetChild(11);
        Assert.InRange(hero.transform.position.y, roof.localPosition.y + 3.5f, roof.localPosition.y + 4.5f);
        Assert.False(hero.GetComponent<Rigidbody>().isKinematic);
        Assert.True(hero.GetComponent<Locomotion>().enabled && hero.GetComponent<JumpAbility>().enabled);
        Assert.False(Modules.lockControll);
        // After landing, the input is held forward at (0, 1) and the hero is mid-jump, moving past
        // its start point along z.
        Assert.Equal(new Vector2(0f, 1f), Modules.inputManager.Move);
        Assert.True(IsIn(hero, "Air.Jump"));
        Assert.True(hero.transform.position.z > Game.pointHeroStart.z);
    }

    [Fact]
    public void ObstacleBreaksAndTheHeroFallsToTheGround()
    {
        PlayLevel(1);
        GameObject hero = Modules.myHeroNow;
        Play("touch Obstacle");
        Assert.True(Game.audioBreakObstacle.isPlaying);
        Assert.True(Shown("EffectObstacle(Clone)"));
        // The obstacle is hidden and the hero's collider is off, so the hero drops through.
        Assert.False(Shown("Obstacle"));
        Assert.False(hero.GetComponent<Collider>().enabled);
        float y = hero.transform.position.y;
        Play("wait 0.5");
        Assert.True(IsIn(hero, "Air.Falling"));
        // Within half a second the hero must fall more than 4 units.
        Assert.True(hero.transform.position.y < y - 4f);
        Play("touch Ground");
        y = hero.transform.position.y;
        Play("wait 0.5");
        // After touching the ground, the hero must not move at all.
        Assert.Equal(y, hero.transform.position.y);
        Assert.True(Modules.gameOver);
        Assert.True(Shown("BoxGameOver"));
    }

    [Fact]
    public void FallingIntoTheTriggerEndsTheRun()
    {
        PlayLevel(1);
        Play("move 0 30 -4.8");
        // After climbing to y 30 the fail trigger's holder is expected at y 20.
        Assert.Equal(20f, GameObject.Find("CheckFailHolder").transform.position.y);
        Play("touch CheckFail");
        Assert.True(Modules.gameOver);
        Vector3 camera = Game.containCamera.transform.position;
        Play("move 0 15 -4.8", "wait 0.9");
        // Once the run is over, the camera stays put even when the hero moves.
        Assert.Equal(camera, Game.containCamera.transform.position);
        // The game-over box appears between 0.9 and 1.1 seconds after the fail.
        Assert.False(Shown("BoxGameOver"));
        Play("wait 0.2");
        Assert.True(Shown("BoxGameOver"));
    }

    [Fact]
    public void RebornPutsTheHeroAtItsLastJump()
    {
        PlayLevel(1);
        GameObject hero = Modules.myHeroNow;
        // The last jump is made at (2, 20, -4.8); reborn places the new hero one unit above it.
        Play("move 2 20 -4.8", "Hero PlayAudioJump", "touch CheckFail", "wait 1");
        Assert.Same(Game.audioLose, Game.audioSounds.clip);
        Assert.True(Modules.lockControll);
        Play("GameManager RebornHero");
        // Unity's overloaded == reports a destroyed object as null, which a plain reference check
        // would not see.
        Assert.True(hero == null);
        Assert.Equal(new Vector3(2f, 21f, -4.8f), Modules.myHeroNow.transform.position);
        // The input manager must point at the new hero's component, not the destroyed one.
        Assert.Same(Modules.myHeroNow.GetComponent<UnityInputManager>(), Modules.inputManager);
        Assert.False(Modules.gameOver || Modules.lockControll);
    }

    [Fact]
    public void RoofSteersTheHeroToTheChest()
    {
        PlayLevel(1);
        Transform hero = Modules.myHeroNow.transform, chest = GameObject.Find("Chest").transform;
        float distance = Vector3.Distance(hero.position, chest.position);
        Play("touch Roof", "wait 1");
        Assert.True(Modules.lockControll);
        // Within one second of touching the roof, the hero must be more than one unit closer to
        // the chest.
        Assert.True(Vector3.Distance(hero.position, chest.position) < distance - 1f);
        Assert.True(IsIn(Game.containCamera, "ContainCameraToHigh"));
        Assert.True(Game.audioRoof.gameObject.activeSelf && Game.audioClearLevel.isPlaying);
        Assert.False(Game.levelTextContain.activeSelf);
    }

    [Fact]
    public void ChestFinishesTheLevel()
    {
        PlayLevel(1);
        Play("touch Roof", "touch Chest");
        Vector3 stopped = Modules.myHeroNow.transform.position;
        Assert.True(IsIn(GameObject.Find("Chest"), "ChestOpen"));
        // The run earned no height coins, so the total equals the finish bonus alone; level 2 is
        // unlocked and saved.
        Assert.Equal(Modules.coinFinishBonus, Modules.playerCoin);
        Assert.Equal(2, Modules.levelUnlocked);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelUnlocked"));
        Assert.False(Shown("BoxGameWin"));
        Play("wait 1");
        Assert.True(Shown("BoxGameWin"));
        // The hero stays where it stopped while the win box opens.
        Assert.Equal(stopped, Modules.myHeroNow.transform.position);
    }

    [Fact]
    public void NextLevelAndRetryRebuildTheTower()
    {
        PlayLevel(1);
        // Eight seconds cover the tower build and the unlock of control; the level 2 tower has 4
        // children.
        Play("touch Roof", "touch Chest", "wait 1", "GameManager ButNextLevel", "wait 8");
        Assert.Equal(2, Modules.levelSelected);
        Assert.Equal(4, Game.containFloor.transform.childCount);
        Assert.False(Shown("BoxGameWin") || Modules.lockControll);
        // Retry rebuilds the same level rather than moving on.
        Play("GameManager ButResetClick", "wait 8");
        Assert.Equal(2, Modules.levelSelected);
        Assert.Equal(4, Game.containFloor.transform.childCount);
    }

    [Fact]
    public void HeroStoreBuysUnlocksAndChangesHeroes()
    {
        Game.AddCoins(1000);
        Play("GameManager ButHeroStore");
        BoxHeroStore store = Game.boxHeroStore.GetComponent<BoxHeroStore>();
        GameObject[] items = Children(store.listHeros);
        Assert.Equal(3, items.Length);
        // Child 1 of each store item is its border, coloured selected for the current hero 0 and
        // normal for the others.
        Assert.Equal(store.borderSelected, items[0].transform.GetChild(1).GetComponent<Image>().color);
        Assert.Equal(store.borderNormal, items[1].transform.GetChild(1).GetComponent<Image>().color);
        Play("ItemHero(Clone) ButHeroClick");
        // Hero 1 costs 300, so buying it from 1000 coins leaves 700.
        Assert.Equal("300", store.buttonCost.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Play("BoxHeroStore ButBuy");
        Assert.Equal(700, Modules.playerCoin);
        Assert.True(Game.particleUnlock[0].isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("IdHeroSelect"));
        // Unlocked hero ids are saved as a comma-separated list.
        Assert.Equal("0,1", PlayerPrefs.GetString("ListHeroUnlock"));
        Assert.Equal(store.borderSelected, items[1].transform.GetChild(1).GetComponent<Image>().color);
        // The third item is messaged directly, because all three items share the clone name.
        items[2].SendMessage("ButHeroClick");
        Play("BoxHeroStore Unlock");
        // Unlock selects hero 2 without spending coins.
        Assert.Equal(2, Modules.idHeroSelect);
        Assert.Equal(700, Modules.playerCoin);
        Play("GameManager ChangeCharacter");
        // ChangeCharacter from hero 2, the last of three, is expected to give 0.
        Assert.Equal(0, Modules.idHeroSelect);
        Play("BoxHeroStore ButClose", "wait 0.5");
        Assert.False(Shown("BoxHeroStore"));
    }

    [Fact]
    public void CoinStoreOpensAndCloses()
    {
        Play("GameManager ButCoinStore");
        Assert.True(Shown("BoxCoinStore"));
        Play("BoxCoinStore ButClose", "wait 0.5");
        Assert.False(Shown("BoxCoinStore"));
    }

    [Fact]
    public void QuitAsksInTheMenuAndHomeClearsThePlay()
    {
        Play("GameManager ButQuitClick");
        Assert.True(Shown("BoxQuitGame"));
        Play("GameManager ButNoQuitCLick", "wait 0.5");
        Assert.False(Shown("BoxQuitGame"));
        PlayLevel(1);
        // During play, quit opens the exit box instead of the quit box; confirming it clears the
        // tower and hero and returns the menu.
        Play("GameManager ButQuitClick");
        Assert.True(Shown("BoxExitGame"));
        Play("GameManager ButNoExitCLick", "wait 0.5");
        Assert.False(Shown("BoxExitGame"));
        Play("GameManager ButQuitClick", "GameManager ButYesExitClick", "wait 0.5");
        Assert.False(Shown("BoxExitGame"));
        Assert.Equal(0, Game.containFloor.transform.childCount);
        Assert.True(Modules.myHeroNow == null);
        Assert.True(IsIn(Game.aniScene.gameObject, "PanelPlayMenu"));
        Play("GameManager ButQuitClick", "GameManager ButYesQuitClick");
        // Confirming quit from the menu sets Host.quit.
        Assert.True(Host.quit);
    }

    [Fact]
    public void WatchedAdsRebornOrPayCoins()
    {
        PlayLevel(1);
        Play("touch CheckFail", "wait 1", "GameManager ButWatchAdReborn");
        Assert.False(Modules.gameOver);
        Assert.True(Modules.myHeroNow != null);
        Play("GameManager ButWatchAdCoins");
        // The saved coins equal the video reward alone, since nothing else was earned.
        Assert.Equal(Modules.coinWatchVideo, PlayerPrefs.GetInt("PlayerCoin"));
    }

    [Fact]
    public void SoundSettingsAndRemoveAd()
    {
        Play("Popup PlayAudioPopup");
        Assert.Same(Game.audioPopUp, Game.audioSounds.clip);
        // With Audio at 2 the chest sound must not start; with 0 the bird sound plays.
        PlayerPrefs.SetInt("Audio", 2);
        Play("Popup PlayAudioOpenChest");
        Assert.False(Game.audioChestOpen.isPlaying);
        PlayerPrefs.SetInt("Audio", 0);
        CheckAudioInCam bird = Object.FindObjectOfType<CheckAudioInCam>();
        Assert.True(bird.myAudio.isPlaying);
        // Once the bird's renderer is not visible, its sound stops on the next frame.
        bird.myRenderer.isVisible = false;
        Host.Run(0.02f);
        Assert.False(bird.myAudio.isPlaying);
        bird.myRenderer.isVisible = true;
        Play("GameManager ButPlayClick", "BoxLevelList PlayGame 1");
        // Starting a level silences the bird sound even while it is visible.
        Assert.False(bird.myAudio.isPlaying);
        Assert.True(Shown("AdBanner"));
        // The ad banner shows until RemoveAd is set, and it hides within one frame.
        PlayerPrefs.SetInt("RemoveAd", 1);
        Host.Run(0.02f);
        Assert.False(Shown("AdBanner"));
    }

    [Fact]
    public void OneFpsReadoutStays()
    {
        Host.Start();
        // Exactly one object may carry the Debug tag.
        GameObject[] readouts = GameObject.FindGameObjectsWithTag("Debug");
        Assert.Single(readouts);
        Host.Run(0.6f);
        string text = readouts[0].GetComponent<DebugController>().textDebug.text;
        Assert.StartsWith("FPS:", text);
        // The digits after the four-character "FPS:" prefix are parsed with the invariant culture
        // and compared to 60 at two decimals.
        Assert.Equal(60.0, double.Parse(text.Substring(4), System.Globalization.CultureInfo.InvariantCulture), 2);
    }

    [Fact]
    public void SmallBehaviours()
    {
        RotateSkyBox sky = Object.FindObjectOfType<RotateSkyBox>();
        // The skybox rotation must equal elapsed time times the speed.
        Assert.Equal(Time.time * sky.speed, sky.myMatSky.GetFloat("_Rotation"));
        RelativePosition light = Object.FindObjectOfType<RelativePosition>();
        Vector3 offset = light.transform.position - light.target.position;
        Game.containCamera.transform.position += new Vector3(1f, 2f, 3f);
        Host.Run(0.02f);
        // Moving the camera must leave the light's offset from its target unchanged.
        Assert.True(Vector3.Distance(offset, light.transform.position - light.target.position) < 1e-4f);
        Game.guideFirstTime.SetActive(true);
        // The first-time guide hides itself between 1.4 and 1.6 seconds after it is shown.
        Host.Run(1.4f);
        Assert.True(Game.guideFirstTime.activeSelf);
        Host.Run(0.2f);
        Assert.False(Game.guideFirstTime.activeSelf);
        Play("GameManager ButCoinStore", "BoxCoinStore DisableAuto");
        Assert.False(Shown("BoxCoinStore"));
        CameraFollower follower = Game.containCamera.GetComponent<CameraFollower>();
        follower.SetMoreSmoothTime(-0.5f);
        // The private field addSmooth is read by reflection; SetMoreSmoothTime(-0.5) is expected
        // to make it the negative of smoothFollow.
        Assert.Equal(-follower.smoothFollow, typeof(CameraFollower).GetField("addSmooth", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(follower));
    }
}
