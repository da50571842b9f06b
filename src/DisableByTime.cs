/*
 * Hides its game object 1.5 seconds after each time it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisableByTime : MonoBehaviour
{
    /// <summary>
    /// Runs on every enable, so reactivating the object starts a fresh countdown.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(Disable());
    }
  
    IEnumerator Disable()
    {
        yield return new WaitForSeconds(1.5f);
        gameObject.SetActive(false);
    }

}
