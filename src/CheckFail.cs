/*
 * Ends the game when a Character-layer collider enters this trigger, and stops the camera from
 * following. Update only ever raises myParent, keeping it at most distance below the hero.
 */
using UnityEngine;

public class CheckFail : MonoBehaviour
{
    public GameObject myParent;
    public float distance = 10; //use when hero jump fall too deep

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer != LayerMask.NameToLayer("Character")){
            return;
        }
        Modules.SetGameOver(false);
        Modules.gameManager.containCamera.GetComponent<CameraFollower>().LockFollower();
    }

    //restore position when reset
    public void ResetPoint()
    {
        myParent.transform.position = Vector3.zero;
    }

    //reset base on hero, use for jump
    public void Update()
    {
        if(Modules.myHeroNow == null)
        {
            return;
        }
        if(Modules.myHeroNow.transform.position.y - myParent.transform.position.y > distance)
        {
            // For example, hero y 30, distance 10, parent y 15: 30 - 15 = 20 > 10, so the parent
            // moves to y 20.
            myParent.transform.position = new Vector3(myParent.transform.position.x, Modules.myHeroNow.transform.position.y - distance, myParent.transform.position.z);
        }
    }
}
