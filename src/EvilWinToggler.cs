using UnityEngine;

/// <summary>
/// On the evil, enabled when it smiles: from then on, touching the boy wins the round.
/// </summary>
public class EvilWinToggler : MonoBehaviour
{
    protected void OnTriggerEnter2D(Collider2D collision)
    {
        // Trigger messages reach disabled behaviours too, so the check is explicit.
        if (enabled && collision.gameObject.tag == "PlayerHit" && collision.transform.parent.GetComponent<PlayerBoy>() != null)
        {
            RoundManager.Instance.EndRound(GlobalData.Winner.Evil);
        }
    }
}
