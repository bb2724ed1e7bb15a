using UnityEngine;

/// <summary>
/// A card of the game, whatever screen it lies on.
/// </summary>
public abstract class s_Card : MonoBehaviour
{
    /// <summary>
    /// Shows the card as its state now stands.
    /// </summary>
    public abstract void UpdateCard();
}
