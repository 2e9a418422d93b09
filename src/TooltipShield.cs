using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shield shop panel. Each price is saved as "ShieldCost"+i, and a price of 0 means owned.
/// </summary>
public class TooltipShield : MonoBehaviour {


	public enum Quality{
		Common,
		Uncommon,
		Rare,
		Epic,
		Legendery,
		Artifact

	}

	public Quality quality;
	public Image itemIconButton;
	public Text WeaponName;
	public Text cost;
	public Text damagetext;
	public Text staminaCost;
	public Text defense;
	public Text description;
	public Text qualityText;

	public GameObject BayButton;
	public GameObject SelectButton;

	public List<WeaponSale> WeaponPrefab;


	/// <summary>
	/// Indexes WeaponPrefab and WeaponCost together, so both need matching lengths.
	/// </summary>
	public int selectionIndex;
	

	/// <summary>
	/// Current prices, replaced from PlayerPrefs in Start. WeaponCost2 holds the starting prices
	/// SaveRestart restores and needs at least as many entries.
	/// </summary>
	public int[] WeaponCost;
	public int[] WeaponCost2;




	// Use this for initialization
	void Start () {
		
		// Load save buttons
		
		selectionIndex = PlayerPrefs.GetInt ("SelectedTooltipShield");
		
		// Check if Bay
		
		for (int i = 0; i < WeaponCost.Length; i++) {
			
			// A price never saved reads as its starting price; a saved 0 counts as owned.
			WeaponCost [i] = PlayerPrefs.GetInt ("ShieldCost" + i, WeaponCost2 [i]);
		}

		// Match the set button
		SetButton ();
		ButtonEnable ();
	}
	
	
	// Update is called once per frame
	void Update () {
		//Check if you have enough Money to buy the weapon
		if (ScoreManager.score < WeaponCost [selectionIndex]) {
			
			// Buy is greyed out while score is below the price. A price of 0 always enables it.
			BayButton.GetComponent<Button> ().interactable = false;
		
		} else {
			
			BayButton.GetComponent<Button> ().interactable = true;
		}
	}

	// Adjust the content in the button
	void SetButton(){
		
		itemIconButton.sprite = WeaponPrefab [selectionIndex].itemIconButton;


		WeaponName.text = WeaponPrefab [selectionIndex].WeaponName;
		
		cost.text = "Price: " + WeaponCost [selectionIndex];
		
			damagetext.text = "Damage: " + WeaponPrefab [selectionIndex].damage;
			
			staminaCost.text = "Stamina: " + WeaponPrefab [selectionIndex].staminaCost;
			
			defense.text = "Defense: " + WeaponPrefab [selectionIndex].defense;
			
		description.text = WeaponPrefab [selectionIndex].description;
		
		// Quality is one value for the whole panel, not per entry.
		qualityText.text = quality.ToString();
		
		switch (quality){
			
		case Quality.Common:
			
			qualityText.color = Color.blue;
			
			break;
			
		case Quality.Uncommon:
			
			qualityText.color = Color.red;
			
			break;
			
		case Quality.Rare:
			
			qualityText.color = Color.yellow;
			
			break;
			
		case Quality.Epic:
			
			qualityText.color = Color.magenta;
			
			break;
			
		case Quality.Legendery:
			
			qualityText.color = Color.green;
			
			break;
			
		case Quality.Artifact:
			
			qualityText.color = Color.gray;
			
			break;
			
		}
	}

	//Selct the tooltip
	public void SelectTooltip(int index){
		
		// Reselecting the current entry does nothing, and indices outside WeaponPrefab are
		// ignored.
		if (index == selectionIndex) {
			return;
		}
		
		if (index < 0 || index >= WeaponPrefab.Count) {
			return;
		}
		
		selectionIndex = index;
		
		SetButton ();
		ButtonEnable ();
		
	}

	void OnDestroy(){
		
		PlayerPrefs.SetInt ("SelectedTooltipShield", selectionIndex);

	}

	//Enable or disable the select button
	void ButtonEnable(){
		
		// Owned entries show Select instead of Buy.
		if (WeaponCost [selectionIndex] == 0) {
		
			SelectButton.SetActive (true);
			
			BayButton.SetActive (false);
			
		} else {
			
			SelectButton.SetActive (false);
			
			BayButton.SetActive (true);
			
		}
	}
	
	//Buy Weapons
	public void Bay(){
		
		// Buying sets the price to 0, then saves every shield price, so the whole array persists.
		if (ScoreManager.score >= WeaponCost [selectionIndex]) {
			
			ScoreManager.score -= WeaponCost [selectionIndex];
			
			WeaponCost [selectionIndex] = 0;

			for (int i = 0; i < WeaponCost.Length; i++) {
				
				PlayerPrefs.SetInt ("ShieldCost" + i, WeaponCost [i]);
			}

			ButtonEnable ();
			
		}
	}
	
	
	public void Monye(){
		
		ScoreManager.score += 500;
		
	}
	
	
	public void SaveRestart(){
		
		// Clears all saved data and the score, then writes the starting shield prices back and
		// refreshes the shown entry.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.DeleteKey ("SchieldCost");
		PlayerPrefs.DeleteKey ("SwordCost");
		PlayerPrefs.DeleteKey ("Score");
		ScoreManager.score = 0;


		for (int i = 0; i < WeaponCost.Length; i++) {
			
			WeaponCost [i] = WeaponCost2[i];
				PlayerPrefs.SetInt ("ShieldCost" + i, WeaponCost [i]);
		}

		SetButton ();
		ButtonEnable ();

	}
}
