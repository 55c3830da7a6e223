/*
 * Loads the Dev_Alvelio scene through the PlayTest base and checks the evil player's side. It
 * checks the red tint and key tip on the nearest toy, the keypad digits each toy type asks for in
 * turn, the happiness meter that finished toys fill, and what a full meter brings. Plays counts
 * how often a clip was started by splitting the captured output on that clip's play line. Each
 * test loads the scene itself before it sends any keys.
 */
using UnityEngine;
using Xunit;

public class EvilTests : PlayTest
{
    /// <summary>
    /// Splitting on the whole line, newline included, gives one more piece than there are matches.
    /// A clip named laugh is therefore not counted inside laughBgm, as "play laughBgm" plus a
    /// newline never contains "play laugh" plus a newline.
    /// </summary>
    int Plays(string sound) => output.ToString().Split("play " + sound + System.Environment.NewLine).Length - 1;

    [Fact]
    public void NearestToyShowsItsKeyAndFinishingFillsMeter()
    {
        Engine.LoadScene("Dev_Alvelio");
        Keys("");
        // The toy's own entry carries the red tint, while its KeyTip child shows Key2; after
        // Keypad8 and Keypad2 are sent, the tip shows Key8.
        Assert.Contains("color=RGBA(1.000, 0.000, 0.000", Shown("Items/basketball(Clone)(Clone)"));
        Assert.Contains("sprite=Key2", Shown("Items/basketball(Clone)(Clone)/KeyTip"));
        Keys("Keypad8", "Keypad2");
        Assert.Contains("sprite=Key8", Shown("Items/basketball(Clone)(Clone)/KeyTip"));
        Keys("Keypad8", "Keypad2", "Keypad8", "");
        Assert.Null(Shown("Items/basketball(Clone)(Clone)"));
        // Once the toy has gone from the dump, the slider reads 20 of 100.
        Assert.Contains("value=20/100", Shown("UI/HappySlider"));
        Keys("RightArrow *60");
        Assert.Null(Shown("Items/controller(Clone)(Clone)/KeyTip"));
    }

    [Fact]
    public void EachToyTypeAsksForItsKeyOrder()
    {
        Engine.LoadScene("Dev_Alvelio");
        // Each pair is a toy id and the digits it must receive. maxProgress is set to one less
        // than the digit count, so id 6 with "282" gets 2.
        foreach (var (id, order) in new[] { (5, "42684"), (6, "282"), (7, "123698741") })
        {
            var toy = Main.Inst.CreateToyItem(id, Evil.transform.localPosition);
            toy.maxProgress = order.Length - 1;
            Keys("");
            foreach (char key in order)
            {
                // key - '0' turns the digit character into its number, so '8' gives 8;
                // currentNeededKey must equal it before that key is sent.
                Assert.Equal(key - '0', toy.currentNeededKey);
                Keys("Keypad" + key);
            }
            Keys("*5");
            // The Object == operator makes this true once the toy has been destroyed.
            Assert.True(toy == null);
        }
        Assert.Equal(100, Evil.happyProgress);
    }

    [Fact]
    public void FullMeterMakesEvilSmile()
    {
        Engine.LoadScene("Dev_Alvelio");
        // Starting from 90, the four keypad keys sent next must bring the meter to 100 and set the
        // smile.
        Evil.happyProgress = 90;
        Keys("", "Keypad2", "Keypad8", "Keypad2", "Keypad8");
        Assert.True(Evil.IsSmiled);
        Assert.Contains("value=100/100", Shown("UI/HappySlider"));
        Assert.Contains("play laughBgm", output.ToString());
        Assert.Contains("play transform", output.ToString());
        Assert.NotNull(Shown("UI/LaughFace"));
        Assert.Null(Shown("UI/CalmFace"));
        Assert.Contains("color=RGBA(1.000, 0.000, 0.000", Shown("UI/Frame"));
        Assert.Contains("sprite=EvilSmile", Shown("Evil/EvilBody"));
        Assert.Equal(4.5f, Evil.moveSpeed);
        var toy = Main.Inst.CreateToyItem(6, Evil.transform.localPosition);
        Keys("", "Keypad2", "Keypad8", "Keypad2", "Keypad8", "*5");
        Assert.True(toy == null);
        // A second toy finished while smiling does not start laughBgm again.
        Assert.Equal(1, Plays("laughBgm"));
        Keys("LeftArrow *15", "RightControl");
        Assert.NotNull(Shown("Evil/ThrowArrow"));
        Assert.Equal(1, Plays("laugh"));
        Assert.Contains("sprite=SmileFlying", Engine.Dump());
        Keys("", "RightControl");
        // A second RightControl straight after the first adds no laugh, but one sent after the
        // long wait does.
        Assert.Equal(1, Plays("laugh"));
        Keys("*250", "RightControl");
        Assert.Equal(2, Plays("laugh"));
        Keys("*250");
        Evil.AddGiddyTime(3f);
        Keys("RightControl", "*91");
        Assert.False(Evil.IsGiddy());
        Keys("RightControl");
        // Of the two presses after AddGiddyTime, only one starts laugh, so the count ends at 3.
        Assert.Equal(3, Plays("laugh"));
    }
}
