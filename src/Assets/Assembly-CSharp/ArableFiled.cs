/*
 * Marks a field object and links it to the Level whose child objects the gameplay HUD counts as
 * weeds.
 */
using UnityEngine;

public class ArableFiled : MonoBehaviour
{
    public Level level = null;
}
