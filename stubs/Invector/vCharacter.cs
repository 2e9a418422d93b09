// Stand-in for the third-person character-controller asset (Invector): the character's health and
// stamina, and the text it shows on screen, with only the members that the game's scripts use.
using UnityEngine;

namespace Invector
{
	public class vCharacter : MonoBehaviour
	{
		public float maxHealth = 100;
		public float currentHealth = 100;
		public float maxStamina = 200;

		public void ShowText(string message)
		{
			Debug.Log("Text: " + message);
		}
	}
}
