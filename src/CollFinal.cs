using UnityEngine;

/// <summary>
/// Finish trigger: opens the chest, gives the finish bonus, freezes the hero and shows the win box.
/// </summary>
public class CollFinal : MonoBehaviour
{
    public GameObject myChest;

    private void OnTriggerEnter(Collider other)
    {
        //final
        myChest.GetComponent<Animator>().Play("ChestOpen");
        Modules.UpdatePlayerCoin(Modules.coinFinishBonus, true, true); //donot resave -> play coin last in game over
        Modules.gameManager.PlayAudioWin();

        if (Modules.inputManager != null)
        {
            Modules.inputManager.Move = Vector2.zero;
        }
        Rigidbody rigidBody = Modules.myHeroNow.GetComponent<Rigidbody>();
        if (rigidBody != null)
        {
            // A kinematic body is no longer moved by physics, so the hero stays put at the chest.
            rigidBody.isKinematic = true;
        }

        //play finish & update level when first win
        if (Modules.levelSelected >= Modules.levelUnlocked)
        {
            Modules.gameManager.PlayAudioHighScore();
            Modules.levelUnlocked++;
            Modules.SaveLevel(); //save new high score - last level
        }

        //play success
        Invoke("ShowBoxGameWin", 1);

        print("game win");
    }

    private void ShowBoxGameWin()
    {
        Modules.gameManager.ShowBoxGameWin();
    }
}
