/*
 * Shows or hides a sprite renderer, which starts hidden in Awake; UpdateKey replaces the sprite
 * with entry keyNum of GlobalConfig's sprites.
 */
using UnityEngine;

public class toyTipManager : MonoBehaviour
{
    public SpriteRenderer sr;
    
    private void Awake()
    {
        sr.enabled = false;
    }

    public void EnableTip()
    {
        sr.enabled = true;
    }

    public void DisableTip()
    {
        sr.enabled = false;
    }

    public void UpdateKey(int keyNum)
    {
        sr.sprite = GlobalConfig.Instance.sprites[keyNum];
    }
}
