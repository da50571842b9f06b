using UnityEngine;

/// <summary>
/// Generic script for any control that is used to control part of the input situation (i.e jump button, up/down/left/right arrows, action buttons, etc).
/// </summary>
public class CommonOnScreenControl : MonoBehaviour
{
}
