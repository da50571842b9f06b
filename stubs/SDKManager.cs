// Stand-in for the publisher's platform SDK: it shows no ads and quits through the engine.
using System;
using UnityEngine;

public class SDKManager
{
    public static readonly SDKManager Instance = new SDKManager();

    public void QuitByType() => Application.Quit();

    // Plays no video and reports it watched at once.
    public void ShowRewardVideo(Action onWatched) => onWatched();
}
