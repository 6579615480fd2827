/*
 * Lists bubble kinds with explicit values; None is 0 and therefore the default.
 */
using UnityEngine;

public enum BubbleType
{
    None = 0,
    SolidDoor = 1,
    Bus = 2,
    Road = 3,
    Interactive = 4,
}
