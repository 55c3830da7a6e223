/*
 * Hit skill asset that knocks a player back. It hands itself and a push direction to the player,
 * whose coroutine reads PowerCurve, VelocityPower and Duration each frame to set the velocity.
 * Targets that are not players, and machines other than FistMachine, are ignored.
 */
using Cytetra;
using UnityEngine;

[CreateAssetMenu(fileName = "SkillRepel", menuName = "Skills/Repel")]
public class SkillRepel : HitSkillConfigBase
{
    /// <summary>
    /// Sampled at elapsed time divided by duration, so its x range from 0 to 1 covers the whole
    /// push.
    /// </summary>
    [SerializeField] protected AnimationCurve powerCurve;//hit power along time
    [SerializeField][Range(0f, 10f)] protected float velocityPower = 5f;
    [SerializeField][Range(0f, 10f)] protected float duration = 3f;
    [SerializeField] protected bool forceTowardRelative;//if whether the repel towards the relative position 
    public AnimationCurve PowerCurve => powerCurve;
    public float VelocityPower => velocityPower;
    public float Duration => duration;
    public override void DoSkill(Pickable item, IHitable target)
    {
        if (target is PlayerBase player)
        {
            // The player normalises this vector, so only its direction counts: straight away from
            // the item, or along the item's own motion. A zero vector gives no push.
            if (forceTowardRelative)
                player.AddRepelForce(this, player.transform.position - item.transform.position);
            else
                player.AddRepelForce(this, item.Rb2d.velocity);
        }
    }

    public override void DoSkill(MachineBase machine, IHitable target)
    {
        if (target is PlayerBase player)
        {
            if (machine is FistMachine fist)
            {
                player.AddRepelForce(this, fist.ImpactDir);
            } 
            
        }
    }
}
