/*
 * Checks sound, camera and bobbing in Dev_Alvelio. Count measures how often a printed line appears
 * in the output. The sound test shows that one-shot sounds need a free player and that the toy
 * loop stops after a while. The camera test shows that it zooms out near the left edge and settles
 * back at 5. The bobbing test shows that the boy's body and the tip arrow move by fixed amounts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : PlayTest
{
    /// <summary>
    /// Appending NewLine makes the match require the text at the end of a printed line, and
    /// splitting gives one more piece than there are matches.
    /// </summary>
    int Count(string line) => output.ToString().Split(line + System.Environment.NewLine).Length - 1;

    [Fact]
    public void OneShotsTakeFreePlayersAndToyLoopStopsAfterPresses()
    {
        Engine.LoadScene("Dev_Alvelio");
        Main.Inst.ToggleSwitchSet(1, true);
        // Setting switch 1 prints "play pressed" five times.
        Assert.Equal(5, Count("play pressed"));
        SoundManager.instance.playTransform();
        Assert.Equal(3, Count("play transform"));
        // Right after the press and the transform sounds, playHit prints nothing, but it prints
        // once after 16 more steps.
        SoundManager.instance.playHit();
        Assert.Equal(0, Count("play hit"));
        Keys("*16");
        SoundManager.instance.playHit();
        Assert.Equal(1, Count("play hit"));
        // Keypad2 starts the looping player, and after 20 more steps it is no longer playing.
        Keys("Keypad2", "");
        Assert.Equal(1, Count("play playing"));
        Assert.True(SoundManager.instance.thisAudioPlayer.isPlaying);
        Keys("*20");
        Assert.False(SoundManager.instance.thisAudioPlayer.isPlaying);
    }

    [Fact]
    public void CameraZoomsOutNearEdgeAndBackNotBelowFive()
    {
        Engine.LoadScene("Dev_Alvelio");
        // Fifty steps to the left leave the size at 5, and twenty more zoom it past 5.05.
        Keys("A *50");
        Assert.Equal(5f, Camera.main.orthographicSize);
        Keys("A *20");
        float zoomed = Camera.main.orthographicSize;
        Assert.True(zoomed > 5.05f);
        // The dump prints the size with at most two decimals.
        Assert.Contains("size=" + zoomed.ToString("0.##"), Shown("Main Camera"));
        Keys("D *30", "*200");
        // After moving right and waiting 200 steps, the size is back to 5 to two decimals and
        // never undershoots below 4.995.
        Assert.Equal(5f, Camera.main.orthographicSize, 2);
        Assert.True(Camera.main.orthographicSize >= 4.995f);
    }

    [Fact]
    public void BodyBobsWhileWalkingAndTipArrowBobs()
    {
        Engine.LoadScene("Dev_Alvelio");
        var body = Boy.GetComponentInChildren<SpriteRenderer>().transform;
        Keys("D *11");
        // The body sits 0.11 above the root after both 11 and 22 steps of walking.
        Assert.Equal(0.11f, body.position.y - Boy.transform.position.y, 3);
        Keys("*11");
        Assert.Equal(0.11f, body.position.y - Boy.transform.position.y, 3);
        var tip = Main.Inst.PlayerEvil.ToyList[0].GetComponentInChildren<TipArrowShake>().transform;
        var heights = new List<float>();
        for (int i = 0; i < 41; i++)
        {
            Keys("");
            heights.Add(tip.localPosition.y);
        }
        // Over 41 steps the tip arrow's local height spans 0.1.
        Assert.Equal(0.1f, heights.Max() - heights.Min(), 3);
    }
}
