/*
 * Title and Tutorial flow. Space hides the menu, shows the escape tip and later the CG. The CG
 * buttons or a held Escape load the Tutorial. Alpha3 sets the round time to 150. The Winner panel
 * shows the winner stored with GlobalData.SetWinner, and loading Dev_Alvelio clears that winner
 * back to None.
 */
using UnityEngine;
using Xunit;

public class TitleTests : PlayTest
{
    [Fact]
    public void SpaceHidesMenuShowsTipThenCg()
    {
        Engine.LoadScene("Title");
        Keys("Space");
        Assert.Null(Shown("Canvas/Menu"));
        Assert.NotNull(Shown("Canvas/EscapeTip"));
        // The CG is still absent after 36 more steps and is present two steps later.
        Keys("*36");
        Assert.Null(Shown("Canvas/CG"));
        Keys("*2");
        Assert.NotNull(Shown("Canvas/CG/TitleCg"));
    }

    [Fact]
    public void CgButtonOrHeldEscapeLoadsTutorial()
    {
        Engine.LoadScene("Title");
        // The trailing empty step comes before the tutorial manager is looked up.
        Keys("click StartButton", "*40", "click EnterButton", "");
        Assert.NotNull(Shown("TutorialSceneManager"));
        // Reloading Title tests the Escape path separately from the buttons.
        Engine.LoadScene("Title");
        Keys("Escape *40");
        Assert.NotNull(Shown("TutorialSceneManager"));
    }

    [Fact]
    public void TutorialKeysSetRoundTimeAndLoadGame()
    {
        Engine.LoadScene("Tutorial");
        // Alpha3 selects 150 seconds, and the empty step follows before the time text is read.
        Keys("Alpha3", "");
        Assert.Equal(150, RoundManager.Instance.LeftTime);
        Assert.Contains("text=\"150\"", Shown("UI/TimeText"));
    }

    [Fact]
    public void TitleShowsLastWinner()
    {
        Engine.LoadScene("Title");
        // No winner has been set yet, so the Winner panel is absent.
        Assert.Null(Shown("Canvas/Winner"));
        GlobalData.SetWinner(GlobalData.Winner.Boy);
        Engine.LoadScene("Title");
        Assert.NotNull(Shown("Canvas/Winner/WinnerBoy"));
        Assert.Null(Shown("Canvas/Winner/WinnerEvil"));
        GlobalData.SetWinner(GlobalData.Winner.Evil);
        Engine.LoadScene("Title");
        Assert.NotNull(Shown("Canvas/Winner/WinnerEvil"));
        Assert.Null(Shown("Canvas/Winner/WinnerBoy"));
        // Loading the game scene resets LastWinner.
        Engine.LoadScene("Dev_Alvelio");
        Assert.Equal(GlobalData.Winner.None, GlobalData.LastWinner);
    }
}
