using UnityEngine;

/// <summary>
/// Base for machines that switches with the same id drive; registers with Main on Awake and shows
/// its on or off state.
/// </summary>
public class MachineBase : MonoBehaviour, IMachine
{
    [SerializeField] protected int machineId;
    [SerializeField] protected bool ignoreLine;
    [SerializeField] protected Transform linePosTf;//position to control switch line to pop
    [SerializeField] protected bool isOn;
    [SerializeField] protected Transform stateTf1;//shown while off
    [SerializeField] protected Transform stateTf2;//shown while on
    public int MachineId => machineId;
    public bool IgnoreLine => ignoreLine;
    public Transform LinePosTf => linePosTf;

    protected virtual void Awake()
    {
        Main.Inst.RegisterMachine(this);
        RefreshImage();
    }

    public virtual void ToggleSwitch(int switchId)
    {
        SetOn(!isOn);
    }

    public virtual void ToggleSwitchSet(int switchId, bool state)
    {
        SetOn(state);
    }

    protected virtual void SetOn(bool state)
    {
        isOn = state;
        RefreshImage();
    }

    protected void RefreshImage()
    {
        stateTf1.gameObject.SetActive(!isOn);
        stateTf2.gameObject.SetActive(isOn);
    }
}
