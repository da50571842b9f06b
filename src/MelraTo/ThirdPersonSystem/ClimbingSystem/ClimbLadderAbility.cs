using UnityEngine;

namespace MelraTo.ThirdPersonSystem.ClimbingSystem{
    /// <summary>
    /// Climbing on ladders; the hero hangs as a child of the ladder it holds.
    /// </summary>
    public class ClimbLadderAbility : MonoBehaviour{
        public void SetLeaveObject(){
            transform.parent = null;
        }
    }
}
