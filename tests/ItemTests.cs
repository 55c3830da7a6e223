/*
 * Loads the Dev_Alvelio scene through the PlayTest base and checks throwable items. It covers how
 * many are spawned, picking the nearest one up and throwing it, and what ids 1, 2 and 3 do. Id 1
 * leaves a player giddy, id 2 slows one, and id 3 explodes and pushes players away. ItemCount
 * reads Engine.Dump, and the other tests mostly check what Shown and the captured output report.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ItemTests : PlayTest
{
    /// <summary>
    /// With Multiline, ^ anchors at each line, so only lines that start with exactly two spaces,
    /// then a name such as Rock(Clone)(Clone), then a space are counted. A line with four leading
    /// spaces fails because \w cannot match a space.
    /// </summary>
    static int ItemCount() => Regex.Matches(Engine.Dump(), @"^  \w+\(Clone\)\(Clone\) ", RegexOptions.Multiline).Count;

    [Fact]
    public void ItemsSpawnAtFreePointsUpToTheirNumber()
    {
        Engine.LoadScene("Dev_Alvelio");
        // The count starts at 3, is still 3 after the first wait and reaches 5 after the next. It
        // stays at 5 through a long wait, drops to 4 when E picks one up, and is back at 5 later.
        Assert.Equal(3, ItemCount());
        Keys("*145");
        Assert.Equal(3, ItemCount());
        Keys("*10");
        Assert.Equal(5, ItemCount());
        Keys("*300");
        Assert.Equal(5, ItemCount());
        Keys("A *10", "E", "*145");
        Assert.Equal(4, ItemCount());
        Keys("*10");
        Assert.Equal(5, ItemCount());
    }

    [Fact]
    public void BoyPicksNearestItemAndThrowsIt()
    {
        Engine.LoadScene("Dev_Alvelio");
        Keys("A *10");
        Assert.NotNull(Shown("Items/Rock(Clone)(Clone)/BoyHighlight"));
        Keys("E");
        Assert.Equal(1, Boy.CurItemSlot.ItemId);
        Assert.Contains("play pickup", output.ToString());
        // Holding the rock shows its RockHeld sprite both in the UI box and above the boy.
        Assert.Contains("sprite=RockHeld", Shown("UI/ItemBox"));
        Assert.Contains("sprite=RockHeld", Shown("Boy/PickedItem"));
        Keys("Q");
        Assert.False(Boy.CurItemSlot.HasItem);
        Assert.DoesNotContain("sprite", Shown("UI/ItemBox"));
        Assert.DoesNotContain("sprite", Shown("Boy/PickedItem"));
        Assert.Contains("sprite=RockFlying", Engine.Dump());
    }

    [Fact]
    public void ThrownItemsStunOrSlowPlayers()
    {
        Engine.LoadScene("Dev_Alvelio");
        Give(1);
        Keys("Q");
        Until(() => Evil.IsGiddy());
        Assert.Contains("play hit", output.ToString());
        Assert.NotNull(Shown("FXManager/HitFx(Clone)"));
        Assert.NotNull(Shown("Evil/Giddy"));
        Keys("*160");
        Assert.False(Evil.IsGiddy());
        Give(2);
        Keys("Q");
        Until(() => Shown("Evil/Slow") != null);
        float x = Evil.transform.position.x;
        Keys("RightArrow *10");
        // Under Slow the evil player moves 2.8 per second over 9 of the 10 frames: 9 × 2.8 × 0.02
        // = 0.504, compared to 3 decimal places.
        Assert.Equal(9 * 2.8f * Time.deltaTime, Evil.transform.position.x - x, 3);
    }

    [Fact]
    public void BombExplodesAgainstWallPushingPlayersInRange()
    {
        Engine.LoadScene("Dev_Alvelio");
        Keys("A *25");
        Give(3);
        Keys("Q");
        Until(() => Shown("FXManager/ExplosionFx(Clone)") != null);
        Assert.Contains("play explode", output.ToString());
        float x = Boy.transform.position.x;
        Keys("*10");
        // The boy must end more than 0.5 to the right of where he stood when the blast began.
        Assert.True(Boy.transform.position.x > x + 0.5f, "pushed away from the blast");
        Assert.DoesNotContain("Bomb", Engine.Dump());
    }

    [Fact]
    public void StillItemIsPickableAgainOrDestroyed()
    {
        Engine.LoadScene("Dev_Alvelio");
        var rock = Main.Inst.CreateThrowableItem(1, new Vector3(-2f, 0.5f));
        var bomb = Main.Inst.CreateThrowableItem(3, new Vector3(-2f, -0.5f));
        foreach (var item in new[] { rock, bomb })
        {
            // The rock is thrown upward and the bomb downward, each with 250, and OnThrow marks
            // Boy as the thrower.
            item.ThrowItem(new Vector2(0f, item == rock ? 1f : -1f), 250f);
            item.OnThrow(Boy);
        }
        Keys("*100");
        // After the first wait the rock is still flying. After the second it lies on the ground
        // again, while the bomb has been destroyed and explode was played.
        Assert.Equal(ItemStateEnum.Throwing, rock.CurItemState);
        Keys("*100");
        Assert.Equal(ItemStateEnum.Ground, rock.CurItemState);
        Assert.True(bomb == null);
        Assert.Contains("play explode", output.ToString());
    }
}
