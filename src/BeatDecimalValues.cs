/*
 * Holds a shared static table of four float values, read by index.
 */
using UnityEngine;

public struct BeatDecimalValues
{
    public static float[] values = { 0.0f, 1.0f, 0.5f, 0.25f };
}
