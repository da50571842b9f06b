using UnityEngine;

namespace MelraTo.ThirdPersonSystem{
    /// <summary>
    /// Plays the state last set on the hero's Animator, through AnimatorState, each frame.
    /// </summary>
    public class AnimatorManager : MonoBehaviour{
        public float transitionTime = 0.1f;
        private Animator animator;
        private AnimatorState state;

        void Awake(){
            animator = GetComponent<Animator>();
        }

        public void SetAnimatorState(string state){
            this.state = new AnimatorState(state, 0, transitionTime);
        }

        void Update(){
            if(state == null){
                return;
            }
            state.DoTransition(animator);
            state.UpdateLayerWeight(animator);
        }
    }
}
