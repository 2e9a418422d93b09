/*
 * Writes the current static health and stamina values into two text fields when TextEnable is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthStaminaText : MonoBehaviour 
{

	public Text HealthText;
	public Text StaminaText;

	public void TextEnable()
	{
		HealthText.text = string.Empty + HealthAndStaminaPlus.heroHealth;

		StaminaText.text = string.Empty + HealthAndStaminaPlus.heroStamina;
	}

}
