/*
 * Empty component that makes Unity add a Canvas to its GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class CanvasHelper : MonoBehaviour
{

}
