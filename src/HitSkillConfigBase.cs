using UnityEngine;

/// <summary>
/// Base of the hit skill assets that items and machines carry.
/// </summary>
public abstract class HitSkillConfigBase : ScriptableObject, IHitSkill
{
    public abstract void DoSkill(Pickable item, IHitable target);
    public abstract void DoSkill(MachineBase machine, IHitable target);
}
