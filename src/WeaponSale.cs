/*
 * Holds one shop item's icon, name, cost and stats for the shop entries to display.
 */
using UnityEngine;

public class WeaponSale : MonoBehaviour {

	public Sprite itemIconButton;
	public string WeaponName;
	public int cost;

	public int damage;
	public int staminaCost;
	public int defense;
	public string description;
	







	// Use this for initialization
	void Start () {
	
	}
}
