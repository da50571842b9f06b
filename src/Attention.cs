/*
 * Loads the scene at build index 1 as soon as this component starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Attention : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(1);
    }
    /// <summary>
    /// Loads the same scene as Start, but only after a 1.5-second wait when run as a coroutine.
    /// </summary>
    IEnumerator Next()
    {
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(1);
    }
}
