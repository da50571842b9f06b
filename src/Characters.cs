/*
 * Holds per-character data that the store reads: id, cost, icon and preview model. The private
 * methods are animation-event hooks that forward to the game manager's jump and climb sounds.
 */
using UnityEngine;

public class Characters : MonoBehaviour
{
    public int id;
    public int cost = 1000;
    public Sprite icon;
    public GameObject model;

    //animation event
    private void PlayAudioJump()
    {
        Modules.gameManager.PlayAudioJump();
    }

    private void PlayAudioClimb()
    {
        Modules.gameManager.PlayAudioClimb();
    }

}
