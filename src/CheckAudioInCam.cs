/*
 * Plays myAudio only while myRenderer is visible to a camera. It stops the sound during game over
 * or while control is locked.
 */
using UnityEngine;

public class CheckAudioInCam : MonoBehaviour
{
    public AudioSource myAudio;
    public Renderer myRenderer;
    // Update is called once per frame
    void Update()
    {
        // When the Audio preference is 2, this returns early and never starts or stops the source.
        if (PlayerPrefs.GetInt("Audio") == 2)
        {
            return;
        }
        if(myAudio == null)
        {
            return;
        }
        //check situtation
        if (Modules.gameOver || Modules.lockControll)
        {
            if (myAudio.isPlaying)
            {
                myAudio.Stop();
            }
            return;
        }
        //process
        if (myRenderer.isVisible)
        {
            if (!myAudio.isPlaying)
            {
                myAudio.Play();
            }
        }
        else
        {
            if (myAudio.isPlaying)
            {
                myAudio.Stop();
            }
        }
    }
}
