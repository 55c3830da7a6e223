using System.Collections.Generic;
using UnityEngine;

public static class GameUtils
{
    public static int GetTotalWeight<T>(List<T> list) where T : IRandomWeight
    {
        int total = 0;
        foreach (var elem in list)
        {
            total += elem.Weight;
        }
        return total;
    }

    /// <summary>
    /// Picks an element with a chance in proportion to its weight; null when the list is empty or
    /// every weight is 0.
    /// </summary>
    public static T GetRandom<T>(List<T> list) where T : class, IRandomWeight
    {
        int total = GetTotalWeight(list);
        if (total <= 0)
        {
            return null;
        }
        int pick = Random.Range(0, total);
        foreach (var elem in list)
        {
            if (pick < elem.Weight)
            {
                return elem;
            }
            pick -= elem.Weight;
        }
        return null;
    }
}
