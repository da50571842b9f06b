using UnityEngine;

namespace MelraTo.ThirdPersonSystem{
    /// <summary>
    /// Takes a jump press and sets the jump state.
    /// </summary>
    public class JumpAbility : MonoBehaviour{
        private UnityInputManager input;

        void Awake(){
            input = GetComponent<UnityInputManager>();
        }

        void Update(){
            if(!input.jumpButton.WasPressed){
                return;
            }
            input.jumpButton.SetButtonState(false, false, false);
            GetComponent<AnimatorManager>().SetAnimatorState("Air.Jump");
        }
    }
}
