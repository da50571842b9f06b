/*
 * Spins the assigned sky material's rotation every frame.
 */
using UnityEngine;
 
public class RotateSkyBox : MonoBehaviour
{ 
    public float speed = 1;
    public Material myMatSky;
    void Update()
    {
        // Angle grows with elapsed time, e.g. speed 2 at 10 seconds gives 20.
        myMatSky.SetFloat("_Rotation", Time.time * speed);
    }
}
