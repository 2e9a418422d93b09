/*
 * Keeps the chosen sword and shield indexes in static fields, saves them to PlayerPrefs and passes
 * them to the spawners that registered themselves on Start, which then respawn the model.
 */
using UnityEngine;

//Give the Int for Spawning
public class SelectButton : MonoBehaviour {


	public WeaponSpawn WeaponSpawnScript;

	public ShieldSpawn ShieldSpawnScript;

	public static int selectionIndexSwords;
	public static int selectionIndexShields;

	//Select weapon and give it to WeaponSpawn Script

	public void SelectSwordInt (int index){
		
		selectionIndexSwords = index;
		
	}

	public void SelectShieldInt (int index){
		
		selectionIndexShields = index;
		
	}

	//Save the choice
	
	public void SafeSwordNumber(){
		
		// WeaponSpawn and SelectedButton read this key on their next Start.
		PlayerPrefs.SetInt ("SelectedWeapon", selectionIndexSwords);
		
	}

	public void SafeShieldNumber(){
		
		PlayerPrefs.SetInt ("SelectedShields", selectionIndexShields);
	}
	
	
	//Spawn Weapon
	public void WeaponSpawnFunktion(){

		WeaponSpawn.selectionIndex = selectionIndexSwords;
		
		if (WeaponSpawnScript != null) {
			WeaponSpawnScript.WeaponSpawndFunktion ();
		}
	}
	public void ShieldSpawnFunktion(){

		// The static index is set before the call because the spawner builds its resource path
		// from it.
		ShieldSpawn.selectionIndex = selectionIndexShields;

		if (ShieldSpawnScript != null) {
			ShieldSpawnScript.WeaponSpawndFunktion ();
		}
	}
}
