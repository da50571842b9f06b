/*
 * Holds the first floor's building renderers.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirstFloor : MonoBehaviour
{
    public List<Renderer> matBuilding;
    
}
