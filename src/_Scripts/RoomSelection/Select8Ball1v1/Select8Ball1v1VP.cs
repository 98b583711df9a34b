/*
 * Adds only the race notification object, which its controller hides.
 */
using UnityEngine;

public class Select8Ball1v1VP : RSScrollMenuVP
{
    [Header("RaceEvent")]
    public GameObject RaceModeNotification;
}
