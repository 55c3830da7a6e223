/*
 * Declares what an interactive object reports to a player: interaction eligibility, world position
 * and highlighting.
 */
using UnityEngine;

public interface IInteractive
{
    bool CanBeInteracted(PlayerBase player);

    Vector3 CurWorldPos { get; }
    void SetHighlightState(PlayerBase player, bool state);
}
