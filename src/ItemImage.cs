using UnityEngine;

/// <summary>
/// Shows one sprite for each ItemStateEnum through the SpriteRenderer beside it.
/// </summary>
public class ItemImage : MonoBehaviour
{
    [SerializeField] protected Sprite[] stateSprites = new Sprite[4];//indexed by ItemStateEnum
    protected ItemStateEnum state;

    public void SetState(ItemStateEnum newState)
    {
        state = newState;
        GetComponent<SpriteRenderer>().sprite = stateSprites[(int)state];
    }

    /// <summary>
    /// Takes the other image's sprites and keeps showing its own state.
    /// </summary>
    public void CloneFrom(ItemImage other)
    {
        stateSprites = (Sprite[])other.stateSprites.Clone();
        SetState(state);
    }

    public void Clear()
    {
        stateSprites = new Sprite[4];
        SetState(ItemStateEnum.None);
    }
}
