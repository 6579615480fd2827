/*
 * Chooses whether a timer call happens once (0) or always (1).
 */
using UnityEngine;

/// <summary>
/// 计时器调用类型
/// </summary>
public enum TimerCallType
{
    one = 0,
    always
}
