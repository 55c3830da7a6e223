using UnityEngine;

/// <summary>
/// Singleton with the shared art: the key tip sprites for keypad keys 0-9.
/// </summary>
public class GlobalConfig : MonoBehaviour
{
    public static GlobalConfig Instance;
    public Sprite[] sprites;//indexed by key number

    private void Awake()
    {
        Instance = this;
    }
}
