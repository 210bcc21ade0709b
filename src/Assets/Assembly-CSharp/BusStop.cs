/*
 * Marks a bus stop and exposes its spawnPoint Transform, set in the Inspector.
 */
using UnityEngine;

public class BusStop : MonoBehaviour
{
    public Transform spawnPoint;
}
