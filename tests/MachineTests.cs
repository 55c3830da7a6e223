/*
 * Drives the Dev_Alvelio scene through the key lines of PlayTest and checks which On or Off child
 * of the wall switch, gate, fist and toilet is present in the engine's dump, as well as what was
 * printed to the captured output. Each test loads the scene before it starts. The first test lets
 * the switch run until everything turns off again. The others press switches with a thrown item or
 * call Main.Inst directly, then check who gets punched.
 */
using UnityEngine;
using Xunit;

public class MachineTests : PlayTest
{
    [Fact]
    public void SteppedSwitchDrivesMachinesUntilCooldown()
    {
        Engine.LoadScene("Dev_Alvelio");
        // Shown returns the whole dump line, so this checks the printed endpoints of the first
        // Line(Clone) found under Lines.
        Assert.Contains("line=(0.00, 2.50)-(0.00, -2.00)", Shown("Lines/Line(Clone)"));
        // Splitting on the name gives one more piece than there are occurrences, so four pieces
        // mean three lines.
        Assert.Equal(3, Engine.Dump().Split("Line(Clone)").Length - 1);
        Keys("D *25", "S *15");
        Assert.NotNull(Shown("WallSwitch/WallSwitchOn"));
        Assert.NotNull(Shown("Gate/GateOn"));
        Assert.NotNull(Shown("Fist/FistOn"));
        Assert.Contains("play pressed", output.ToString());
        // After 240 more steps the gate is still on, and the next 20 steps are what turn all three
        // off.
        Keys("*240");
        Assert.NotNull(Shown("Gate/GateOn"));
        Keys("*20");
        Assert.NotNull(Shown("WallSwitch/WallSwitchOff"));
        Assert.NotNull(Shown("Gate/GateOff"));
        Assert.NotNull(Shown("Fist/FistOff"));
        Assert.Contains("1 False", output.ToString());
    }

    [Fact]
    public void ThrownItemPressesSwitchAndToiletFollowsItsSwitch()
    {
        Engine.LoadScene("Dev_Alvelio");
        // Give drops item 1 at the boy's local position and picks it up with E, and Q then throws
        // it.
        Keys("D *25", "S");
        Give(1);
        Keys("Q");
        // Up to 50 empty steps are allowed for the gate to show GateOn.
        Until(() => Shown("Gate/GateOn") != null, "", 50);
        Assert.False(Boy.IsGiddy());
        Assert.NotNull(Shown("Toilet/ToiletOff"));
        // RightArrow DownArrow is played every step, for up to 60 steps, until the toilet's own
        // switch turns it on, and the gate must not have gone back to off.
        Until(() => Shown("Toilet/ToiletOn") != null, "RightArrow DownArrow", 60);
        Assert.Null(Shown("Gate/GateOff"));
    }

    [Fact]
    public void FistPunchesPlayersInReachAlongImpactDir()
    {
        Engine.LoadScene("Dev_Alvelio");
        Keys("D *25");
        // S is played, for up to 20 steps, until the boy is giddy, while Evil stays unaffected.
        Until(() => Boy.IsGiddy(), "S", 20);
        Assert.False(Evil.IsGiddy());
        float y = Boy.transform.position.y;
        Keys("*10");
        Assert.True(Boy.transform.position.y > y + 0.5f, "pushed up");
    }

    [Fact]
    public void MachinesFlipOnToggleAndFollowOnSet()
    {
        Engine.LoadScene("Dev_Alvelio");
        // OnHitSwitch flips switch 2 on each call, so two hits bring the toilet back to off.
        Main.Inst.OnHitSwitch(2);
        Assert.NotNull(Shown("Toilet/ToiletOn"));
        Main.Inst.OnHitSwitch(2);
        Assert.NotNull(Shown("Toilet/ToiletOff"));
        // Setting to true twice still leaves it on, unlike a toggle.
        Main.Inst.ToggleSwitchSet(2, true);
        Main.Inst.ToggleSwitchSet(2, true);
        Assert.NotNull(Shown("Toilet/ToiletOn"));
        // At y 0.6 the boy is out of the fist's reach, but at y -1 he is in it.
        Boy.transform.position = new Vector3(0f, 0.6f);
        Main.Inst.ToggleSwitchSet(1, true);
        Assert.False(Boy.IsGiddy());
        // Switch 1 is set off first, so the next true is a real change.
        Main.Inst.ToggleSwitchSet(1, false);
        Boy.transform.position = new Vector3(0f, -1f);
        Main.Inst.ToggleSwitchSet(1, true);
        Assert.True(Boy.IsGiddy());
    }
}
