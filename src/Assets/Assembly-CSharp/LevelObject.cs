/*
 * Plain record pairing a level child with the world position and Euler rotation captured at Awake.
 */
using UnityEngine;

public class LevelObject
{
    public GameObject gameObject;
    public Vector3 orgPosition;
    public Vector3 orgRotation;
}
