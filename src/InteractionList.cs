/*
 * Lists interactions; study is 0, so library and Gym take 1 and 2.
 */
using UnityEngine;

public enum InteractionList
{
    study  = 0,
    library,
    Gym,
}
