/*
 * A switch that is hit by items or stepped on by a collider tagged PlayerFoot. A hit flips it away
 * from defaultState, reports it to Main and starts a cooldown. While it is flipped, further hits
 * are ignored and do not extend the cooldown. When the cooldown runs out it flips back and reports
 * off to Main.
 */
using Cytetra;
using System;
using UnityEngine;

public class WallSwitch : SwitchBase
{
    [SerializeField] protected bool defaultState;
    [SerializeField] protected bool currentState;
    protected float curCdTime;
    public bool CurrentState => currentState;
    public float CurCdTime => curCdTime;
    [SerializeField] protected Transform stateTf1;
    [SerializeField] protected Transform stateTf2;

    [SerializeField][Range(0f, 10f)] protected float cooldownDurataion = 5f;
    public override void NormalHit(Pickable item)//should be mannually create item on this round, instead of moving existing item into this
    {
        // Both NormalHit overloads do the same thing; the item argument is not used.
        if (currentState == defaultState)
        {
            curCdTime = cooldownDurataion;
            currentState = !defaultState;
            // Main is told true even when defaultState is true, so "on" means moved away from the
            // default, not the value of the flag.
            Main.Inst.ToggleSwitchSet(switchId, true);
            RefreshImage();
        }
    }

    public void NormalHit() {
        if (currentState == defaultState)
        {
            curCdTime = cooldownDurataion;
            currentState = !defaultState;
            Main.Inst.ToggleSwitchSet(switchId, true);
            RefreshImage();
        }
    }
    protected void ResetSwitchState()
    {
        curCdTime = 0f;
        currentState = defaultState;
        RefreshImage();
    }
    protected void RefreshImage()
    {
        // stateTf1 shows the default look and stateTf2 the flipped one, so exactly one of them is
        // active.
        stateTf1.gameObject.SetActive(currentState == defaultState);
        stateTf2.gameObject.SetActive(currentState != defaultState);
    }

    /// <summary>
    /// With cooldownDurataion 5 the switch reverts about 5 s after a hit; a duration of 0 never
    /// starts the countdown, so the switch stays flipped.
    /// </summary>
    protected void UpdateCooldown(float deltaTime)
    {
        if(curCdTime > 0f)
        {
            curCdTime -= deltaTime;
            if(curCdTime <= 0f)
            {
                ResetSwitchState();
                Main.Inst.ToggleSwitchSet(switchId, false);
            }
        }
    }
    protected override void Awake()
    {
        base.Awake();
        // Resets without telling Main, so the starting state is only set locally.
        ResetSwitchState();
    }
    protected void Update()
    {
        UpdateCooldown(Time.deltaTime);
    }

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        // Only colliders tagged PlayerFoot press the switch, and the event needs a trigger
        // collider on one of the two objects.
        if (collision.gameObject.tag == "PlayerFoot")
        {
            NormalHit();
        }
    }
}
