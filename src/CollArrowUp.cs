/*
 * Arrow pickup that may remove itself at start; touching it shows an effect and, unless controls
 * are locked, calls MoveArrowItem.
 */
using UnityEngine;

public class CollArrowUp : MonoBehaviour
{
    private int percentShow = 15;
    void Start()
    {
        if(Modules.levelSelected < 10)
        {
            percentShow = 0;
        }
        // The pickup survives only if the roll from 0 to 99 is below 15, and below level 10 it
        // never survives.
        if(Random.Range(0, 100)>=percentShow)
        {
            Destroy(transform.gameObject);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        Modules.gameManager.ShowEffectArrow(transform.position);
        Destroy(transform.gameObject);
        if (Modules.lockControll)
        {
            return;
        }
        
        Modules.gameManager.MoveArrowItem();
    }
}
