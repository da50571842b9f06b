/*
 * Any trigger contact makes the obstacle play a break sound and effect and remove itself; unless
 * controls are locked, it also puts the hero into a kinematic fall driven by MoveDown.
 */
using UnityEngine;
using MelraTo.ThirdPersonSystem;

public class CollObstacle : MonoBehaviour
{
    public float rangeCheck = 10f;
    void OnTriggerEnter(Collider other)
    {

        Modules.gameManager.PlayAudioBreakObstacle();
        Modules.gameManager.ShowEffectObstacle(transform.position);
        // Destroy is deferred until the end of the frame, so the steps below still run.
        Destroy(transform.gameObject);
        if (Modules.lockControll)
        {
            return;
        }
        Modules.hitColliders = Physics.OverlapSphere(transform.position, rangeCheck);
        Modules.SetCollider(false);

        Modules.myHeroNow.GetComponent<AnimatorManager>().SetAnimatorState("Air.Falling");
        Modules.myHeroNow.GetComponent<Rigidbody>().isKinematic = true;
        Modules.myHeroNow.AddComponent<MoveDown>();
        // Later obstacle and arrow triggers check this flag and skip their hero changes.
        Modules.lockControll = true;
        print("coll obstacle");
        return;

    }
}
