/*
 * Snapshot of one move for undo: combo and multiplier, the moved card with its status, lock, armor
 * and burn state, its transform, and lists of other affected cards.
 */
using System.Collections.Generic;
using UnityEngine;

public struct TUndoMove
{
	public int combo;
	public float multiplier;

    public bool cardChanger;

	public s_LevelCard sLevCard;
	public TCardStatus status;
	public List<TUndoBlocked> blockedCards;
	public List<TUndoArmor> armoredCards;
	public List<TUndoWrappedCard> wrappedCards;
	public int locked;
	public TArmor armor;
	public bool burned;
	public s_LevelCard savedCard;
	public Transform parent;
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 scale;
	public int z;
    public int cc_number;
    public int cc_suit;
}
