using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a gen point spawns: weighted pickable item ids and weighted toy ids.
/// </summary>
[CreateAssetMenu(fileName = "ItemGenConfig", menuName = "Items/GenConfig")]
public class ItemGenConfig : ScriptableObject
{
    public class ItemWeightSt : IRandomWeight
    {
        // 单条物品 id 及其权重
        public int itemId;
        public int weight;
        public int Weight { get => weight; }
    }

    [SerializeField] protected List<ItemWeightSt> pickableItems = new List<ItemWeightSt>();
    [SerializeField] protected List<ItemWeightSt> toyItems = new List<ItemWeightSt>();
    protected List<ItemWeightSt> tempItems = new List<ItemWeightSt>();

    /// <summary>
    /// Only the kinds asked for count: pickable ids, toy ids, or both.
    /// </summary>
    protected List<ItemWeightSt> GetItems(bool pickable, bool toy)
    {
        tempItems.Clear();
        if (pickable)
        {
            tempItems.AddRange(pickableItems);
        }
        if (toy)
        {
            tempItems.AddRange(toyItems);
        }
        return tempItems;
    }

    public int GetTotalWeight(bool pickable, bool toy)
    {
        return GameUtils.GetTotalWeight(GetItems(pickable, toy));
    }

    /// <summary>
    /// Returns 0 when none of the kinds asked for has weight.
    /// </summary>
    public int RandomItemId(bool pickable, bool toy)
    {
        var elem = GameUtils.GetRandom(GetItems(pickable, toy));
        return elem != null ? elem.itemId : 0;
    }
}
