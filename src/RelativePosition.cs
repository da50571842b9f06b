using UnityEngine;

/// <summary>
/// Keeps this object at a fixed offset from the target, measured once at startup.
/// </summary>
public class RelativePosition : MonoBehaviour
{
    public Transform target; // The object to follow
    private Vector3 offset = Vector3.zero;

    /// <summary>
    /// The target must already be assigned when Awake runs, and the offset is never measured again.
    /// </summary>
    void Awake()
    {
        // Calculate the offset between this GameObject and the target GameObject
        offset = transform.position - target.position;
    }

    /// <summary>
    /// Follows on the physics step, so movement keeps pace with physics bodies rather than with
    /// frame rate.
    /// </summary>
    void FixedUpdate()
    {
        // Set the position of this GameObject to the target GameObject's position plus the offset
        transform.position = target.position + offset;
    }
}
