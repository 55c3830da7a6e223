/*
 * Pure rule checks with no scene and no captured output. GameUtils.GetRandom picks by weight,
 * ItemGenConfig sums weights and picks only from the kinds asked for, and LinkedSet keeps
 * insertion order under a case-insensitive comparer.
 */
using System.Collections.Generic;
using System.Linq;
using cakeslice;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void WeightedPickSkipsZeroWeightsAndEmptyLists()
    {
        Assert.Null(GameUtils.GetRandom(new List<ItemGenConfig.ItemWeightSt>()));
        // Weight is left at its default of zero.
        var zero = new ItemGenConfig.ItemWeightSt { itemId = 1 };
        // A list whose weights are all zero returns null, just like an empty list.
        Assert.Null(GameUtils.GetRandom(new List<ItemGenConfig.ItemWeightSt> { zero, zero }));
        var only = new ItemGenConfig.ItemWeightSt { itemId = 2, weight = 5 };
        var list = new List<ItemGenConfig.ItemWeightSt> { zero, only, zero };
        // Same compares references, so all 50 draws must return that one nonzero entry.
        Assert.All(Enumerable.Range(0, 50), _ => Assert.Same(only, GameUtils.GetRandom(list)));
    }

    [Fact]
    public void GenConfigCountsOnlyTheKindsAskedFor()
    {
        var config = ScriptableObject.CreateInstance<ItemGenConfig>()
            .Set("pickableItems", new List<ItemGenConfig.ItemWeightSt> { new ItemGenConfig.ItemWeightSt { itemId = 1, weight = 2 } })
            .Set("toyItems", new List<ItemGenConfig.ItemWeightSt> { new ItemGenConfig.ItemWeightSt { itemId = 5, weight = 3 } });
        // Totals add only the chosen kinds: 2 for pickable items, 3 for toys, and 2 + 3 = 5 for
        // both.
        Assert.Equal(2, config.GetTotalWeight(true, false));
        Assert.Equal(3, config.GetTotalWeight(false, true));
        Assert.Equal(5, config.GetTotalWeight(true, true));
        // With one entry per kind the pick is fixed, and asking for neither kind gives 0.
        Assert.Equal(1, config.RandomItemId(true, false));
        Assert.Equal(5, config.RandomItemId(false, true));
        Assert.Equal(0, config.RandomItemId(false, false));
    }

    [Fact]
    public void LinkedSetKeepsInsertionOrderWithoutDuplicates()
    {
        // OrdinalIgnoreCase makes "B" a duplicate of "b" and lets "A" remove "a".
        var set = new LinkedSet<string>(System.StringComparer.OrdinalIgnoreCase);
        Assert.True(set.Add("b"));
        Assert.True(set.Add("a"));
        Assert.True(set.Add("c"));
        Assert.False(set.Add("B"));
        Assert.Equal(new[] { "b", "a", "c" }, set);
        Assert.True(set.Remove("A"));
        Assert.False(set.Remove("a"));
        Assert.False(set.Contains("a"));
        // Adding "a" again after removing it puts it at the end, giving b, c, a.
        Assert.True(set.Add("a"));
        Assert.Equal(new[] { "b", "c", "a" }, set);
        Assert.Equal(3, set.Count);
        set.Clear();
        Assert.Empty(set);
    }
}
