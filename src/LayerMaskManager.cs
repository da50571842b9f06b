/*
 * Shared bit masks for every layer except 15, and for layer 14 alone.
 */
using UnityEngine;

public static class LayerMaskManager
{
    public static LayerMask IgnoreOnlyPlayer = ~(1 << 15);
    public static LayerMask GroundMasks = 1 << 14;
}
