/*
 * Road piece exposing two Transforms, endPoint and creationPoint, set in the Inspector.
 */
using UnityEngine;

public class Road : MonoBehaviour 
{
    public Transform endPoint;
    public Transform creationPoint;
}
