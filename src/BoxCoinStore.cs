/*
 * Hides the coin store box by playing its "BoxHide" animation.
 */
using UnityEngine;

public class BoxCoinStore : MonoBehaviour
{
    public void CallStart()
    {
    }

    public void ButClose()
    {
        transform.GetComponent<Animator>().Play("BoxHide");
    }
}
