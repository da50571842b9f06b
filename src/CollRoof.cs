/*
 * On the first collision while control is unlocked, this locks control and steers the hero toward
 * myChest through inputManager.Move. It then plays the high camera animation, turns on roof audio,
 * hides the level text and plays two sounds.
 */
using UnityEngine;

public class CollRoof : MonoBehaviour
{
    public GameObject myChest;

    private void OnCollisionEnter(Collision collision)
    {
        // The lock set just below makes later hits do nothing until control is released elsewhere.
        if (Modules.lockControll)
        {
            return;
        }
        Modules.lockControll = true;
        if (Modules.inputManager != null)
        {
            int signX = -1;
            int signZ = -1;
            if (myChest.transform.position.x - Modules.myHeroNow.transform.position.x > 0)
            {
                signX = 1;
            }
            if (myChest.transform.position.z - Modules.myHeroNow.transform.position.z > 0)
            {
                signZ = 1;
            }
            float distanceX = Mathf.Abs(myChest.transform.position.x - Modules.myHeroNow.transform.position.x);
            float distanceZ = Mathf.Abs(myChest.transform.position.z - Modules.myHeroNow.transform.position.z);
            // Scales the move so the longer axis has magnitude 1. For example, dx 4 and dz 2 give
            // (±1, ±0.5); dx 4 and dz 8 give (±0.5, ±1).
            Vector2 vector = new Vector2(signX, (distanceZ / distanceX) * signZ);
            float longDirection = distanceX;
            if(distanceZ > longDirection)
            {
                longDirection = distanceZ;
                vector = new Vector2( (distanceX/ distanceZ) * signX, signZ);
            }
            
            Modules.inputManager.Move = vector;
        }
        Modules.gameManager.containCamera.GetComponent<Animator>().Play("ContainCameraToHigh", 0, 0f);
        Modules.gameManager.ActiveAudioRoof(true);
        Modules.gameManager.SetShowHideLevelText(false);
        Modules.gameManager.PlayAudioClearLevel();
        Modules.gameManager.PlayAudioFirstStep();
    }
}
