/*
 * Component holding a flag for whether its object has crashed; the flag starts false.
 */
using UnityEngine;

public class Crashable : MonoBehaviour
{
    public bool isCrashed = false;
}
