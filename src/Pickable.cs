/*
 * Drives an item that either lies on the ground to be picked up or flies as a thrown projectile,
 * and turns on only the collider that matches its state. OnThrow records the thrower and resets
 * hit tracking. Each frame, Update records the peak speed in flight. Once the item has moved and
 * slowed to stillVelocity, it triggers the area hit, is destroyed, or returns to the ground,
 * depending on its flags. Trigger entries hand hits to Main.Inst, which applies the skill effects,
 * and GetHitTargets supplies the players in range for those effects.
 */
using UnityEngine;
using UnityEngine.Events;

public class Pickable : PickableItemBase, IInteractive
{
    /// <summary>
    /// Speed at or below which a thrown item that has already moved counts as at rest.
    /// </summary>
    [SerializeField][Range(0, 1)] protected float stillVelocity = 0.3f;
    [SerializeField] protected Collider2D pickableCollider;
    [SerializeField] protected Collider2D throwingCollider;
    [SerializeField] public bool canHitPlayer = true;
    [SerializeField] public bool canHitHitable = true;
    protected PlayerBase thrower;
    [SerializeField] protected Rigidbody2D rb2d;
    [SerializeField][Range(0, 5)] protected float effectRange = 3f;
    protected float throwingTimer;
    protected float throwingMaxVelocity;
    [SerializeField] protected bool destoryOnStill; // 投掷物静止后自动销毁
    [SerializeField] protected bool regardHitOnStill;  // 投掷物静止后判定碰撞一次玩家

    /// <summary>
    /// Player hits since the last OnThrow; after one hit, further trigger entries are ignored while
    /// thrown.
    /// </summary>
    protected int hitCount;
    /// <summary>
    /// Becomes true once the thrower's PlayerHit collider leaves this item, which is what allows a
    /// self-hit when cantHitSelf is false.
    /// </summary>
    protected bool throwerExited;
    [SerializeField] public bool canHitWall;
    [SerializeField] public bool cantHitSelf;
    [SerializeField] protected HitSkillConfigBase[] skillEffects;

    [SerializeField] protected GameObject playerHighlightGo1;
    [SerializeField] protected GameObject playerHighlightGo2;

    protected override ItemStateEnum DefaultItemState
    {
        get => ItemStateEnum.Ground;
    }
    public Vector3 CurWorldPos { get => transform.position; }

    /// <summary>
    /// Also runs from the base Awake, so both colliders must already be assigned in the prefab. The
    /// None state turns both colliders off.
    /// </summary>
    protected override void SetItemState(ItemStateEnum state)
    {
        base.SetItemState(state);
        pickableCollider.gameObject.SetActive(IsGroundState());
        throwingCollider.gameObject.SetActive(IsThrowingState());
    }

    protected bool IsGroundState()
    {
        return itemState == ItemStateEnum.Ground;
    }

    protected void RefreshPickable()
    {
        // 刷新主角接近的物品框
        Main.Inst.PreRefreshInteractableItems();
    }

    public void SetPickableMode()
    {
        SetItemState(ItemStateEnum.Ground);
    }

    public bool CanBeInteracted(PlayerBase player)
    {
        return CanBePicked(player);
    }

    public bool CanBePicked(PlayerBase player)
    {
        return true;
    }

    /// <summary>
    /// Picking removes only the world instance through Main, which also frees its gen point.
    /// </summary>
    public void OnPick(PlayerBase player)
    {
        Main.Inst.DestoryItem(this);
    }

    protected bool IsThrowingState()
    {
        return itemState == ItemStateEnum.Throwing;
    }

    public void SetThrowingMode()
    {
        SetItemState(ItemStateEnum.Throwing);
        ClearThrowingTimer();
    }

    /// <summary>
    /// Resetting thrower, hitCount and throwerExited lets a reused item hit again and keeps a fresh
    /// throw from hitting its own thrower at once.
    /// </summary>
    public void OnThrow(PlayerBase player)
    {
        SetThrowingMode();
        hitCount = 0;
        thrower = player;
        throwerExited = false;
    }

    public Rigidbody2D Rb2d { get => rb2d; }

    /// <summary>
    /// A zero dir normalizes to zero and adds no force.
    /// </summary>
    public void ThrowItem(Vector2 dir, float power)
    {
        rb2d.AddForce(dir.normalized * power);
        Debug.Log("speed" + rb2d.velocity.ToString());
    }

    protected void ClearThrowingTimer()
    {
        throwingTimer = 0;
        throwingMaxVelocity = 0;
    }

    protected void UpdateThrowingTimer(float deltaTime)
    {
        if (IsThrowingState())
        {
            throwingTimer += deltaTime;
            throwingMaxVelocity = Mathf.Max(throwingMaxVelocity, rb2d.velocity.magnitude);
        }
        else
        {
            throwingTimer = 0;
            throwingMaxVelocity = 0;
        }
    }

    /// <summary>
    /// Requiring throwingMaxVelocity &gt; 0 keeps this check from firing before the throw force has
    /// taken effect. Example: with stillVelocity 0.3, an item that peaked at 8 and has slowed to
    /// 0.25 is handled here. Setting None after destroying moves the item out of Throwing, so this
    /// does not run again.
    /// </summary>
    protected void UpdateStillAfterThrow()
    {
        if (IsThrowingState() && throwingMaxVelocity > 0 && rb2d.velocity.magnitude <= stillVelocity)
        {
            if (regardHitOnStill)
            {
                Main.Inst.ItemHitWall(this);
            }
            if (destoryOnStill)
            {
                Main.Inst.DestoryItem(this, 0.5f);
                SetItemState(ItemStateEnum.None);
            }
            else
            {
                OnStill();
            }
        }
    }

    protected void OnStill()
    {
        SetPickableMode();
    }

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;  //防止被毀滅狀態再進行碰撞體檢定
        }

        if (IsGroundState())
        {
            if (collision.gameObject.tag == "PickCollider")
            {
                RefreshPickable();
            }
        }
        else if (IsThrowingState())
        {
            // Only player hits raise hitCount, so contact with a Hitable does not stop the item.
            if (hitCount >= 1)
            {
                return;
            }
            if (canHitPlayer && (collision.gameObject.tag == "PlayerHit"))
            {
                // The PlayerBase is looked up on the parent of the PlayerHit collider.
                PlayerBase collisionPlayer = collision.transform.parent.GetComponent<PlayerBase>();
                if (collisionPlayer != null)
                {
                    // Other players are hit at once, but the thrower only when cantHitSelf is
                    // false and the thrower has first left the item. Example: Evil throws and the
                    // item starts inside Evil's collider, so Evil can be hit only on a later
                    // entry, after OnTriggerExit2D has set throwerExited.
                    if (collisionPlayer != thrower || (!cantHitSelf && throwerExited))
                    {
                        Main.Inst.ItemHitPlayer(this, collisionPlayer);
                        hitCount += 1;
                    }
                }
            }
            else if (canHitHitable && (collision.gameObject.tag == "Hitable"))
            {
                IHitable hitable = collision.transform.GetComponent<IHitable>();
                if (hitable != null)
                {
                    Main.Inst.ItemHitOther(this, hitable);
                }
            }
            else if (canHitWall && (collision.gameObject.tag == "Wall"))
            {
                Main.Inst.ItemHitWall(this);
            }
        }
    }

    protected void OnTriggerExit2D(Collider2D collision)
    {
        if (gameObject.activeInHierarchy && IsGroundState() && collision.gameObject.tag == "PickCollider")
        {
            RefreshPickable();
        }

        if (gameObject.activeInHierarchy && IsThrowingState() && (collision.gameObject.tag == "PlayerHit"))
        {
            PlayerBase collisionPlayer = collision.transform.parent.GetComponent<PlayerBase>();
            if (collisionPlayer != null && collisionPlayer == thrower)
            {
                throwerExited = true;
            }
        }
    }

    public HitSkillConfigBase[] SkillEffects { get => skillEffects; }

    /// <summary>
    /// Always returns two slots, boy first and evil second, with null for a player farther than
    /// effectRange. Example: with effectRange 3, a boy 2.5 units away stays and an evil 4 units
    /// away becomes null.
    /// </summary>
    public PlayerBase[] GetHitTargets()
    {
        // 获取生效目标
        PlayerBoy playerBoy = Main.Inst.PlayerBoy;
        PlayerEvil playerEvil = Main.Inst.PlayerEvil;
        Vector3 pos = transform.position;
        if ((playerBoy.transform.position - pos).magnitude > effectRange)
        {
            playerBoy = null;
        }
        if ((playerEvil.transform.position - pos).magnitude > effectRange)
        {
            playerEvil = null;
        }
        return new PlayerBase[] {
            playerBoy, playerEvil
        };
    }

    /// <summary>
    /// Each player has its own highlight object; a player matching neither reference changes
    /// nothing.
    /// </summary>
    public void SetHighlightState(PlayerBase player, bool state)
    {
        if (player == Main.Inst.PlayerBoy)
        {
            if (playerHighlightGo1 != null)
            {
                playerHighlightGo1.SetActive(state);
            }
        }
        else if (player == Main.Inst.PlayerEvil)
        {
            if (playerHighlightGo2 != null)
            {
                playerHighlightGo2.SetActive(state);
            }
        }
    }

    protected void Update()
    {
        UpdateThrowingTimer(Time.deltaTime);
        UpdateStillAfterThrow();
    }
}
