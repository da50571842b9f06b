using UnityEngine;

namespace MelraTo.ThirdPersonSystem.ClimbingSystem{
    /// <summary>
    /// Climbing on holds; the hero hangs as a child of the hold it holds.
    /// </summary>
    public class ClimbingAbility : MonoBehaviour{
        public void SetLeaveObject(){
            transform.parent = null;
        }
    }
}
