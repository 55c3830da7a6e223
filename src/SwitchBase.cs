using UnityEngine;

/// <summary>
/// Base for switches that register with Main on Awake so that hits can be routed by switchId.
/// </summary>
public abstract class SwitchBase : MonoBehaviour, IHitable
{
    [SerializeField] protected int switchId;
    [SerializeField] protected Color outlineColor = Color.clear;
    [SerializeField] protected bool ignoreLine;
    [SerializeField] protected Transform linePosTf;//position to control switch line to pop
    [SerializeField] protected SpriteRenderer[] spriteRenderers;//sprite renderers to be modified with highlight effect
    public int SwitchId => switchId;
    protected void RegisterSwitch()
    {
        Main.Inst.RegisterSwitch(this);
    }
    protected virtual void Awake()
    {
        RegisterSwitch();
        SetOutlineColor();
    }
    public virtual void NormalHit(Pickable item)
    {
        // The plain hit only reports switchId; subclasses can replace this with their own state.
        Main.Inst.OnHitSwitch(switchId);//send event on hitting
    }
    public bool IgnoreLine => ignoreLine;
    public Transform LinePosTf => linePosTf;
    protected void SetOutlineColor()
    {
    }
}
