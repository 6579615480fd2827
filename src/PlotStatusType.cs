using UnityEngine;

/// <summary>
/// 剧情状态
/// </summary>
public enum PlotStatusType
{
    /// <summary>
    /// 未被触发
    /// </summary>
    Unused = 0,
    /// <summary>
    /// 活跃-已被触发但未完成
    /// </summary>
    Active,
    /// <summary>
    /// 完成
    /// </summary>
    Over,
}
