/*
 * Persistent FPS readout that keeps only the first object tagged "Debug" across scene loads and
 * refreshes its text twice a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugController : MonoBehaviour {
    public Text textDebug;
    // Use this for initialization
    void Awake () {
        DontDestroyOnLoad(gameObject);
        GameObject[] objs= GameObject.FindGameObjectsWithTag("Debug");
        for (int i = 1; i < objs.Length;++i)
        {
            Destroy(objs[i]);
        }
	}
    void Start()
    {
        InvokeRepeating("ShowFPS", 0.5f, 0.5f);
    }
    void ShowFPS()
    {
        // The reciprocal of the smoothed frame time, so 0.02 s shows FPS:50.
        textDebug.text="FPS:"+(1 / Time.smoothDeltaTime).ToString();
    }
}
