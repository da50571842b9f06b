using UnityEngine;

/// <summary>
/// CharacterController is required because every frame ends in a Move call on it, including
/// gravity.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class ThidPersonExampleController : MonoBehaviour
{
    private Transform _mainCameraTransform;
    private Transform _transform;
    private CharacterController _characterController;

    public float MovementSpeed = 10;
    /// <summary>
    /// Runs on every enable, so Camera.main is re-read; a scene without a MainCamera-tagged camera
    /// fails here.
    /// </summary>
    void OnEnable()
    {
        // let's cache these (getcomponent is comparatively slow)
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _characterController = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();
    }

    // Update is called once per frame
    public void Update()
    {

        /*
                * "Horizontal" and "Vertical" are axis which are mapped to the arrow keys on a keyboard, they
                * are defined as follows:
                *   {axis u'Horizontal' button u'' positiveButton u'right' negativeButton u'left' altPositiveButton u'' altNegativeButton u''}
                *   {axis u'Vertical' button u'' positiveButton u'up' negativeButton u'down' altPositiveButton u'' altNegativeButton u''}
                * see Unity3D Input manager for more informations
                *
                * use CnInputManager instead of Input
                */

        var movement = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0f, CnControls.CnInputManager.GetAxis("Vertical"));
        // Stays zero when there is no input, so only gravity moves the character that frame.
        var direction = Vector3.zero;

        // if we have some movement, convert that movement into a direction (relative to the camera) and move there
        if (movement.sqrMagnitude > 0.001f)
        {
            // Input is built as (x, 0, y); the camera's orientation turns the stick's up into
            // camera forward.
            direction = _mainCameraTransform.TransformDirection(movement); // make the movement relative to the camera's view
            // Dropping y keeps a tilted camera from pushing the character into or off the ground.
            direction.y = 0; // flatten the movement vector into a directional one (relative to the ground)
            direction.Normalize(); // our direction should have a magnitude of 1

            // Only set inside the threshold check, so releasing the stick keeps the last facing
            // instead of snapping.
            _transform.forward = direction; // make our character face the direction they're moving in
            direction *= MovementSpeed; // then move at the speed set in the inspector
        }
        // Gravity is a velocity here, scaled once by deltaTime below; with default gravity the
        // fall is a constant 9.81 units per second.
        direction += Physics.gravity; // add gravity to our directional vector the whole time (no not "*= Time.deltaTime", just add the gravity)

        _characterController.Move(direction * Time.deltaTime); // move according to the gravity and the player input
    }
}
