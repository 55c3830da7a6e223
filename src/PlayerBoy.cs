/*
 * The boy player carries at most one item. The pick key takes the nearest pickable into the slot
 * and copies its image. The throw key re-creates that item from its id and launches it along the
 * facing direction. Update handles pick or throw before movement, and FixedUpdate keeps the
 * highlighted target current.
 */
using Cytetra;
using UnityEngine;

public class PlayerBoy : PlayerBase
{
    protected ItemSlot itemSlot = new ItemSlot();
    public ItemSlot CurItemSlot => itemSlot;
    [SerializeField] protected ItemImage pickedItemImage;

    [SerializeField] protected KeyCode pickKey;
    public Sprite sp2;
    public bool CanPick()
    {
        return !itemSlot.HasItem;
    }
    protected void PickCurrentItem()
    {
        // A fresh search is made here instead of using the highlighted target, so the item taken
        // is the nearest one at the moment of the key press; interactive objects that are not
        // Pickable are ignored.
        var currentInteractableItem = FindInteractiveItem();
        if (CanPick() && currentInteractableItem != null)
        {
            var pickable = currentInteractableItem as Pickable;
            if (pickable != null)
            {
                pickable.OnPick(this);
                itemSlot.SetItem(pickable);
                pickedItemImage.CloneFrom(pickable.CurItemImage);
                pickedItemImage.SetState(ItemStateEnum.Picked);
                SoundManager.instance.playPickUp();
            }
        }
        // The indicator and the item UI are refreshed even when nothing was picked.
        RefreshThrowDir();
        ItemImageUIController2.instance.UpdateItemUI();
    }
    public override bool CanThrow()
    {
        return itemSlot.HasItem;
    }
    protected void ThrowCurrentItem()
    {
        if (CanThrow())
        {
            SoundManager.instance.playThrow();
            // The held item is spawned anew from its id, and the slot is cleared only afterwards.
            ThrowItemById(itemSlot.ItemId);
            itemSlot.ClearItem();
            pickedItemImage.Clear();
        }
        RefreshThrowDir();
        ItemImageUIController2.instance.UpdateItemUI();
    }
    protected void UpdatePick()
    {
        // Picking and throwing exclude each other, since CanPick needs an empty slot and CanThrow
        // a full one, so one key press never does both.
        if (!IsGiddy() && CanPick() && Input.GetKeyDown(pickKey))
        {
            PickCurrentItem();
        } else if(!IsGiddy() && CanThrow() && Input.GetKeyDown(throwKey))
        {
            ThrowCurrentItem();
        }
    }
    protected override void Awake()
    {
        base.Awake();
        itemSlot.ClearItem();
        pickedItemImage.Clear();
    }
    protected void Update()
    {
        UpdatePick();
        UpdateMove(Time.deltaTime);
    }
    protected void FixedUpdate()
    {
        PreRefreshInteractableItems();
    }
    protected override void RefreshThrowDirVisible()
    {
    }
}
