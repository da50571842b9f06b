using UnityEngine;

namespace MelraTo.ThirdPersonSystem{
    /// <summary>
    /// Moves the hero along the input's Move: x on the world's x, y on its z.
    /// </summary>
    public class Locomotion : MonoBehaviour{
        public float speed = 3f;
        private UnityInputManager input;

        void Awake(){
            input = GetComponent<UnityInputManager>();
        }

        void Update(){
            transform.position += new Vector3(input.Move.x, 0f, input.Move.y) * (speed * Time.deltaTime);
        }
    }
}
