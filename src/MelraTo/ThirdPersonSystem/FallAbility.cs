using UnityEngine;

namespace MelraTo.ThirdPersonSystem{
    /// <summary>
    /// Only its enabled flag is used.
    /// </summary>
    public class FallAbility : MonoBehaviour{
    }
}
