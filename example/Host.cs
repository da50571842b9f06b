/*
 * Drives the game from text commands instead of a real player loop. Start resets quit, asks for
 * scene 0 and runs frames; Run steps Engine.Frame in 1/60 s frames and, after each one, moves
 * animators out of two named states once they have played long enough. Act applies one command to
 * the current hero or to an object found by name, then runs one frame so the scripts react before
 * Status reads Modules and GameManager. quit, raised by Application.quitting, cuts Run's loop
 * short.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine's part: runs the frames at 60 a second, ends the animation clips that the scripts
/// wait for, and passes on the player's actions, one a line:
/// "object Method [number]", "touch object", "move x y z", "wait seconds".
/// </summary>
public static class Host
{
    const float frame = 1f / 60f;
    public static bool quit;

    /// <summary>
    /// The static constructor runs before any Host member is first used, so the scene builders are
    /// registered before Start's LoadScene(0) needs them.
    /// </summary>
    static Host()
    {
        Scenes.Register();
        Application.quitting += () => quit = true;
    }

    // Loads scene 0, whose Attention goes on to the main scene.
    public static void Start()
    {
        quit = false;
        SceneManager.LoadScene(0);
        Run(0.1f);
    }

    public static void Run(float seconds)
    {
        // The count is seconds over one frame, rounded: 0.1 s gives 6 frames, 2 s gives 120, and
        // under half a frame gives none.
        for (int i = 0; i < Math.Round(seconds / frame) && !quit; i++)
        {
            Engine.Frame(frame);
            foreach (Animator animator in UnityEngine.Object.FindObjectsOfType<Animator>())
            {
                float played = Time.time - animator.stateTime;
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("ContainCameraToIdle") && played >= 2f)
                {
                    animator.Play("ContainCameraIdle");
                }
                else if (animator.GetCurrentAnimatorStateInfo(0).IsName("BoxHide") && played >= 0.5f)
                {
                    animator.gameObject.SendMessage("DisableAuto");
                }
            }
        }
    }

    public static void Act(string line)
    {
        // Empty words are dropped, so extra spaces are harmless; a command short of its numbers,
        // such as "wait" alone, throws when words[1] is read.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject hero = Modules.myHeroNow;
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "wait")
        {
            // wait returns here, skipping the single frame that the other commands run at the end.
            Run(Number(words[1]));
            return;
        }
        if (words[0] == "move" && hero != null)
        {
            hero.transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
        }
        else if (words[0] == "touch" && hero != null)
        {
            GameObject target = Find(words[1]);
            // Both a trigger and a collision message go out, each allowed to find no receiver, so
            // the target reacts whichever handler it has.
            target?.SendMessage("OnTriggerEnter", hero.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
            target?.SendMessage("OnCollisionEnter", new Collision { gameObject = hero }, SendMessageOptions.DontRequireReceiver);
        }
        else if (words[0] == "move" || words[0] == "touch")
        {
            Console.WriteLine("no hero");
        }
        else
        {
            // Any other first word names an object: "Chest Open 2" calls Open with 2f, "Chest
            // Open" calls it with null.
            Find(words[0])?.SendMessage(words.Length > 1 ? words[1] : "", words.Length > 2 ? (object)Number(words[2]) : null);
        }
        Run(frame);
    }

    /// <summary>
    /// InvariantCulture makes "0.5" parse the same in every locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // The active object of that name, or the copy of that name.
    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
        if (found == null)
        {
            Console.WriteLine("no active object named " + name);
        }
        return found;
    }

    public static string Status()
    {
        GameManager gm = Modules.gameManager;
        GameObject[] boxes = { gm.boxLoading, gm.boxGameOver, gm.boxGameWin, gm.boxHeroStore, gm.boxCoinStore, gm.boxLevelList, gm.boxExitGame, gm.boxQuitGame };
        return string.Format("coins {0} | unlocked {1} | level {2} | hero {3} at {4} | metre {5} | boxes [{6}] | gameOver {7} | lock {8}",
            Modules.playerCoin, Modules.levelUnlocked, Modules.levelSelected, Modules.idHeroSelect,
            Modules.myHeroNow == null ? "-" : Modules.myHeroNow.transform.position.ToString(), gm.textMeter.text,
            string.Join(" ", boxes.Where(b => b.activeSelf).Select(b => b.name)), Modules.gameOver, Modules.lockControll);
    }
}
