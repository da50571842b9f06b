/*
 * Holds a reference to a progress Image and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxLoadLevel : MonoBehaviour
{
    public Image myProcess;
}
