/*
 * Forwards popup, chest-opening and gear-spin sound requests to the shared game manager unless the
 * saved "Audio" preference equals 2.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour
{
    void PlayAudioPopup()
    {
        // A stored value of 2 suppresses the sound; any other value, including the default 0 when
        // the key is absent, lets it play.
        if(PlayerPrefs.GetInt("Audio")==2)
        {
            return;
        }
        Modules.gameManager.PlayAudioPopUp();
    }
    void PlayAudioOpenChest()
    {
        if (PlayerPrefs.GetInt("Audio") == 2)
        {
            return;
        }
        Modules.gameManager.PlayAudioOpenChest();
    }
    void PlayAudioSpinGear()
    {
        if (PlayerPrefs.GetInt("Audio") == 2)
        {
            return;
        }
        Modules.gameManager.PlayAudioSpinGear();
    }
}
