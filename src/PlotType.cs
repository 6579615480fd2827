/*
 * Two plot kinds; Main is 0 and therefore the default value.
 */
using UnityEngine;

/// <summary>
/// 剧情类型
/// </summary>
public enum PlotType
{
    Main,
    Others,
}
