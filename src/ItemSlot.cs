/// <summary>
/// The one item the boy holds, kept by id after the picked instance is destroyed.
/// </summary>
public class ItemSlot
{
    protected int itemId;
    public int ItemId => itemId;
    public bool HasItem => itemId > 0;//item ids start at 1

    public void SetItem(Pickable item)
    {
        itemId = item.ItemId;
    }

    public void ClearItem()
    {
        itemId = 0;
    }
}
