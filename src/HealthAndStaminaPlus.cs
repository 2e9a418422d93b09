/*
 * Loads hero health and stamina from saved preferences, defaulting to 100 and 300, and applies
 * them to the character found in children. It saves the static values back when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using Invector;

public class HealthAndStaminaPlus : MonoBehaviour 
{
	vCharacter HeroScript;

	public static float heroHealth;
	public static float heroStamina;

	void Start () 
	{
		HeroScript = GetComponentInChildren <vCharacter>();

		if(PlayerPrefs.HasKey("HeroHealth"))
		{
			heroHealth = PlayerPrefs.GetFloat ("HeroHealth");
		}

		else
		{
			heroHealth = 100.0f;
		}
		if(PlayerPrefs.HasKey("HeroStamina"))
		{
			heroStamina = PlayerPrefs.GetFloat ("HeroStamina");
		}

		else
		{
			heroStamina = 300.0f;
		}

		HeroScript.maxHealth = heroHealth;
		// Health is filled to its maximum, while stamina only gets its maximum set here.
		HeroScript.currentHealth = heroHealth;
		HeroScript.maxStamina = heroStamina;

	}

	public void OnDestroy()
	{
		PlayerPrefs.SetFloat("HeroHealth", heroHealth);
		PlayerPrefs.SetFloat("HeroStamina", heroStamina);
		PlayerPrefs.Save ();
	}
}
