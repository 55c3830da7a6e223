/// <summary>
/// Kept between scenes: the round time the tutorial chose, and the last round's winner.
/// </summary>
public static class GlobalData
{
    public enum Winner { None, Boy, Evil }

    private static int ingameTime = 90;//used when the tutorial chose none
    private static Winner lastWinner;
    public static int IngameTime => ingameTime;
    public static Winner LastWinner => lastWinner;

    public static void SetIngameTime(int time)
    {
        ingameTime = time;
    }

    public static void SetWinner(Winner winner)
    {
        lastWinner = winner;
    }

    public static void ClearWinner()
    {
        lastWinner = Winner.None;
    }
}
