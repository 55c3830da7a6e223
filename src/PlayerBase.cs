/*
 * Shared player logic for the boy and evil players: movement from input, stun, slow and knock-back
 * effects, nearest-item targeting and throwing. A subclass's Update calls UpdateMove each frame.
 * UpdateMove first ticks the stun and slow timers, then turns the axes named "Horizontal " and
 * "Vertical " plus playerAxisName into a Rigidbody2D velocity. Hit skills call AddGiddyTime,
 * AddSlowTime and AddRepelForce, each scaled by SkillEffectRate, which subclasses tune through
 * SkillEffectResistance. faceDir is the one shared direction: movement sets it, and it drives the
 * throw indicator's rotation, the sprite flip and where thrown items spawn and fly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base class for Player Boy and Evil
/// </summary>
public class PlayerBase : MonoBehaviour, IHitable
{
    [SerializeField] protected Rigidbody2D rb2d;
    [SerializeField] protected walkShake walkShake;
    /// <summary>
    /// Speed at full input, used directly as the velocity magnitude; PlayerEvil overwrites it when
    /// it starts smiling.
    /// </summary>
    [SerializeField][Range(0f, 5f)] public float moveSpeed = 4.0f;
    /// <summary>
    /// Only its radius is read: FindInteractiveItem casts a circle of that radius around the
    /// player.
    /// </summary>
    [SerializeField] protected CircleCollider2D pickCollider2d;//detect area for picking, equired to set to trigger
    [SerializeField] protected string playerAxisName = "";
    [SerializeField] protected IInteractive currentInteractableItem;//item which is targeted to be interacted
    /// <summary>
    /// Last direction the player moved in; it is not reset when input stops, so throws keep going
    /// the way the player last moved.
    /// </summary>
    [SerializeField] protected Vector2 faceDir = Vector2.right;
    [SerializeField] protected Transform throwDirTf;//rotate to indicate throw dir
    public Rigidbody2D Rb2d => rb2d;
    public Vector2 FaceDir => faceDir;
    [SerializeField] protected KeyCode throwKey;
    /// <summary>
    /// Seconds of stun left; movement, picking and throwing are blocked while it is above zero, and
    /// it keeps counting down below zero.
    /// </summary>
    [SerializeField] protected float giddyTime;//stun time
    [SerializeField][Range(0f, 1000f)] protected float throwPower = 250f;//how strong the player throws items
    public GameObject giddyEffect;
    /// <summary>
    /// Handle of the running knock-back, kept so that a new hit can stop it first.
    /// </summary>
    protected Coroutine repelForceCoroutine;
    protected Vector2 GetMoveAxis()
    {
        return GetPlayerAxis(playerAxisName);
    }
    protected Vector2 GetPlayerAxis(string name)
    {
        // GetAxisRaw gives unsmoothed values, so the player starts and stops at once; both
        // suffixed axis names must be defined in the Input Manager.
        return new Vector2(Input.GetAxisRaw("Horizontal " + name), Input.GetAxisRaw("Vertical " + name));
    }
    protected virtual void SetFaceDir(Vector2 dir)
    {
        faceDir = dir;
        RefreshThrowDir();//the the related UI of indicating throw dir
        RefreshCharacterDir();
    }
    protected virtual bool CanMove()
    {
        return giddyTime <= 0f;
    }
    /// <summary>
    /// Timers are ticked before CanMove is checked, so a stun that runs out this frame frees the
    /// player on the same frame.
    /// </summary>
    protected virtual void UpdateMove(float deltaTime)
    {
        UpdateGiddyTime(deltaTime);
        UpdateSlowTime(deltaTime);
        if (CanMove())
        {
            Vector2 moveAxis = GetMoveAxis();
            if (moveAxis.magnitude > 0f)
            {
                walkShake.Shake = true;
                // Slow removes a fraction of the speed: with moveSpeed 4 and slowPower 0.3 the cap
                // is 4 × 0.7 = 2.8, and a slowPower of 1 or more stops the player.
                float moveSpeedLimit = slowTime > 0f ? moveSpeed * Mathf.Max(0f, 1 - slowPower) : moveSpeed;
                // Only input longer than 1 is shortened, so a diagonal (1, 1) of length 1.41
                // becomes (0.71, 0.71) and is no faster than a straight move, while gentler stick
                // input keeps its lower speed.
                if (moveAxis.magnitude > 1f)
                    moveAxis = moveAxis.normalized;
                rb2d.velocity = moveAxis * moveSpeedLimit;
                SetFaceDir(moveAxis);//refresh dir when moving
            }
            else
            {
                walkShake.Shake = false;
                rb2d.velocity = Vector2.zero;
            }
        } else
        {
            // Velocity is left untouched while stunned, so a knock-back set by the repel coroutine
            // keeps acting.
            walkShake.Shake = false;
        }
    }
    /// <summary>
    /// Returns the closest interactive object within the pick radius whose CanBeInteracted accepts
    /// this player, or null. The cast has zero distance, so it acts as an overlap test, and only
    /// layers in the mask argument are hit. A hit farther than the start value of minDistance is
    /// never chosen, and of two at equal distance the first found is kept.
    /// </summary>
    public IInteractive FindInteractiveItem()
    {
        IInteractive res = null;
        float minDistance = 99999f;
        RaycastHit2D[] raycasts = Physics2D.CircleCastAll(transform.position, pickCollider2d.radius, Vector2.zero, 0, 512);
        foreach (RaycastHit2D hit in raycasts)
        {
            var interactable = hit.transform.GetComponent<IInteractive>();
            if (interactable != null && interactable.CanBeInteracted(this))
            {
                var length = (interactable.CurWorldPos - transform.position).magnitude;
                if (minDistance > length)
                {
                    res = interactable;
                    minDistance = length;
                }
            }
        }
        return res;
    }
    /// <summary>
    /// The old target is always switched off before the search, so a target that is still the
    /// nearest is turned off and then on again in the same call.
    /// </summary>
    public void PreRefreshInteractableItems()
    {
        currentInteractableItem?.SetHighlightState(this, false);
        currentInteractableItem = FindInteractiveItem();
        currentInteractableItem?.SetHighlightState(this, true);
    }
    protected void RefreshThrowDir()
    {
        Vector3 rotation = throwDirTf.localEulerAngles;
        // The angle is measured from +x, so facing (0, 1) gives 90 and facing (-1, 0) gives 180.
        rotation.z = Vector2.SignedAngle(Vector2.right, faceDir);//calculate euler angle before face dir
        throwDirTf.localEulerAngles = rotation;
        // Runs after the rotation so that each subclass can show or hide the indicator from its
        // own state.
        RefreshThrowDirVisible();
    }
    protected virtual void RefreshThrowDirVisible()
    {
    }
    public virtual bool CanThrow()
    {
        //please override
        return false;
    }
    /// <summary>
    /// Spawns the item 0.3 units ahead of the player along the facing direction, launches it with
    /// throwPower and passes this player to OnThrow; the spawn point is built from localPosition.
    /// </summary>
    protected void ThrowItemById(int itemId)
    {
        var tempFaceDir = (Vector3)faceDir;
        var pickable = Main.Inst.CreateThrowableItem(itemId, transform.localPosition + tempFaceDir.normalized * 0.3f);
        pickable.ThrowItem(tempFaceDir, throwPower);
        pickable.OnThrow(this);
    }
    protected virtual float SkillEffectResistance()
    {
        return 0f;
    }
    protected float SkillEffectRate()
    {
        // Fraction of a skill's effect that gets through: a resistance of 0.4 gives 0.6, and any
        // resistance of 1 or more gives 0.
        return Mathf.Max(0f, 1f - SkillEffectResistance());
    }
    public bool IsGiddy()
    {
        return giddyTime > 0f;
    }
    /// <summary>
    /// A new stun replaces the remaining time instead of adding to it: 3 s with resistance 0.4
    /// leaves exactly 1.8 s, whatever was left before.
    /// </summary>
    public void AddGiddyTime(float time)//when beaten, player will be stunned
    {
        time *= SkillEffectRate();
        giddyTime = 0f;
        giddyTime += time;
    }
    protected void UpdateGiddyTime(float deltaTime)
    {
        // The effect object stays on while the timer is zero or above, and is hidden only once the
        // timer has counted below zero.
        if (giddyTime >= 0)
        {
            giddyEffect.SetActive(true);
            giddyTime -= deltaTime;
        } else
        {
            giddyEffect.SetActive(false);
        }
    }
    /// <summary>
    /// Only one knock-back runs at a time; a new hit stops the old coroutine before starting its
    /// own.
    /// </summary>
    public void AddRepelForce(SkillRepel config, Vector2 itemVelocity)
    {
        if (repelForceCoroutine != null)
            StopCoroutine(repelForceCoroutine);
        repelForceCoroutine = StartCoroutine(StartRepelForceCoroutine(config, itemVelocity));
    }
    /// <summary>
    /// Each frame sets the velocity to the curve value at normalised time, times VelocityPower,
    /// along the push direction, scaled by the effect rate. Time advances by deltaTime / rate, so
    /// resistance also shortens the push: Duration 3 with rate 0.6 lasts 1.8 s. A rate of 0 gives
    /// zero velocity and an infinite time step, so the loop ends after one frame.
    /// </summary>
    public IEnumerator StartRepelForceCoroutine(SkillRepel config, Vector2 itemVelocity)
    {
        var rate = SkillEffectRate();
        float time = 0;
        while (time < config.Duration)
        {
            var power = config.PowerCurve.Evaluate(time / config.Duration) * config.VelocityPower;
            rb2d.velocity = power * itemVelocity.normalized * rate;
            yield return new Unity.VisualScripting.WaitForNextFrameUnit();
            time += Time.deltaTime / rate;
        }
    }
    [SerializeField] protected float slowPower;
    [SerializeField] protected float slowTime;
    public GameObject SlowFx;
    public void AddSlowTime(float power, float time)
    {
        power *= SkillEffectRate();
        time *= SkillEffectRate();
        
        // An expired slow forgets its strength, so any new slow can take over.
        if (slowTime <= 0f)
            slowPower = 0f;
        
        // A stronger slow replaces the strength, and a weaker one keeps the current strength. Both
        // branches restart the timer with the new duration: an active 0.5 slow hit by a 0.3 slow
        // for 2 s stays at 0.5 for 2 s.
        if(power > slowPower)
        {
            slowPower = power;
            slowTime = 0f;//cover 
            slowTime += time;
        } else
        {
            slowTime = 0f;//cover 
            slowTime += time;
        }
    }
    protected void UpdateSlowTime(float deltaTime)
    {
        if (slowTime >= 0)
        {
            SlowFx.SetActive(true);
            slowTime -= deltaTime;
        }
        else
        {
            SlowFx.SetActive(false);
        }
    }
    [SerializeField] protected GameObject characterGo;
    /// <summary>
    /// Sets the sign of the character's x scale from faceDir and keeps its size: scale.x 2 when
    /// facing left becomes -2. Straight up or down input has x = 0 and keeps the last flip.
    /// </summary>
    protected void RefreshCharacterDir()
    {
        if(characterGo != null && faceDir.x != 0f)
        {
            Vector3 scale = characterGo.transform.localScale;
            scale.x = Mathf.Abs(scale.x) * Mathf.Sign(faceDir.x);
            characterGo.transform.localScale = scale;
        }
    }
    public void NormalHit(Pickable item)
    {
    }
    protected virtual void Awake()
    {
        // Aligns the throw indicator with the starting faceDir before the first move.
        RefreshThrowDir();
    }
}
