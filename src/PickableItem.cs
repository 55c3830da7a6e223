using cakeslice;
using UnityEngine;

/// <summary>
/// 可拾取物体状态
/// </summary>
public enum ItemStateEnum
{
    /// <summary>
    /// 空状态
    /// </summary>
    None,

    /// <summary>
    /// 地面状态
    /// </summary>
    Ground,

    /// <summary>
    /// 被捡起状态
    /// </summary>
    Picked,

    /// <summary>
    /// 抛出去状态
    /// </summary>
    Throwing,
}

/// <summary>
/// The order fixes the values 0, 1 and 2, and Unity serializes enums as these ints.
/// </summary>
public enum ToyType
{
    controller, basketball, spinner
}
