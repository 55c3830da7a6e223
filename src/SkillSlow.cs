/*
 * Hit skill asset that slows a player for slowTime seconds by removing the fraction slowPower of
 * its speed; for example, 0.3 leaves 70%. It works the same for item and machine hits, the
 * player's resistance scales both values, and targets that are not players are ignored.
 */
using Cytetra;
using UnityEngine;

[CreateAssetMenu(fileName = "SkillSlow", menuName = "Skills/Slow")]
public class SkillSlow : HitSkillConfigBase
{
    [SerializeField][Range(0f, 1f)] public float slowPower = 0.3f;
    [SerializeField][Range(0f, 10f)] public float slowTime = 2.0f;

    public float SlowPower => slowPower;
    public float SlowTime => slowTime;
    public override void DoSkill(Pickable item, IHitable target)
    {
        if (target is PlayerBase player)
        {
            player.AddSlowTime(slowPower, slowTime);
        }
    }

    public override void DoSkill(MachineBase machine, IHitable target)
    {
        if (target is PlayerBase player)
        {
            player.AddSlowTime(slowPower, slowTime);
        }
    }
}
