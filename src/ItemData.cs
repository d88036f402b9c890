/*
 * Serializable Unity data class holding an item's sprite, name and heal amount, edited via
 * Inspector tooltips.
 */
using UnityEngine;
[System.Serializable]
public class ItemData{
	[Tooltip("Sprite used to represent the item")]
	public Sprite sprite;
	[Tooltip("Name of the item")]
	public string name = string.Empty;
	[Tooltip("How much health is gained when the item is used. If set to zero, the player cannot use the item")]
	public int healFactor;
}
