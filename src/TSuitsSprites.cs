/*
 * Serializable wrapper around a sprite array, assignable in the inspector.
 */
using UnityEngine;

[System.Serializable]
public struct TSuitsSprites
{
	public Sprite[] suits;
}
