using UnityEngine;

namespace MelraTo.ThirdPersonSystem{
    /// <summary>
    /// The hero's input: the move direction and the jump button.
    /// </summary>
    public class UnityInputManager : MonoBehaviour{
        public Vector2 Move;
        public InputButton jumpButton;
    }

    public struct InputButton{
        public bool WasPressed, IsPressed, WasReleased;

        public void SetButtonState(bool wasPressed, bool isPressed, bool wasReleased){
            WasPressed = wasPressed;
            IsPressed = isPressed;
            WasReleased = wasReleased;
        }
    }
}
