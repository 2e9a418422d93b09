using UnityEngine;
using UnityEngine.UI;

public class HealthUse : MonoBehaviour
{
	/// <summary>
	/// Static so the shop can add potions directly. Persisted under "healthScore".
	/// </summary>
	public static int healthScore;
	public UnityEngine.UI.Text text;
	public Invector.vCharacter player;
	public AudioSource stingSource;
	public AudioClip[] stings;
	
	void Start ()
	{
		// Set the value of the score. Store information.
		if (PlayerPrefs.HasKey ("healthScore")) {
			healthScore = PlayerPrefs.GetInt ("healthScore");
		} else {
			// A save without the key starts with 2 potions.
			healthScore = 2;		
		}
	}

	void Update ()
	{
		// Show the text of the score.

		text.text = "" + healthScore;

	}
	
	public void OnDestroy (){
		// Save de the score. Backup.
		PlayerPrefs.SetInt ("healthScore", healthScore);
		PlayerPrefs.Save();
	}

	//Let the player use the potions for health.

	public float value = 100;

	public void UseHealth()
	{
			player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Invector.vCharacter>();

		float heal = player.currentHealth + value;

			// Needs both missing health and a potion. Either failure shows "Health is Full".
			// Example: 50 of 120 health plus value 100 clamps to 120.
			if (player.currentHealth < player.maxHealth && healthScore > 0) {

				player.currentHealth = Mathf.Clamp (heal, 0, player.maxHealth);
			healthScore -= 1;

//				Play the Sound
				if (stingSource != null && stings.Length > 0) {
					int index = Random.Range (0, stings.Length);
					stingSource.clip = stings [index];
					stingSource.Play ();
				}
			} else {
				player.SendMessage("ShowText", "Health is Full", SendMessageOptions.DontRequireReceiver);			
			}

	}

}
