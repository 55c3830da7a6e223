using UnityEngine;

/// <summary>
/// Singleton item box: shows the item the boy holds, and nothing when his slot is empty.
/// </summary>
public class ItemImageUIController2 : MonoBehaviour
{
    public static ItemImageUIController2 instance;
    [SerializeField] protected ItemImage itemImage;

    private void Awake()
    {
        instance = this;
    }

    public void UpdateItemUI()
    {
        var itemSlot = Main.Inst.PlayerBoy.CurItemSlot;
        if (itemSlot.HasItem)
        {
            Main.Inst.SetItemImageById(itemImage, itemSlot.ItemId);
            itemImage.SetState(ItemStateEnum.Picked);
        }
        else
        {
            itemImage.Clear();
        }
    }
}
