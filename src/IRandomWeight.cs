/*
 * Declares an integer weight an object exposes, for weighted random selection.
 */
using UnityEngine;

public interface IRandomWeight
{
    int Weight { get; }

}
