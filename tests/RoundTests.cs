/*
 * Plays whole rounds. In Tutorial the clock counts down from 90 to END, the boy is recorded as the
 * winner and his body bobs. In Dev_Alvelio, Evil wins once it has finished a toy and catches the
 * boy.
 */
using UnityEngine;
using Xunit;

public class RoundTests : PlayTest
{
    /// <summary>
    /// Height of the first child sprite above the player's root, which changes as the body bobs.
    /// </summary>
    static float BodyLift(PlayerBase player) => player.GetComponentInChildren<SpriteRenderer>().transform.position.y - player.transform.position.y;

    [Fact]
    public void ClockRunsOutToEndAndBoyWins()
    {
        Engine.LoadScene("Tutorial");
        Keys("Alpha1", "");
        Assert.Contains("text=\"90\"", Shown("UI/TimeText"));
        Keys("*50", "");
        Assert.Contains("text=\"89\"", Shown("UI/TimeText"));
        // Up to 4500 steps are allowed for the clock to reach zero.
        Until(() => RoundManager.Instance.LeftTime == 0, "", 4500);
        Assert.Contains("text=\"END\"", Shown("UI/TimeText"));
        Assert.Equal(GlobalData.Winner.Boy, GlobalData.LastWinner);
        // Distinct lifts over 10 steps, so more than five values show that the body keeps moving.
        var lifts = new System.Collections.Generic.HashSet<float>();
        for (int i = 0; i < 10; i++)
        {
            Keys("");
            lifts.Add(BodyLift(Boy));
        }
        Assert.True(lifts.Count > 5, "the winner bobs");
        Until(() => Shown("Canvas/Winner/WinnerBoy") != null, "", 160);
    }

    [Fact]
    public void SmilingEvilCatchingBoyWins()
    {
        Engine.LoadScene("Dev_Alvelio");
        Keys("LeftArrow *60");
        // Catching the boy before any toy is finished leaves no winner.
        Assert.Equal(GlobalData.Winner.None, GlobalData.LastWinner);
        Keys("RightArrow *60");
        Evil.OnFinishedToy(100);
        Keys("LeftArrow *60");
        Assert.Equal(GlobalData.Winner.Evil, GlobalData.LastWinner);
        Until(() => Shown("Canvas/Winner/WinnerEvil") != null, "", 160);
    }
}
