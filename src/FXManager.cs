using UnityEngine;

/// <summary>
/// Singleton that shows a short-lived effect where an item hits or explodes.
/// </summary>
public class FXManager : MonoBehaviour
{
    public static FXManager instance;
    [SerializeField] protected GameObject hitEffectPrefab;
    [SerializeField] protected GameObject explosionEffectPrefab;
    [SerializeField][Range(0f, 5f)] protected float effectLifeTime = 0.5f;

    private void Awake()
    {
        instance = this;
    }

    public void PlayHitEffect(Vector3 pos)
    {
        PlayEffect(hitEffectPrefab, pos);
    }

    public void PlayExplosionEffect(Vector3 pos)
    {
        PlayEffect(explosionEffectPrefab, pos);
    }

    protected void PlayEffect(GameObject prefab, Vector3 pos)
    {
        var effect = Instantiate(prefab, transform);
        effect.transform.position = pos;
        Destroy(effect, effectLifeTime);
    }
}
