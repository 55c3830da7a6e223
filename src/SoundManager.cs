/*
 * Plays the game's sound effects through a pool of AUDIOPlayer objects and runs one looping sound
 * on its own AudioSource. Each play method walks the pool and uses the first player whose
 * CheckCanPlay is true; if none is free, the sound is skipped. The loop is driven by timer:
 * StartPlay arms it for 0.4 s, Update keeps the source playing while the timer is positive and
 * stops it afterwards, and StopPlay ends it on the next frame. The static instance is set in
 * Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioClip hitSound;
    public AudioClip ExplodesSound;
    public AudioClip playedSound;
    public AudioClip PickupSound;
    public AudioClip ThrowSound;
    public AudioClip playingSound;
    public AudioClip pressedSound;
    public AudioClip LaughSound;
    public AudioClip TransformSound;

    /// <summary>
    /// Seconds the looping sound has left; it keeps falling every frame, and each StartPlay sets it
    /// back to 0.4, so repeated calls keep the sound going.
    /// </summary>
    public float timer;

    public List<AUDIOPlayer> aUDIOPlayers;
    public AudioSource thisAudioPlayer;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        timer -= Time.deltaTime;
        if (timer > 0)
        {
            if (!thisAudioPlayer.isPlaying)
            {
                thisAudioPlayer.Play();
            }
        }
        else
        {
            thisAudioPlayer.Stop();
        }
    }
    public void playPressed()
    {
        // Five passes, each starting the clip on the first free player found; a player that still
        // reports free after playClip can be picked again on a later pass.
        for (int i = 0; i < 5; i++)
        {
            foreach (var player in aUDIOPlayers)
            {
                if (player.CheckCanPlay())
                {
                    player.playClip(pressedSound);
                    break;
                }
            }
        }
    }
    public void playHit()
    {
        foreach (var player in aUDIOPlayers)
        {
            if (player.CheckCanPlay())
            {
                player.playClip(hitSound);
                break;
            }
        }
    }

    public void playExplode()
    {
        foreach (var player in aUDIOPlayers)
        {
            if (player.CheckCanPlay())
            {
                player.playClip(ExplodesSound);
                break;
            }
        }
    }

    public void playSuccess()
    {
        for (int i = 0; i < 5; i++)
        {
            foreach (var player in aUDIOPlayers)
            {
                if (player.CheckCanPlay())
                {
                    player.playClip(playedSound);
                    break;
                }
            }
        }
    }

    public void playPickUp()
    {
        foreach (var player in aUDIOPlayers)
        {
            if (player.CheckCanPlay())
            {
                player.playClip(PickupSound);
                break;
            }
        }
    }

    public void playThrow()
    {
        foreach (var player in aUDIOPlayers)
        {
            if (player.CheckCanPlay())
            {
                player.playClip(ThrowSound);
                break;
            }
        }
    }

    public void playLaugh()
    {
        foreach (var player in aUDIOPlayers)
        {
            if (player.CheckCanPlay())
            {
                player.playClip(LaughSound);
                break;
            }
        }
    }

    public void playTransform() {
        // There is no break here, so every free player starts this clip.
        foreach (var player in aUDIOPlayers)
        {
            if (player.CheckCanPlay())
            {
                player.playClip(TransformSound);
            }
        }
    }

    public void StartPlay()
    {
        timer = 0.4f;
    }

    public void StopPlay()
    {
        timer = -1;
    }
}
