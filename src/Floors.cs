/*
 * Holds per-floor data: id, height, ledge container, and renderer lists for building and glass
 * materials.
 */
using System.Collections.Generic;
using UnityEngine;

public class Floors : MonoBehaviour
{
    public int id;
    public float height = 8f;
    public GameObject containLedge;
    public List<Renderer> matBuilding;
    public List<Renderer> matGlass;
    
}
