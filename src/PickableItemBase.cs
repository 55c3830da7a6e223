/*
 * Holds an item's state and its inventory image, and applies the subclass's default state in
 * Awake. SetItemState is where the state changes, and it keeps the ItemImage display in step with
 * that state.
 */
using UnityEngine;
using UnityEngine.Events;

public class PickableItemBase : ItemBase
{
    [SerializeField] protected ItemImage itemImage;

    [SerializeField] protected ItemStateEnum itemState;

    public ItemImage CurItemImage { get { return itemImage; } }

    protected virtual ItemStateEnum DefaultItemState
    {
        get => ItemStateEnum.Ground;
    }

    protected virtual void Awake()
    {
        SetItemState(DefaultItemState);
    }

    public ItemStateEnum CurItemState
    {
        get => itemState;
    }

    protected virtual void SetItemState(ItemStateEnum state)
    {
        itemState = state;
        // 设置 itemImage 在可拾取/可投掷状态下的显示状态
        itemImage?.SetState(itemState);
    }
}
