/*
 * A toy placed in the scene, which the evil player plays by pressing the keypad digit its tip
 * shows. Start sets the first key and the happiness reward from the toy's type and adds the toy to
 * PlayerEvil's ToyList. Each correct key advances progress, moves to the next key in that type's
 * cycle, shakes the toy and keeps the looping sound alive. After maxProgress steps, the next
 * correct key finishes the toy: happiness goes to PlayerEvil, the toy leaves ToyList and is handed
 * to Main for destruction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Random = UnityEngine.Random;


public class Toy : ItemBase//must alive in scene instead of be picked by player
{
    public SpriteRenderer spriteRenderer;

    public ToyType type;

    public int currentNeededKey;

    /// <summary>
    /// Reward passed to OnFinishedToy; it stays 1 for any type that Start does not list.
    /// </summary>
    protected int happiness = 1;

    public int currentProgress;

    public bool shake;
    /// <summary>
    /// Seconds of shaking left; Update turns shake on while it is positive, and the Shake coroutine
    /// reads that flag.
    /// </summary>
    public float shaketime = -1;

    public toyTipManager toyTipManager;

    [SerializeField] public int maxProgress;
    private void Start()
    {
        toyTipManager = GetComponentInChildren<toyTipManager>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Types not listed here keep the serialized currentNeededKey, and their tip is not
        // updated.
        switch (type)
        {
            case ToyType.controller:
                currentNeededKey = 4;
                toyTipManager.UpdateKey(currentNeededKey);
                happiness = 35;
                break;
            case ToyType.basketball:
                happiness = 20;
                currentNeededKey = 2;
                toyTipManager.UpdateKey(currentNeededKey);
                break;
            case ToyType.spinner:
                happiness = 50;
                currentNeededKey = 1;
                toyTipManager.UpdateKey(currentNeededKey);
                break;
            default:
                break;
        }
        Main.Inst.PlayerEvil.ToyList.Add(this);
        StartCoroutine(Shake());
    }

    void Update()
    {
        shaketime -= Time.deltaTime;
        if (shaketime > 0f)
        {
            shake = true;
        }
        else
        {
            shake = false;
        }
    }
    private void OnEnable()
    {
        UpdateProgressView();
    }
    public void EnableHighLight()
    {
        spriteRenderer.color = Color.red;
        toyTipManager.EnableTip();
    }
    public void DisableHighLight()
    {
        spriteRenderer.color = Color.white;
        toyTipManager.DisableTip();
    }
    public void GetPlayed(int key)
    {
        // A wrong key is simply ignored, with no loss of progress.
        if (key == currentNeededKey)
        {
            UpdateProgress();
        }
    }

    /// <summary>
    /// Progress counts up to maxProgress, and the press after that finishes the toy, so maxProgress
    /// + 1 correct presses are needed: with maxProgress 3, presses one to three take progress from
    /// 0 to 3 and the fourth finishes.
    /// </summary>
    protected void UpdateProgress()
    {
        // Each correct press restarts a 0.2 s shake and 0.4 s of looping sound.
        shaketime = 0.2f;
        SoundManager.instance.StartPlay();
        if (currentProgress < maxProgress)
        {
            currentProgress++;
        }
        else//finish
        {
            Finish();
            // Leaving ToyList stops PlayerEvil from choosing this toy again, since CheckNearbyToy
            // only looks at that list.
            Main.Inst.PlayerEvil.ToyList.Remove(this);
            Main.Inst.DestoryItem(this, 0.1f);
        }
        // The next key is chosen even on the finishing press. The controller cycles 4, 2, 6, 8;
        // the basketball alternates 2 and 8; the spinner goes 1, 2, 3, 6, 9, 8, 7, 4 and back to
        // 1. A key outside the cycle stays as it is.
        switch (type)
        {
            case ToyType.controller:
                switch (currentNeededKey)
                {
                    case 2:
                        currentNeededKey = 6;
                        break;
                    case 6:
                        currentNeededKey = 8;
                        break;
                    case 8:
                        currentNeededKey = 4;
                        break;
                    case 4:
                        currentNeededKey = 2;
                        break;
                    default:
                        break;
                }
                break;
            case ToyType.basketball:
                switch (currentNeededKey)
                {
                    case 2:
                        currentNeededKey = 8;
                        break;
                    case 8:
                        currentNeededKey = 2;
                        break;
                    default:
                        break;
                }
                break;
            case ToyType.spinner:
                switch (currentNeededKey)
                {
                    case 1:
                        currentNeededKey = 2;
                        break;
                    case 2:
                        currentNeededKey = 3;
                        break;
                    case 3:
                        currentNeededKey = 6;
                        break;
                    case 6:
                        currentNeededKey = 9;
                        break;
                    case 9:
                        currentNeededKey = 8;
                        break;
                    case 8:
                        currentNeededKey = 7;
                        break;
                    case 7:
                        currentNeededKey = 4;
                        break;
                    case 4:
                        currentNeededKey = 1;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
        toyTipManager.UpdateKey(currentNeededKey);
    }
    
    public void UpdateProgressView()
    {
        
    }

    public void Finish()
    {
        // StopPlay runs after the StartPlay in UpdateProgress, so the looping sound ends as the
        // toy finishes.
        Main.Inst.PlayerEvil.OnFinishedToy(happiness);
        SoundManager.instance.playSuccess();
        SoundManager.instance.StopPlay();
    }


    /// <summary>
    /// While shake is on, the coroutine takes one step every 0.015 s: steps 1 to 20 move the toy
    /// 0.01 right, steps 21 to 40 move it back, and the 41st step only resets the count. One 0.2 s
    /// burst allows at most about 13 steps. cnt is kept between bursts, so the toy can rest shifted
    /// right until later bursts finish the cycle.
    /// </summary>
    public IEnumerator Shake()
    {
        int cnt = 1;
        while (true)
        {
            if (shake == true)
            {
                if (cnt <= 20)
                {
                    transform.position += new Vector3(0.01f, 0);
                }
                else if (cnt > 20 && cnt <= 40)
                {
                    transform.position -= new Vector3(0.01f, 0);
                }
                else
                {
                    cnt = 0;
                }
                cnt++;
            }
            yield return new WaitForSeconds(0.015f);
        }

    }
}
