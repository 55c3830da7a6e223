using UnityEngine;

/// <summary>
/// 打人技能
/// </summary>
public interface IHitSkill
{
    /// <summary>
    /// The hit can come from a held item or from a machine.
    /// </summary>
    void DoSkill(Pickable item, IHitable target);
    void DoSkill(MachineBase machine, IHitable target);
}

/// <summary>
/// 打人技能目标基类
/// </summary>
public interface IHitable
{
    /// <summary>
    /// 普通击打
    /// </summary>
    /// <param name="item"></param>
    void NormalHit(Pickable item);
}

public interface IMachine
{
    /// <summary>
    /// This flips the switch, while ToggleSwitchSet forces the given state.
    /// </summary>
    void ToggleSwitch(int switchId);

    void ToggleSwitchSet(int switchId, bool state);
}
