/*
 * Drives one shop entry whose kind (sword, shield or mixed consumable) picks which price array it
 * reads. Start loads the shown index and the prices, then SetButton fills the texts and
 * ButtonEnable shows Select when the price is 0 and Buy otherwise; Update greys Buy while
 * ScoreManager.score is below the price. SelectTooltip switches entries, and Bay spends the score,
 * marking swords and shields as owned by setting their price to 0 and saving it, while mixed items
 * apply a stat bonus on every purchase. WeaponAktiv and ShieldAktiv set the flags that make Start
 * read saved prices instead of built-in lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponButton : MonoBehaviour {
	
	public enum Quality{
		Common,
		Uncommon,
		Rare,
		Epic,
		Legendery,
		Artifact
		
	}

	public enum WeaponTyp{
		None,
		Sword,
		Shield,
		Mixed
			
	}

	public WeaponTyp myWeaponTyp;
	public Quality quality;
	public Image itemIconButton;
	public Text WeaponName;
	public Text cost;
	public Text damagetext;
	public Text staminaCost;
	public Text defense;
	public Text description;

	public GameObject BayButton;
	public GameObject SelectButton;

	public List<WeaponSale> WeaponPrefab;


	/// <summary>
	/// Indexes both WeaponPrefab and the active price array, so each price array needs at least
	/// WeaponPrefab.Count entries.
	/// </summary>
	public int selectionIndex;
	

	private int[] WeaponCost;
	private int[] ShieldCost;
	private int[] MixedCost;
	/// <summary>
	/// How many SwordCost keys Start reads once the saved-price flag is on.
	/// </summary>
	public int HowMutchWeapons;
	private int WeaponAktivInt;

	public int HowMutchShields;
	private int ShieldAktivInt;

	public Text HealthText;
	public Text StaminaText;

	/// <summary>
	/// Public, but for sword entries Start assigns it the sword price array itself, so both names
	/// then refer to one array.
	/// </summary>
	public int[] MixedCost2;
	// Use this for initialization
	void Start () {
		

		
		if (myWeaponTyp == WeaponTyp.Sword) {
		// Load save buttons
		
			if (PlayerPrefs.HasKey ("SelectedTooltipWeapon")) {
				
				selectionIndex = PlayerPrefs.GetInt ("SelectedTooltipWeapon");
			} else {
				
				selectionIndex = 0;
			}
			// PlayerPrefs.GetInt returns 0 for a missing key, so saved prices are used only after
			// WeaponAktiv has stored 1.
			WeaponAktivInt = PlayerPrefs.GetInt ("WeaponAktivInt");
		
		if (WeaponAktivInt == 1) {
			
			// Check if Bay
			
			WeaponCost = new int[HowMutchWeapons];
			
			for (int i = 0; i < WeaponCost.Length; i++) {
				
				// A price never saved reads as 0, which ButtonEnable treats as already owned.
				WeaponCost [i] = PlayerPrefs.GetInt ("SwordCost" + i);
			}
		
		}else {
			
			// Built-in prices used until the flag is set; index 0 costs 0 and so starts as owned.
			WeaponCost = new int[] {0, 200, 400, 600,800,1000,1200,1400,1600,1800,2000,2200,2400,2600,2800,3000};
		}
		
		MixedCost2 = WeaponCost;
		}
		
		
		if (myWeaponTyp == WeaponTyp.Shield) {

		
			if (PlayerPrefs.HasKey ("SelectedTooltipShield")) {
				
				selectionIndex = PlayerPrefs.GetInt ("SelectedTooltipShield");
			} else {
				
				selectionIndex = 0;
			}
			ShieldAktivInt = PlayerPrefs.GetInt ("ShieldAktivInt");
		
		if (ShieldAktivInt == 1) {
				
				
				//Check if Bay
				
				ShieldCost = new int[HowMutchShields];
				
				for (int i = 0; i < ShieldCost.Length; i++) {
					
					ShieldCost [i] = PlayerPrefs.GetInt ("ShieldCost" + i);
				}
				
		} else {
				
				// Seven built-in shield prices with the first one free; HowMutchShields only sizes
				// the saved-price path.
				ShieldCost = new int[] {0, 200, 500, 800, 1100,1400,1700 };
			}
		}


		// Mixed entries use three fixed prices, none of them 0, so their Buy button never gives
		// way to Select; indexes 0, 1 and 2 match the three bonuses in Bay.
		if (myWeaponTyp == WeaponTyp.Mixed) {


			//Mixed
			MixedCost = new int[] {50, 300, 300 };
						
		}
	
		// Match the set button
		SetButton ();
		ButtonEnable ();
	}
	
	/// <summary>
	/// Persists the flag that makes the next Start read sword prices from the SwordCost keys.
	/// </summary>
	public void WeaponAktiv (){
		
		WeaponAktivInt = 1;
		
		PlayerPrefs.SetInt ("WeaponAktivInt", WeaponAktivInt);
	}
	
	public void ShieldAktiv (){
		
		ShieldAktivInt = 1;
		
		PlayerPrefs.SetInt ("ShieldAktivInt", ShieldAktivInt);
	}
	
	
	// Update is called once per frame
	void Update () {
		//Check if you have enough Money to buy the weapon
		
		if (myWeaponTyp == WeaponTyp.Sword) {
			// Checked every frame, so the button follows score changes made anywhere, such as by
			// Monye.
			if (ScoreManager.score < WeaponCost [selectionIndex]) {
				
				BayButton.GetComponent<Button> ().interactable = false;
				
		} else {
				
				BayButton.GetComponent<Button> ().interactable = true;
			}
		}
		
		if (myWeaponTyp == WeaponTyp.Shield) {
			if (ScoreManager.score < ShieldCost [selectionIndex]) {
				
				BayButton.GetComponent<Button> ().interactable = false;
				
	
			} else {
				
				BayButton.GetComponent<Button> ().interactable = true;
			}
		}
		
		if (myWeaponTyp == WeaponTyp.Mixed) {
			if (ScoreManager.score < MixedCost [selectionIndex]) {
				
				BayButton.GetComponent<Button> ().interactable = false;
				
				
			} else {
				
				BayButton.GetComponent<Button> ().interactable = true;
			}
		}
	}

	// Adjust the content in the button
	void SetButton(){
		
		// WeaponPrefab supplies the display data; only the price comes from this component's
		// arrays.
		itemIconButton.sprite = WeaponPrefab [selectionIndex].itemIconButton;


		WeaponName.text = WeaponPrefab [selectionIndex].WeaponName;
		
		if (myWeaponTyp == WeaponTyp.Sword) {
			
			cost.text = "Price: " + WeaponCost [selectionIndex];
		}
		
		if (myWeaponTyp == WeaponTyp.Shield) {
			
			cost.text = "Price: " + ShieldCost [selectionIndex];
		}

		if (myWeaponTyp == WeaponTyp.Mixed) {
			
			cost.text = "Price: " + MixedCost [selectionIndex];
		}
		
		damagetext.text = "Damage: " + WeaponPrefab [selectionIndex].damage;
		
		staminaCost.text = "Stamina: " + WeaponPrefab [selectionIndex].staminaCost;
		
		defense.text = "Defense: " + WeaponPrefab [selectionIndex].defense;
		
		description.text = WeaponPrefab [selectionIndex].description;

	}

	//Selct the tooltip
	public void SelectTooltip(int index){
		
		// Reselecting the shown entry skips the refresh, and an out-of-range index is ignored so
		// the current entry stays.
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

	/// <summary>
	/// Mixed entries store no selection, so Start leaves their inspector value as it is.
	/// </summary>
	void OnDestroy(){
		
		if (myWeaponTyp == WeaponTyp.Sword) {
		PlayerPrefs.SetInt ("SelectedTooltipWeapon", selectionIndex);
		}

		if (myWeaponTyp == WeaponTyp.Shield) {
		PlayerPrefs.SetInt ("SelectedTooltipShield", selectionIndex);
		}
	
	}

	//Enable or disable the select button
	void ButtonEnable(){
		
		if (myWeaponTyp == WeaponTyp.Sword) {

			if (WeaponCost [selectionIndex] == 0) {
			
			SelectButton.SetActive (true);
			
			BayButton.SetActive (false);
			
			} else {
			
			SelectButton.SetActive (false);
			
			BayButton.SetActive (true);
			
			}
		}
		
		if (myWeaponTyp == WeaponTyp.Shield) {
			
			if (ShieldCost [selectionIndex] == 0) {
				
				SelectButton.SetActive (true);
				
				BayButton.SetActive (false);
				
			} else {
				
				SelectButton.SetActive (false);
				
				BayButton.SetActive (true);
				
			}
		}
		
		if (myWeaponTyp == WeaponTyp.Mixed) {
			
			if (MixedCost [selectionIndex] == 0) {
				
				SelectButton.SetActive (true);
				
				BayButton.SetActive (false);
				
			} else {
				
				SelectButton.SetActive (false);
				
				BayButton.SetActive (true);
				
			}
		}
	}
	
	//Buy Weapons
	public void Bay(){
		

		if (myWeaponTyp == WeaponTyp.Sword) {
		
		// A purchase sets the price to 0, the owned mark; with score 500, buying the 400 sword
		// leaves 100 and that price becomes 0.
		if (ScoreManager.score >= WeaponCost [selectionIndex]) {
			
			ScoreManager.score -= WeaponCost [selectionIndex];
			
			WeaponCost [selectionIndex] = 0;
		
		}

			// Every sword price is written on each call, even when the score was too low, so the
			// saved list follows the in-memory one.
			for (int i = 0; i < WeaponCost.Length; i++) {
				PlayerPrefs.SetInt ("SwordCost" + i, WeaponCost [i]);
			}
		}	
		

		if (myWeaponTyp == WeaponTyp.Shield) {
				
						if (ScoreManager.score >= ShieldCost [selectionIndex]) {
				
								ScoreManager.score -= ShieldCost [selectionIndex];
				
								ShieldCost [selectionIndex] = 0;
				
						}

						for (int i = 0; i < ShieldCost.Length; i++) {
				
								PlayerPrefs.SetInt ("ShieldCost" + i, ShieldCost [i]);
						}
				}

		if (myWeaponTyp == WeaponTyp.Mixed) {
			
			if (ScoreManager.score >= MixedCost [selectionIndex]) {
				
				ScoreManager.score -= MixedCost [selectionIndex];

			// The price stays as it is for mixed items, so a purchase can repeat; with score 350,
			// buying index 1 at 300 leaves 50 and adds 5 to heroHealth.
			if(selectionIndex == 0){
					
					HealthUse.healthScore += 1;

			}
					
					if(selectionIndex == 1){

						HealthAndStaminaPlus.heroHealth += 5f;		
						// The label is looked up by object name on each purchase, so the scene
						// needs an object called HealthScore with a Text.
						HealthText = GameObject.Find ("HealthScore").GetComponent<Text>();
						HealthText.text = "" + HealthAndStaminaPlus.heroHealth;

				
				
			}
					
					if(selectionIndex == 2){

						HealthAndStaminaPlus.heroStamina += 10f;		
						StaminaText = GameObject.Find ("StaminaScore").GetComponent<Text>();
						StaminaText.text = "" + HealthAndStaminaPlus.heroStamina;

					}
				
			}
		}
		
		// Refreshes Select and Buy for the possibly changed price.
		ButtonEnable ();
	}
	
	
	/// <summary>
	/// Adds 500 to the shared score with no check.
	/// </summary>
	public void Monye(){
		
		ScoreManager.score += 500;
		
	}
	
	
	/// <summary>
	/// Removes every saved key, both flags included, so the next Start uses the built-in prices
	/// again; the in-memory prices and score stay as they are.
	/// </summary>
	public void SaveRestart(){
		
		PlayerPrefs.DeleteAll ();
		
		
		
	}
}
