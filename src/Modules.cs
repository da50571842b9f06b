using System.Collections.Generic;
using UnityEngine;
using MelraTo.ThirdPersonSystem;

/// <summary>
/// The game's shared state and its save in PlayerPrefs.
/// </summary>
public static class Modules
{
    public static GameManager gameManager;
    public static List<GameObject> listCharacters;
    public static GameObject myHeroNow;
    public static UnityInputManager inputManager;

    public static int playerCoin;
    public static int levelSelected = 1;
    public static int levelUnlocked = 1;
    public static int maxFloor = 30;
    public static int idHeroSelect = 0;
    public static List<int> listHeroUnlock = new List<int> { 0 };

    public static int coinFinishBonus = 50;
    public static int coinDistanBonus = 5;
    public static float distanBonus = 10f;
    public static int coinWatchVideo = 100;

    public static bool gameOver;
    public static bool lockControll;
    public static bool showGuide = true;
    public static Collider[] hitColliders;
    public static Vector3 pointBeforeHero;
    public static int indexScene = 0; //0 menu, 1 play
    public static int typeHold = 0; //0 ladder, 1 climbing hold
    public static int typeWatchVideo; //0 reborn, 1 coins

    public static void LoadSave()
    {
        playerCoin = PlayerPrefs.GetInt("PlayerCoin", 0);
        levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked", 1);
        idHeroSelect = PlayerPrefs.GetInt("IdHeroSelect", 0);
        listHeroUnlock = new List<int>();
        foreach (string id in PlayerPrefs.GetString("ListHeroUnlock", "0").Split(','))
        {
            listHeroUnlock.Add(int.Parse(id));
        }
    }

    public static void SaveCharacter()
    {
        PlayerPrefs.SetInt("IdHeroSelect", idHeroSelect);
        PlayerPrefs.SetString("ListHeroUnlock", string.Join(",", listHeroUnlock));
        PlayerPrefs.Save();
    }

    public static void SaveLevel()
    {
        PlayerPrefs.SetInt("LevelUnlocked", levelUnlocked);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds num, or takes it when add is false; AddCoins saves it under "PlayerCoin".
    /// </summary>
    public static void UpdatePlayerCoin(int num, bool save, bool add)
    {
        if (!add)
        {
            num = -num;
        }
        if (save)
        {
            gameManager.AddCoins(num);
        }
        else
        {
            playerCoin += num;
        }
    }

    /// <summary>
    /// Ends the run once: the box shows at once on the ground, a second later after a fall.
    /// </summary>
    public static void SetGameOver(bool onGround)
    {
        if (gameOver)
        {
            return;
        }
        gameOver = true;
        lockControll = true;
        gameManager.PlayAudioLose();
        if (onGround)
        {
            gameManager.ShowBoxGameOver();
        }
        else
        {
            gameManager.Invoke("ShowBoxGameOver", 1f);
        }
    }

    /// <summary>
    /// Turns on or off the colliders CollObstacle stored near the obstacle.
    /// </summary>
    public static void SetCollider(bool enable)
    {
        if (hitColliders == null)
        {
            return;
        }
        foreach (Collider coll in hitColliders)
        {
            if (coll != null)
            {
                coll.enabled = enable;
            }
        }
    }
}
