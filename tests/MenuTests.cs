using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;
using Typ = WeaponButton.WeaponTyp;

/// <summary>
/// Menu and shop tests. Each builds the panels it needs with Add and Obj, fills fields as the
/// editor would (often through dynamic), and sets statics such as ScoreManager.score directly. It
/// then steps the engine and checks texts, button states, saved PlayerPrefs and printed lines.
/// Persistence across scenes is checked by calling SceneManager.LoadScene and then building a fresh
/// panel.
/// </summary>
public class MenuTests : EngineTest
{
	/// <summary>The shop panel's texts, buttons and three entries, as the editor sets them.</summary>
	static T Panel<T>(string name) where T : MonoBehaviour
	{
		// Using dynamic lets one builder fill both WeaponButton and TooltipShield, which use the
		// same field names. Entry i gets damage 10 + i, stamina 5 + i and defense i, so entry 2
		// shows 12, 7 and 2.
		dynamic panel = Add<T>(name);
		panel.itemIconButton = Add<Image>("Icon");
		panel.WeaponName = Add<Text>("Name");
		panel.cost = Add<Text>("Cost");
		panel.damagetext = Add<Text>("Damage");
		panel.staminaCost = Add<Text>("Stamina");
		panel.defense = Add<Text>("Defense");
		panel.description = Add<Text>("Description");
		panel.BayButton = Add<Button>("Buy").gameObject;
		panel.SelectButton = Obj("Select");
		panel.WeaponPrefab = new List<WeaponSale>();
		for (int i = 0; i < 3; i++)
		{
			WeaponSale entry = Add<WeaponSale>("Entry" + i);
			entry.itemIconButton = new Sprite { name = "Icon" + i };
			entry.WeaponName = "Item" + i;
			entry.damage = 10 + i;
			entry.staminaCost = 5 + i;
			entry.defense = i;
			entry.description = "Text" + i;
			panel.WeaponPrefab.Add(entry);
		}
		return (T)panel;
	}

	/// <summary>
	/// The order matches the expected arrays: icon, name, price, damage, stamina, defense,
	/// description.
	/// </summary>
	static string[] Shown(dynamic panel) => new string[] { panel.itemIconButton.sprite.name, panel.WeaponName.text, panel.cost.text, panel.damagetext.text, panel.staminaCost.text, panel.defense.text, panel.description.text };

	/// <summary>
	/// Buyable means the buy button is shown and clickable and the select button is hidden.
	/// </summary>
	static bool Buyable(dynamic panel) => panel.BayButton.activeSelf && panel.BayButton.GetComponent<Button>().interactable && !panel.SelectButton.activeSelf;

	[Fact]
	public void LevelPanel_OpensAfterVictoryUntilTheFlagIsCleared()
	{
		// VictoryButton leaves a flag that makes the next menu open on the level panel;
		// ExitBoolInactive clears it.
		Add<GUI_Settings>("GUI").VictoryButton("Menu");
		MenuScene();
		Engine.Step();
		LevelPanelenable panels = GameObject.Find("Canvas").GetComponent<LevelPanelenable>();
		Assert.True(panels.LevelPanel.activeSelf);
		Assert.False(panels.MainMenuPanel.activeSelf);

		panels.ExitBoolInactive();
		SceneManager.LoadScene("Menu");
		MenuScene();
		Engine.Step();
		panels = GameObject.Find("Canvas").GetComponent<LevelPanelenable>();
		Assert.False(panels.LevelPanel.activeSelf);
		Assert.True(panels.MainMenuPanel.activeSelf);
	}

	[Fact]
	public void Score_StartsAt150IsShownAndSavedOnDestroy()
	{
		Text text = Add<Text>("Score");
		text.gameObject.AddComponent<ScoreManager>();
		Engine.Step();
		Assert.Equal("150", text.text);

		// Loading a scene destroys the score manager, which is expected to save 420. The static is
		// then zeroed, so only the save can bring 420 back.
		ScoreManager.score = 420;
		SceneManager.LoadScene("Menu");
		ScoreManager.score = 0;
		text = Add<Text>("Score");
		text.gameObject.AddComponent<ScoreManager>();
		Engine.Step();
		Assert.Equal("420", text.text);
	}

	[Fact]
	public void Shop_SwordsAndShieldsAreBoughtOnceAndStayOwnedAfterAReload()
	{
		// Item 2 costs 400 as a sword and 500 as a shield. Item 0 starts owned at price 0.
		foreach ((Typ typ, int price) in new[] { (Typ.Sword, 400), (Typ.Shield, 500) })
		{
			ScoreManager.score = 150;
			WeaponButton shop = Panel<WeaponButton>("Shop");
			shop.myWeaponTyp = typ;
			shop.HowMutchWeapons = 16;
			shop.HowMutchShields = 7;
			Engine.Step();
			Assert.Equal("Price: 0", shop.cost.text);
			Assert.True(shop.SelectButton.activeSelf);

			shop.SelectTooltip(2);
			Engine.Step();
			Assert.Equal(new[] { "Icon2", "Item2", "Price: " + price, "Damage: 12", "Stamina: 7", "Defense: 2", "Text2" }, Shown(shop));
			Assert.False(Buyable(shop));
			// With a score of 150 the item is not affordable, and Bay changes nothing.
			shop.Bay();
			Assert.Equal(150, ScoreManager.score);

			// Monye adds 500, so 150 becomes 650. Buying then leaves 250 for the sword or 150 for
			// the shield.
			shop.Monye();
			Engine.Step();
			Assert.True(Buyable(shop));
			shop.Bay();
			Assert.Equal(650 - price, ScoreManager.score);
			Assert.True(shop.SelectButton.activeSelf);
			if (typ == Typ.Sword)
			{
				shop.WeaponAktiv();
			}
			else
			{
				shop.ShieldAktiv();
			}
			shop.SelectTooltip(2);
			// Index 3 is past the three entries, and the selection is expected to stay at 2.
			shop.SelectTooltip(3);
			Assert.Equal(2, shop.selectionIndex);

			SceneManager.LoadScene("Menu");
			shop = Panel<WeaponButton>("Shop");
			shop.myWeaponTyp = typ;
			shop.HowMutchWeapons = 16;
			shop.HowMutchShields = 7;
			Engine.Step();
			// After a reload the activated item 2 is shown, owned at price 0.
			Assert.Equal("Item2", shop.WeaponName.text);
			Assert.Equal("Price: 0", shop.cost.text);
			Assert.True(shop.SelectButton.activeSelf);
		}
		// SaveRestart is expected to remove both the activation key and the saved shield price
		// key.
		Panel<WeaponButton>("Shop").SaveRestart();
		Assert.False(PlayerPrefs.HasKey("WeaponAktivInt") || PlayerPrefs.HasKey("ShieldCost2"));
	}

	[Fact]
	public void Shop_MixedSellsPotionsHealthAndStaminaWhileTheScoreCoversThem()
	{
		Text health = Add<Text>("HealthScore"), stamina = Add<Text>("StaminaScore");
		WeaponButton shop = Panel<WeaponButton>("Shop");
		shop.myWeaponTyp = Typ.Mixed;
		// A score of 40 is below the shown price of 50, so nothing is bought.
		ScoreManager.score = 40;
		HealthUse.healthScore = 2;
		HealthAndStaminaPlus.heroHealth = 100;
		HealthAndStaminaPlus.heroStamina = 300;
		Engine.Step();
		Assert.Equal("Price: 50", shop.cost.text);
		Assert.False(Buyable(shop));
		shop.Bay();
		Assert.Equal(2, HealthUse.healthScore);

		// With 700, three purchases in turn spend 650 and leave 50. Health potions rise from 2 to
		// 3, health from 100 to 105 and stamina from 300 to 310.
		ScoreManager.score = 700;
		shop.Bay();
		shop.SelectTooltip(1);
		shop.Bay();
		shop.SelectTooltip(2);
		shop.Bay();
		Engine.Step();
		Assert.Equal(50, ScoreManager.score);
		Assert.Equal(3, HealthUse.healthScore);
		Assert.Equal(new[] { "105", "310" }, new[] { health.text, stamina.text });
		Assert.False(Buyable(shop));
	}

	[Fact]
	public void ShieldPanel_ShowsQualityBuysWithEnoughScoreAndRestoresStartingPrices()
	{
		TooltipShield panel = Panel<TooltipShield>("ShieldPanel");
		panel.qualityText = Add<Text>("Quality");
		panel.quality = TooltipShield.Quality.Epic;
		// WeaponCost2 holds the starting prices. By the first Bay, WeaponCost[1] is expected to
		// hold 200.
		panel.WeaponCost = new int[3];
		panel.WeaponCost2 = new[] { 0, 200, 500 };
		ScoreManager.score = 150;
		Engine.Step();
		Assert.Equal("Price: 0", panel.cost.text);
		Assert.True(panel.SelectButton.activeSelf);

		panel.SelectTooltip(1);
		Assert.Equal(new[] { "Icon1", "Item1", "Price: 200", "Damage: 11", "Stamina: 6", "Defense: 1", "Text1" }, Shown(panel));
		Assert.Equal("Epic", panel.qualityText.text);
		Assert.Equal(Color.magenta, panel.qualityText.color);
		// With 150 the 200-cost shield stays unbought.
		panel.Bay();
		Assert.Equal(200, panel.WeaponCost[1]);
		Assert.False(panel.SelectButton.activeSelf);

		// 150 + 500 = 650, and buying at 200 leaves 450. Rerunning Start is expected to keep the
		// bought item at price 0.
		panel.Monye();
		panel.Bay();
		panel.SendMessage("Start");
		Assert.Equal(450, ScoreManager.score);
		Assert.Equal(new[] { 0, 0, 500 }, panel.WeaponCost);
		Assert.True(panel.SelectButton.activeSelf);

		// The restart zeroes the score and writes the starting price 200 back as ShieldCost1.
		panel.SaveRestart();
		Assert.Equal(0, ScoreManager.score);
		Assert.Equal(200, PlayerPrefs.GetInt("ShieldCost1"));
	}

	[Fact]
	public void Settings_SetTheMixersRestoreTheScrollbarPlayUiSoundsAndDeleteSaves()
	{
		SoundVolume volume = Add<SoundVolume>("Volume");
		AudioMixer[] mixers = { volume.ActionMixer = new AudioMixer(), volume.FootMixer = new AudioMixer(), volume.SoundMixer = new AudioMixer() };
		// Each level goes to its own mixer parameter: sfxVol1, sfxVol2 and MusicVol.
		volume.ActionLvl(-10);
		volume.FootLvl(-20);
		volume.SoundLvl(-5);
		float[] levels = new float[3];
		mixers[0].GetFloat("sfxVol1", out levels[0]);
		mixers[1].GetFloat("sfxVol2", out levels[1]);
		mixers[2].GetFloat("MusicVol", out levels[2]);
		Assert.Equal(new[] { -10f, -20f, -5f }, levels);

		ScrollbarSavePosition bar = Add<ScrollbarSavePosition>("MusicBar");
		bar.scrollbar = bar.gameObject.AddComponent<Scrollbar>();
		bar.SaveName = "MusicBar";
		Engine.Step();
		// With nothing saved, the scrollbar starts at 1.
		Assert.Equal(1, bar.scrollbar.value);
		bar.scrollbar.value = 0.3f;
		// VolumeControl saves the scrollbar's current value 0.3, not its argument 0, and a new bar
		// restores that value.
		bar.VolumeControl(0);
		bar = Add<ScrollbarSavePosition>("MusicBar");
		bar.scrollbar = bar.gameObject.AddComponent<Scrollbar>();
		bar.SaveName = "MusicBar";
		Engine.Step();
		Assert.Equal(0.3f, bar.scrollbar.value);

		MenuSounds sounds = Add<MenuSounds>("UI");
		sounds.MenuSource = sounds.gameObject.AddComponent<AudioSource>();
		sounds.UISounds = Clips("Click", "Open");
		// Index 1 picks the second clip, Open.
		sounds.PlaySound(1);
		Assert.Equal("Sound: Open on UI", Engine.Output.Single());

		Add<DeleteAllPrefs>("Delete").Delete();
		Assert.False(PlayerPrefs.HasKey("MusicBar"));
	}

	[Fact]
	public void Links_EachButtonOpensItsPage()
	{
		Links links = Add<Links>("Links");
		// Every public instance method declared on Links is called, and six distinct pages are
		// expected.
		foreach (MethodInfo link in typeof(Links).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			link.Invoke(links, null);
		}
		Assert.Equal(6, Engine.Output.Distinct().Count(l => l.StartsWith("Page opened: http")));
		Assert.Contains("Page opened: http://studio.example/", Engine.Output);
	}

	[Fact]
	public void Ads_ShowAndRewardOnlyWhenReadyAndFinished()
	{
		ScoreManager.score = 100;
		ADS ads = Add<ADS>("Ads");
		ScorePlus plus = Add<ScorePlus>("ScorePlus");
		// Only video has scorePlus set, so plain shows an ad without a reward.
		UnityAdsExample video = Add<UnityAdsExample>("Video"), plain = Add<UnityAdsExample>("Plain");
		video.scorePlus = true;
		// Before AdResult is set, no ad shows and the score stays 100.
		ads.ShowAd();
		plus.ScorePlusFunktion(30);
		video.ShowRewardedAd();
		Assert.Equal(100, ScoreManager.score);
		Assert.Empty(Engine.Output);

		// With Finished, four ads show and the score rises by 80 across the ScorePlus call and the
		// rewarded video.
		Engine.AdResult = ShowResult.Finished;
		ads.ShowAd();
		plus.ScorePlusFunktion(30);
		video.ShowRewardedAd();
		plain.ShowRewardedAd();
		Assert.Equal(180, ScoreManager.score);
		Assert.Equal(4, Engine.Output.Count(l => l.StartsWith("Ad shown")));

		// Skipped and Failed give no reward; only Failed prints an error.
		Engine.AdResult = ShowResult.Skipped;
		video.ShowRewardedAd();
		Engine.AdResult = ShowResult.Failed;
		video.ShowRewardedAd();
		Assert.Equal(180, ScoreManager.score);
		Assert.Equal(1, Printed("Error: The ad failed to be shown."));
	}
}
