/*
 * The evil player fills a happiness meter by playing toys. Each frame it picks the nearest toy
 * within PlayToyDistance and forwards keypad presses 0–9 to it, and finished toys report their
 * happiness back through OnFinishedToy. When the meter fills it switches once into smile mode:
 * higher speed, a new sprite, the throw indicator, smile items thrown on a cooldown, and skill
 * resistance. The static instance is set in Awake and refers to the last one awakened.
 */
using System.Collections.Generic;
using UnityEngine;
public class PlayerEvil : PlayerBase
{
    public static PlayerEvil instance;
    
    protected Collider2D collider2d;
    public SpriteRenderer sr;
    public bool transformed;
    [SerializeField] protected Toy currentToy;
    public List<Toy> ToyList = new List<Toy>();

    public int happyProgress;
    public int maxHappyProgress;
    [SerializeField] protected List<bool> currentFramePressedKeys = new List<bool>();
    protected KeyCode currentPress;
    [SerializeField] protected float PlayToyDistance;
    [SerializeField][Range(0f, 10f)] protected float throwSmileCdDurataion = 5f;//the intervals of throwing smile item

    [SerializeField] protected int smailThrowItemId = 4;//item id
    [SerializeField][Range(0f, 1f)] protected float smileSkillEffectResistance = 0.4f;
    public Sprite smileSprite;

    /// <summary>
    /// Input is read before the nearby toy is chosen, so a key press goes to the toy selected on
    /// the previous frame.
    /// </summary>
    protected void Update()
    {
        UpdateThrowSmile(Time.deltaTime);
        UpdateMove(Time.deltaTime);
        CheckInput();
        CheckNearbyToy();
    }
    protected override void Awake()
    {
        base.Awake();
        instance = this;
        // One flag per keypad digit; CheckInput indexes 0 to 9, so the list must hold at least ten
        // entries.
        for (int i = 0; i < 10; i++)
        {
            currentFramePressedKeys.Add(false);
        }
    }

    /// <summary>
    /// Un-highlights every toy, then keeps the nearest one only if it is closer than
    /// PlayToyDistance. With toys at distances 1.5 and 3 and PlayToyDistance 2, the first is
    /// chosen; with PlayToyDistance 1, none is. An empty list leaves currentToy null.
    /// </summary>
    protected void CheckNearbyToy()// check the distance between the player and the toy
    {
        float minDistance = 999999;
        currentToy = null;
        foreach (var toy in ToyList)
        {
            toy.DisableHighLight();
            float distance = Vector3.Distance(toy.gameObject.transform.position, transform.position);
            if (distance < minDistance)
            {
                minDistance = distance;
                if(minDistance < PlayToyDistance)
                    currentToy = toy;
                else 
                    currentToy = null;
            }
        }
        if (currentToy != null)
        {
            currentToy.EnableHighLight();
        }
    }
    protected void CheckInput() // check the keypad keys "0"-"9"
    {
        // While stunned the key flags are not refreshed, so they keep their values from the last
        // frame without a stun.
        if (IsGiddy())
            return;
        for (int i = 0; i <= 9; i++)
        {
            // Keypad0 + i relies on the keypad key codes being consecutive, so i is the digit on
            // the key.
            if (Input.GetKeyDown(KeyCode.Keypad0 + i))
            {
                currentFramePressedKeys[i] = true;
                if (currentToy != null)
                    currentToy.GetPlayed(i);
                Debug.Log("PRESSED:" + (KeyCode.Keypad0 + i).ToString());
            }
            else
            {
                currentFramePressedKeys[i] = false;
            }
        }
    }
    public void OnFinishedToy(int happy)
    {
        happyProgress += happy;
        UIManager.instance.updateHappinessUI();
        // Progress is clamped at the maximum and smile mode starts the first time the meter is full.
        if (happyProgress >= maxHappyProgress)
        {
            happyProgress = maxHappyProgress;
            if (!isSmiled)
                OnBeginSmile();
        }
    }

    public bool IsSmiled => isSmiled;
    [ContextMenu("SetSmiled")]
    public void OnBeginSmile()
    {
        ChangeBGM.instance.onLaughBegin();
        moveSpeed = 4.5f;
        GetComponent<EvilWinToggler>().enabled = true;
        Debug.Log("beginSmile");
        RoundManager.Instance.OnBeginLaugh();
        sr.sprite = smileSprite;
        isSmiled = true;
    }

    protected bool isSmiled = false;
    protected float curCdTime;//count down
    public float CurCdTime => curCdTime;
    protected void UpdateThrowSmile(float deltaTime)
    {
        // Each throw resets the countdown to throwSmileCdDurataion, for example 5 s, and CanThrow
        // stays false until it reaches zero or below.
        if(curCdTime > 0)
        {
            curCdTime -= deltaTime;
        }
        // A press while stunned throws nothing and leaves the cooldown as it is.
        if (CanThrow() && !IsGiddy() && Input.GetKeyDown(throwKey))
        {
            ThrowSmileItem();
            curCdTime = throwSmileCdDurataion;
        }
    }
    protected override void RefreshThrowDirVisible()
    {
        throwDirTf.gameObject.SetActive(isSmiled);
    }
    public override bool CanThrow()
    {
        // Throwing needs both smile mode and a finished cooldown, so the throw key does nothing
        // before the meter fills.
        return isSmiled && curCdTime <= 0f;
    }
    protected void ThrowSmileItem()
    {
        if (!IsGiddy() && CanThrow())
        {
            ThrowItemById(smailThrowItemId);
            SoundManager.instance.playLaugh();
        }
        RefreshThrowDir();
    }
    protected override float SkillEffectResistance()
    {
        // Skills hit at full strength before smile mode and, with the default
        // smileSkillEffectResistance, at 1 − 0.4 = 60% after it.
        if (!isSmiled)
            return base.SkillEffectResistance();
        else
            return smileSkillEffectResistance;
    }
}
