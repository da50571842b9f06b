using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean save and a freshly loaded main scene, and plays it through the
/// example's actions.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        NewRun();
        Host.Start();
    }

    // Modules as the game's first run found it.
    static readonly Dictionary<FieldInfo, object> firstRun = typeof(Modules).GetFields().ToDictionary(f => f, f => f.GetValue(null));

    // A new run of the game starts with Modules as first loaded.
    protected static void NewRun()
    {
        foreach (KeyValuePair<FieldInfo, object> field in firstRun)
        {
            field.Key.SetValue(null, field.Value);
        }
    }

    protected static GameManager Game => Modules.gameManager;

    protected static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Act(line);
        }
    }

    // Picks the level in the list and waits until the tower is built and controls unlock.
    protected static void PlayLevel(int level) => Play("GameManager ButPlayClick", "BoxLevelList PlayGame " + level, "wait 8");

    protected static bool Shown(string name) => GameObject.Find(name) != null;
}
