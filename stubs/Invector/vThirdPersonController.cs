// Stand-in for the third-person character-controller asset (Invector): the player's controller. Its
// animation is the asset's and is not rebuilt: lowering or raising the weapon prints a line.
using UnityEngine;

namespace Invector.CharacterController
{
	public class vThirdPersonController : vCharacter
	{
		public void WeaponDown()
		{
			Debug.Log("Weapon down: " + name);
		}

		public void WeaponUp()
		{
			Debug.Log("Weapon up: " + name);
		}
	}
}
