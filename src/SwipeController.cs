using UnityEngine;

/// <summary>
/// Only held by GameManager.mySwiper; it has no behavior of its own.
/// </summary>
public class SwipeController : MonoBehaviour
{
}
