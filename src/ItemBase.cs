using UnityEngine;

/// <summary>
/// Base of pickable items and toys: the item's id, and the 1-based gen point it was spawned on
/// (0 when it was not spawned at a point).
/// </summary>
public class ItemBase : MonoBehaviour
{
    [SerializeField] protected int itemId;
    protected int genPointId;
    public int ItemId => itemId;
    public int GenPointId => genPointId;

    public void SetGenPointId(int id)
    {
        genPointId = id;
    }
}
