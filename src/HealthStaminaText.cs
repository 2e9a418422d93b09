using UnityEngine;
using UnityEngine.UI;

public class HealthStaminaText : MonoBehaviour 
{

	public Text HealthText;
	public Text StaminaText;

	/// <summary>
	/// Shows the saved maxima, not the character's current health or stamina.
	/// </summary>
	public void TextEnable()
	{
		float Health = HealthAndStaminaPlus.heroHealth;
		HealthText.text = string.Empty + Health;

		float Stamina = HealthAndStaminaPlus.heroStamina;
		StaminaText.text = string.Empty + Stamina;
	}

}
