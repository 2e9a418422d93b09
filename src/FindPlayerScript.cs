/*
 * Relays WeaponDown and WeaponUp calls unchanged to the assigned third-person controller.
 */
using UnityEngine;

public class FindPlayerScript : MonoBehaviour {

	public Invector.CharacterController.vThirdPersonController PlayerScript;

	public void WeaponDown () {
		
		PlayerScript.WeaponDown ();

	}
	
	public void WeaponUp () {
	
		PlayerScript.WeaponUp ();

	}
}
