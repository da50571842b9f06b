/*
 * Public method that deactivates this component's GameObject when it is called.
 */
using UnityEngine;

public class DisableMe : MonoBehaviour
{
    public void DisableAuto()
    {
        gameObject.SetActive(false);
    }
}
