using UnityEngine;

/// <summary>
/// Machine that punches when its switch turns it on: every player in reach then is hit with its
/// skills, pushed along ImpactDir.
/// </summary>
public class FistMachine : MachineBase
{
    [SerializeField] protected HitSkillConfigBase[] skillEffects;
    [SerializeField] protected Vector2 impactDir = Vector2.right;
    [SerializeField][Range(0f, 10f)] protected float reach = 2f;
    public HitSkillConfigBase[] SkillEffects => skillEffects;
    public Vector2 ImpactDir => impactDir;

    protected override void SetOn(bool state)
    {
        bool punch = state && !isOn;
        base.SetOn(state);
        if (punch)
        {
            Punch();
        }
    }

    protected void Punch()
    {
        PlayerBase[] players = { Main.Inst.PlayerBoy, Main.Inst.PlayerEvil };
        foreach (var player in players)
        {
            if (Vector3.Distance(player.transform.position, transform.position) <= reach)
            {
                Main.Inst.FistHitPlayer(this, player);
            }
        }
    }
}
