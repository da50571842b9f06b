using UnityEngine;

namespace MelraTo.ThirdPersonSystem{
    public class AnimatorState{
        private string State; //stores the state that should be activated
        private int Layer; //stores which animation layer that need to be set
        private float TransitionTime; //defines how long should animation blend between this and the last state
        private bool doTransition; //this is used to tell if this is a new state or not
        private float layerVelocity; //current rate of change of the layer weight, used for smoothing
        private float layerWeight=1f; //this is the weight that this layer should be.
        
        public AnimatorState(string state, int layer, float transition){
            this.State=state;
            this.Layer=layer;
            this.TransitionTime=transition;
            this.doTransition=true;
        }

        public void DoTransition(Animator animator){
            // Only the first call acts, so calling this every frame never restarts the cross-fade.
            if(!doTransition){
                return;
            }
            this.doTransition=false;
            // "Empty" plays nothing and only fades the layer out.
            if(State=="Empty"){
                this.layerWeight=0;
                return;
            }
            this.layerWeight=1f;
            animator.CrossFadeInFixedTime(State, TransitionTime, Layer);
        }

        public void UpdateLayerWeight(Animator animator){
            // Eases toward the target over about TransitionTime; layerVelocity must persist
            // between calls to keep the easing continuous.
            float w = Mathf.SmoothDamp(animator.GetLayerWeight(Layer), layerWeight, ref layerVelocity, TransitionTime);
            animator.SetLayerWeight(Layer, w);
        }
    }
}
