using UnityEngine;

/// <summary>
/// An area that items spawn in. It sits in the same frame as Main's itemsTf (under it), so its
/// local positions are the items' local positions.
/// </summary>
public class ItemGenPoint : MonoBehaviour
{
    [SerializeField] protected ItemGenConfig itemConfig;
    [SerializeField] protected Vector2 genAreaSize = new Vector2(1f, 1f);
    public ItemGenConfig ItemConfig => itemConfig;

    public Vector3 RandomGenPos()
    {
        var offset = new Vector3(Random.Range(-0.5f, 0.5f) * genAreaSize.x, Random.Range(-0.5f, 0.5f) * genAreaSize.y);
        return transform.localPosition + offset;
    }
}
