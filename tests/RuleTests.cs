/*
 * Tests the game's rules by setting Modules' static fields, feeding action lines to the host
 * through Play and PlayLevel, and then reading back Modules, PlayerPrefs, components found in the
 * scene or fields of the game manager. Each RuleTests case inherits a cleared save, a reset
 * Modules and a started host from GameTest. StickTest does not inherit that: it registers its own
 * scene builder under index 2, loads it and runs the host for a fixed time.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void CoinsAreAddedTakenAndSavedOnlyWhenAsked()
    {
        // The expected values are 0 + 30 = 30, kept only in memory, then 30 − 10 = 20, which is
        // also in PlayerPrefs.
        Modules.UpdatePlayerCoin(30, false, true);
        Assert.Equal(30, Modules.playerCoin);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoin"));
        Modules.UpdatePlayerCoin(10, true, false);
        Assert.Equal(20, Modules.playerCoin);
        Assert.Equal(20, PlayerPrefs.GetInt("PlayerCoin"));
    }

    [Fact]
    public void SaveStartsEmptyAndIsReadBack()
    {
        // These are the starting values after GameTest cleared the save: no coins, level 1
        // unlocked, hero 0 selected and only hero 0 owned.
        Assert.Equal((0, 1, 0), (Modules.playerCoin, Modules.levelUnlocked, Modules.idHeroSelect));
        Assert.Equal(new[] { 0 }, Modules.listHeroUnlock);
        Modules.levelUnlocked = 4;
        Modules.SaveLevel();
        Modules.idHeroSelect = 2;
        Modules.listHeroUnlock.Add(2);
        Modules.SaveCharacter();
        Modules.UpdatePlayerCoin(70, true, true);
        // NewRun puts every Modules field back to its first-loaded value, but PlayerPrefs keeps
        // its values in memory, so the checks below can only pass if LoadSave brings 70, 4, 2 and
        // hero 2 back from the save.
        NewRun();
        Modules.LoadSave();
        Assert.Equal((70, 4, 2), (Modules.playerCoin, Modules.levelUnlocked, Modules.idHeroSelect));
        Assert.Equal(new[] { 0, 2 }, Modules.listHeroUnlock);
    }

    [Fact]
    public void RunEndsOnlyOnce()
    {
        PlayLevel(1);
        // Touching Ground is meant to end the run. The jump clip is then set by hand, and it must
        // still be the clip after CheckFail, so a second ending played no sound.
        Play("touch Ground", "Hero PlayAudioJump", "touch CheckFail");
        Assert.Same(Game.audioJump, Game.audioSounds.clip);
    }

    [Fact]
    public void RebornTurnsTheCollidersNearTheObstacleBackOn()
    {
        PlayLevel(1);
        Play("touch Obstacle", "touch Ground", "GameManager RebornHero");
        // Destroyed entries compare equal to null under the Object stub's operator, so they are
        // dropped before checking that the rest are enabled.
        Collider[] near = Modules.hitColliders.Where(c => c != null).ToArray();
        Assert.NotEmpty(near);
        Assert.All(near, c => Assert.True(c.enabled));
    }

    [Fact]
    public void ArrowAndObstacleOnlyVanishWhileLocked()
    {
        // A fixed seed gives level 10 the same random layout on every run, and the count of 9
        // obstacles below depends on it.
        Random.InitState(2);
        PlayLevel(10);
        Play("touch Roof", "touch Arrow", "touch Obstacle");
        Assert.False(Modules.myHeroNow.GetComponent<Rigidbody>().isKinematic);
        Assert.Null(Modules.myHeroNow.GetComponent<MoveDown>());
        Assert.Null(Modules.hitColliders);
        Assert.Equal(9, Object.FindObjectsOfType<CollObstacle>().Length);
    }

    [Fact]
    public void GoingHomeMidFlightEndsTheArrowFlight()
    {
        Random.InitState(2);
        PlayLevel(10);
        // Leaving for home 0.3 s into the arrow flight must stop it, so that the next level starts
        // the hero at pointHeroStart rather than wherever the flight took it.
        Play("touch Arrow", "wait 0.3", "GameManager ButYesExitClick", "wait 0.5");
        PlayLevel(1);
        Assert.Equal(Game.pointHeroStart, Modules.myHeroNow.transform.position);
    }

    [Fact]
    public void ArrowsAreKeptOnlyFromLevel10()
    {
        Random.InitState(2);
        PlayLevel(9);
        Assert.Empty(Object.FindObjectsOfType<CollArrowUp>());
        PlayLevel(10);
        Assert.NotEmpty(Object.FindObjectsOfType<CollArrowUp>());
    }

    [Fact]
    public void TowerStopsAtMaxFloor()
    {
        Modules.maxFloor = 3;
        PlayLevel(5);
        Assert.Equal(5, Game.containFloor.transform.childCount);
    }

    [Fact]
    public void RoofActsOnItsFirstContactOnly()
    {
        PlayLevel(1);
        // The second Roof touch must not change the clip that was set by hand, so it triggered
        // nothing.
        Play("touch Roof", "Hero PlayAudioJump", "touch Roof");
        Assert.Same(Game.audioJump, Game.audioSounds.clip);
    }

    [Fact]
    public void FinishUnlocksOnlyOnAFirstWin()
    {
        Modules.levelUnlocked = 3;
        PlayLevel(1);
        Play("touch Roof", "touch Chest");
        Assert.Equal(3, Modules.levelUnlocked);
        // Coins started at 0 from the cleared save, so winning level 1 must add exactly
        // coinFinishBonus and leave levelUnlocked at 3.
        Assert.Equal(Modules.coinFinishBonus, Modules.playerCoin);
    }

    [Fact]
    public void LevelListLastPageIsFullWhenTheLevelsFillIt()
    {
        Modules.levelUnlocked = 18;
        Play("GameManager ButPlayClick");
        Assert.Equal(9, Game.boxLevelList.GetComponent<BoxLevelList>().listLevel.transform.childCount);
    }

    [Fact]
    public void HeroStoreButtonFollowsWhatTheHeroIs()
    {
        Modules.listHeroUnlock.Add(1);
        // GameObject.Find returns the first active object named ItemHero(Clone), so the store's
        // creation order decides which hero is clicked. Buying then selects hero 1, which shows
        // that the click picked hero 1.
        Play("GameManager ButHeroStore");
        BoxHeroStore store = Game.boxHeroStore.GetComponent<BoxHeroStore>();
        Transform button = store.buttonCost.transform;
        Text label = button.GetChild(0).GetChild(0).GetComponent<Text>();
        Assert.Equal("选择", label.text);
        Play("ItemHero(Clone) ButHeroClick");
        Assert.Equal("解锁", label.text);
        Assert.False(button.GetChild(1).gameObject.activeSelf);
        Play("BoxHeroStore ButBuy");
        Assert.Equal(1, Modules.idHeroSelect);
        Assert.Equal("选择", label.text);
        // Hero 2 is not owned, and the save started with no coins. Buying it must open
        // BoxCoinStore and leave both the selection and the owned list unchanged.
        store.listHeros.transform.GetChild(2).gameObject.SendMessage("ButHeroClick");
        Assert.True(button.GetChild(1).gameObject.activeSelf);
        Assert.False(button.GetChild(0).gameObject.activeSelf);
        Play("BoxHeroStore ButBuy");
        Assert.True(Shown("BoxCoinStore"));
        Assert.Equal(1, Modules.idHeroSelect);
        Assert.DoesNotContain(2, Modules.listHeroUnlock);
    }
}

/// <summary>
/// This class does not derive from GameTest, so it neither clears the save nor resets Modules or
/// starts the host. It builds its own scene instead.
/// </summary>
public class StickTest
{
    [Fact]
    public void StickMovesTheCharacterRelativeToTheCamera()
    {
        Engine.scenes[2] = () =>
        {
            GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            // Turning 90° about y points the camera's forward along +x. Pushing Vertical should
            // therefore move the character along x, not z.
            camera.transform.eulerAngles = new Vector3(0f, 90f, 0f);
            new GameObject("Character").AddComponent<ThidPersonExampleController>();
        };
        SceneManager.LoadScene(2);
        CnInputManager.SetAxis("Vertical", 1f);
        Host.Run(2f / 60f);
        CnInputManager.SetAxis("Vertical", 0f);
        Transform character = GameObject.Find("Character").transform;
        // The expected values equal one step of 1/60 s: x = MovementSpeed / 60, and y = −9.81 / 60
        // from Physics.gravity.
        Assert.Equal(character.GetComponent<ThidPersonExampleController>().MovementSpeed / 60f, character.position.x, 4);
        Assert.Equal(0f, character.position.z, 4);
        Assert.Equal(-9.81f / 60f, character.position.y, 4);
        Assert.Equal(1f, character.forward.x, 4);
    }
}
