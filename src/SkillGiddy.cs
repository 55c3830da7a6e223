/*
 * Hit skill asset that stuns a player for giddyTime seconds, whether the hit comes from a thrown
 * item or from a machine. The player's resistance then shortens the stun, and targets that are not
 * players are left alone.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SkillGiddy", menuName = "Skills/Giddy")]
public class SkillGiddy : HitSkillConfigBase
{
    [SerializeField][Range(0f, 10f)] public float giddyTime = 3.0f;
    public float GiddyTime => giddyTime;
    public override void DoSkill(Pickable item, IHitable target)
    {
        if (target is PlayerBase player)
        {
            player.AddGiddyTime(giddyTime);
        }
    }
    public override void DoSkill(MachineBase machine, IHitable target)
    {
        if (target is PlayerBase player)
        {
            player.AddGiddyTime(giddyTime);
        }
    }
}
