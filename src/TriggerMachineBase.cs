/*
 * A machine whose on/off state follows the wall switches that share its id. After the base
 * handling of each switch toggle, it asks Main whether any such switch is on. Awake starts it from
 * DefaultState, which subclasses may override.
 */
using UnityEngine;

public class TriggerMachineBase : MachineBase
{
    [SerializeField] protected bool currentState;
    public virtual bool DefaultState => false;//check detail to see if using wall switch
    public bool CurrentState => currentState;
    public override void ToggleSwitch(int switchId)
    {
        base.ToggleSwitch(switchId);
        currentState = Main.Inst.AnyWallSwitchStateOn(switchId);
    }
    public override void ToggleSwitchSet(int switchId, bool state)
    {
        base.ToggleSwitchSet(switchId, state);
        currentState = Main.Inst.AnyWallSwitchStateOn(switchId);
    }
    protected override void Awake()
    {
        base.Awake();
        currentState = DefaultState;
    }
}
