/*
 * Spawns the weapon prefab at WeaponHandler and makes it a child, so it moves with the handler.
 */
using UnityEngine;

public class WeaponSpawnEnemy : MonoBehaviour {

	public GameObject WeaponPrefab;
	public Transform WeaponHandler;

	// Use this for initialization
	void Start () {

		GameObject enemyWeapon = Instantiate(WeaponPrefab, WeaponHandler.transform.position, WeaponHandler.transform.rotation);
		enemyWeapon.transform.parent = WeaponHandler;

		// Reapplies the handler's position and rotation after parenting so the weapon sits exactly
		// on the handler.
		enemyWeapon.transform.position = WeaponHandler.transform.position;
		enemyWeapon.transform.rotation = WeaponHandler.transform.rotation;
	}



}
