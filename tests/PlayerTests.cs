/*
 * Builds small scenes in code, drives them through the simulated engine, and checks component
 * state, saved preferences and the engine's output log. Each test creates its objects with helpers
 * such as Add and Obj. It then drives them with Engine.Step, Engine.Run, key presses or
 * SendMessage, and asserts on the result. Several tests depend on static fields and PlayerPrefs
 * that outlive a scene, so they set these values before use or restore them afterwards.
 */
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class PlayerTests : EngineTest
{
	/// <summary>
	/// Compares vectors by the length of their difference, so rotated directions still pass when
	/// float rounding leaves them within 0.01 of the expected unit vector.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b) => (a - b).magnitude < 0.01f;

	[Fact]
	public void PauseMenu_EscapeTogglesThePanelAndTheButtonsLoadAndQuit()
	{
		GUI_Settings gui = Add<GUI_Settings>("GUI");
		gui.MenuPanel = Obj("MenuPanel");
		Cursor.visible = false;
		Engine.Step();
		// With no key pressed, the first step leaves the menu panel hidden.
		Assert.False(gui.MenuPanel.activeSelf);

		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		// One Escape press opens the panel and shows the cursor that was hidden above.
		Assert.True(gui.MenuPanel.activeSelf && Cursor.visible);
		Engine.Step();
		// A further step without a key keeps the panel open, so the toggle reacts to the press and
		// not to a held state.
		Assert.True(gui.MenuPanel.activeSelf);
		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.False(gui.MenuPanel.activeSelf);

		gui.CloseApp();
		Assert.Equal(1, Printed("Application quit"));
		gui.VictoryButton("Menu");
		// The Menu button only raises the static flag here; the scene load is checked separately
		// through LevelName.
		Assert.True(Exit.LevelMenuEnable);
		gui.LevelName("Play");
		Assert.Equal("Play", SceneManager.GetActiveScene().name);
		// Exit.LevelMenuEnable is static, so it is reset to keep it from leaking into other tests.
		Exit.LevelMenuEnable = false;
	}

	[Fact]
	public void BattleSounds_ReachTheMixerAndTheBattlePlayerAndTheLevelStings()
	{
		Add<AudioSource>("BattlePlayer");
		Music music = Add<Music>("Player", "Player");
		music.outOfCombat = new AudioMixerSnapshot { name = "Out" };
		music.inCombat = new AudioMixerSnapshot { name = "In" };
		music.stings = Clips("Sting");
		music.EnemySpawnSounds = Clips("Spawn");
		LevelSounds level = Add<LevelSounds>("LevelSounds");
		level.stingSource = level.gameObject.AddComponent<AudioSource>();
		level.stings = Clips("A", "B");
		level.spawnWait = 1;
		Add<AudioSource>("MenuSource");
		PlaySound sound = Add<PlaySound>("Torch");
		sound.SourceName = "MenuSource";
		sound.Sounds = Clips("Fire", "Wind");
		sound.ClipNumber = 1;
		sound._start = sound._trigger = true;
		Engine.Run(2);
		// Within two seconds of start, Music fades to the out-of-combat snapshot over 7.5 s.
		// PlaySound, flagged to play on start, plays clip index 1 ("Wind") on the source named by
		// SourceName.
		Assert.Equal(new[] { "Snapshot: Out in 7.5 s", "Sound: Wind on MenuSource" }, Engine.Output);

		music.PlayBattleMusic();
		music.PlayEnemySpawnSounds();
		music.StopBattleMusic();
		// Entering battle fades to the combat snapshot over 0.47 s and plays a sting. Stopping
		// battle returns to the 7.5 s out-of-combat fade; all these sounds go to the BattlePlayer
		// source.
		Assert.Equal(new[] { "Snapshot: In in 0.47 s", "Sound: Sting on BattlePlayer", "Sound: Spawn on BattlePlayer", "Snapshot: Out in 7.5 s" }, Engine.Output.Skip(2));

		Engine.Output.Clear();
		level.PlaySounds = true;
		Engine.Run(2.5f);
		// With spawnWait 1, a 2.5 s run yields three level stings, each drawn from A or B.
		Assert.Equal(3, Engine.Output.Count(l => l == "Sound: A on LevelSounds" || l == "Sound: B on LevelSounds"));

		Engine.Output.Clear();
		sound.Randomsound = true;
		sound.SendMessage("OnTriggerEnter", Contact("Enemy"));
		// A trigger from an object tagged Enemy plays nothing; only the Player contact below does.
		Assert.Empty(Engine.Output);
		sound.SendMessage("OnTriggerEnter", Contact("Player"));
		// Randomsound is on, so either clip may be played, but exactly one plays.
		Assert.Contains(Engine.Output.Single(), new[] { "Sound: Fire on MenuSource", "Sound: Wind on MenuSource" });
	}

	[Fact]
	public void Potions_HealUpToTheMaximumAndAreSavedAndRefusedAtFullHealth()
	{
		vCharacter player = Add<vCharacter>("Player", "Player");
		player.maxHealth = 120;
		player.currentHealth = 50;
		HealthUse potions = Add<HealthUse>("Potions");
		potions.text = Add<Text>("Count");
		potions.stingSource = potions.gameObject.AddComponent<AudioSource>();
		potions.stings = Clips("Drink");
		Engine.Step();
		// After the first step, the potion count text shows the starting stock of 2.
		Assert.Equal("2", potions.text.text);

		potions.UseHealth();
		// Healing from 50 is capped at maxHealth 120 and uses one potion (2 to 1).
		Assert.Equal(120, player.currentHealth);
		Assert.Equal(1, HealthUse.healthScore);
		Assert.Equal(1, Printed("Sound: Drink on Potions"));
		potions.UseHealth();
		Assert.Equal(1, HealthUse.healthScore);
		// At full health the potion is refused: the stock stays at 1 and the full-health text is
		// shown.
		Assert.Equal(1, Printed("Text: Health is Full"));

		player.currentHealth = 10;
		HealthUse.healthScore = 0;
		potions.UseHealth();
		// With an empty stock, health stays at 10 and the same full-health message is shown again.
		Assert.Equal(10, player.currentHealth);
		Assert.Equal(2, Printed("Text: Health is Full"));

		HealthUse.healthScore = 5;
		SceneManager.LoadScene("Menu");
		// Loading another scene writes the static healthScore to PlayerPrefs under "healthScore".
		Assert.Equal(5, PlayerPrefs.GetInt("healthScore"));
		Add<HealthUse>("Potions").text = Add<Text>("Count");
		Engine.Step();
		// A fresh HealthUse reads the saved 5 back into its count text.
		Assert.Equal("5", GameObject.Find("Count").GetComponent<Text>().text);
	}

	[Fact]
	public void HeroStats_GoOntoTheChildCharacterAndAreSavedOnDestroy()
	{
		GameObject hero = Add<HealthAndStaminaPlus>("Hero").gameObject;
		vCharacter body = Add<vCharacter>("Body", "Untagged", hero.transform);
		HealthStaminaText text = Add<HealthStaminaText>("Stats");
		text.HealthText = Add<Text>("Health");
		text.StaminaText = Add<Text>("Stamina");
		Engine.Step();
		// The stats are applied to the vCharacter on the child object, giving the defaults of 100
		// health and 300 stamina.
		Assert.Equal(new[] { 100f, 100f, 300f }, new[] { body.maxHealth, body.currentHealth, body.maxStamina });

		HealthAndStaminaPlus.heroHealth = 105;
		Object.Destroy(hero);
		Engine.Step();
		// Destroying the hero saves the static heroHealth (105) and the stamina (300).
		Assert.Equal(105, PlayerPrefs.GetFloat("HeroHealth"));
		Assert.Equal(300, PlayerPrefs.GetFloat("HeroStamina"));

		hero = Add<HealthAndStaminaPlus>("Hero").gameObject;
		body = Add<vCharacter>("Body", "Untagged", hero.transform);
		Engine.Step();
		// The next hero starts with the saved 105 as its maximum health.
		Assert.Equal(105, body.maxHealth);
		text.TextEnable();
		Assert.Equal(new[] { "105", "300" }, new[] { text.HealthText.text, text.StaminaText.text });
	}

	[Fact]
	public void Equipment_SpawnsTheSavedModelAndSwapsItForTheSelectedOne()
	{
		SelectButton inventory = Add<SelectButton>("Inventory", "Inventory");
		foreach (string path in new[] { "Swords/0", "Swords/1", "Swords/2", "Shields/0", "Shields/1" })
		{
			Engine.AddResource(path, Obj(path));
		}
		WeaponSpawn sword = Add<WeaponSpawn>("SwordHand");
		sword.transform.position = new Vector3(1, 2, 3);
		sword.spawnPoints = sword.transform;
		sword.FolderName = "Swords";
		Obj("Old", "Untagged", sword.transform);
		ShieldSpawn shield = Add<ShieldSpawn>("ShieldHand");
		shield.spawnPoints = shield.transform;
		shield.FolderName = "Shields";
		Obj("Old", "Untagged", shield.transform);
		SelectedButton swordButtons = Add<SelectedButton>("SwordButtons"), shieldButtons = Add<SelectedButton>("ShieldButtons");
		swordButtons.myWeaponTyp = SelectedButton.WeaponTyp.Sword;
		swordButtons.Buttons = Points("Sword", 3, swordButtons.transform).Select(p => p.gameObject.AddComponent<Image>()).ToArray();
		shieldButtons.myWeaponTyp = SelectedButton.WeaponTyp.Shield;
		shieldButtons.Buttons = Points("Shield", 2, shieldButtons.transform).Select(p => p.gameObject.AddComponent<Image>()).ToArray();
		// Saved sword index 2 should drive both the highlighted button and the spawned model.
		PlayerPrefs.SetInt("SelectedWeapon", 2);
		Engine.Step();
		Assert.Equal(new[] { Color.white, Color.white, Color.blue }, swordButtons.Buttons.Select(b => b.color));
		// No shield index is saved here, so the shield falls back to index 0.
		Assert.Equal(new[] { Color.blue, Color.white }, shieldButtons.Buttons.Select(b => b.color));
		Transform model = sword.transform.Cast<Transform>().Single();
		Assert.Equal("Swords/2(Clone)", model.name);
		// The single child shows the "Old" placeholder was replaced, and the new model sits at the
		// hand's position (1, 2, 3).
		Assert.True(model.position == new Vector3(1, 2, 3));
		Assert.Equal("Shields/0(Clone)", shield.transform.Cast<Transform>().Single().name);
		Assert.Same(sword, inventory.WeaponSpawnScript);

		inventory.SelectSwordInt(1);
		inventory.SafeSwordNumber();
		inventory.WeaponSpawnFunktion();
		inventory.SelectShieldInt(1);
		inventory.SafeShieldNumber();
		inventory.ShieldSpawnFunktion();
		swordButtons.ColorSeletedButton();
		shieldButtons.ColorSeletedButton();
		Engine.Step();
		Assert.Equal(new[] { Color.white, Color.blue, Color.white }, swordButtons.Buttons.Select(b => b.color));
		Assert.Equal(new[] { Color.white, Color.blue }, shieldButtons.Buttons.Select(b => b.color));
		Assert.Equal("Swords/1(Clone)", sword.transform.Cast<Transform>().Single().name);
		Assert.Equal("Shields/1(Clone)", shield.transform.Cast<Transform>().Single().name);
		// Multiplying the two saved indices checks both are 1 in one assertion (1 × 1 = 1).
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedWeapon") * PlayerPrefs.GetInt("SelectedShields"));
	}

	[Fact]
	public void EnemyWeapon_SitsInTheHandAndFollowsIt()
	{
		GameObject enemy = Obj("Enemy");
		Transform hand = Obj("Hand", "Untagged", enemy.transform).transform;
		hand.localPosition = new Vector3(0.5f, 1, 0);
		WeaponSpawnEnemy weapon = enemy.AddComponent<WeaponSpawnEnemy>();
		weapon.WeaponPrefab = Engine.Asset(Obj("Axe"));
		weapon.WeaponHandler = hand;
		Engine.Step();
		enemy.transform.position = new Vector3(5, 0, 0);

		Transform axe = hand.Cast<Transform>().Single();
		// The axe is a child of the hand, so moving the enemy by 5 puts it at the hand's world
		// position: (5, 0, 0) + (0.5, 1, 0) = (5.5, 1, 0).
		Assert.True(axe.position == new Vector3(5.5f, 1, 0));
	}

	[Fact]
	public void Targeting_TurnsToTheNearestEnemyTheArrowAndSpawnPointsAndSpinsTheRotator()
	{
		GameObject far = Obj("Far", "Enemy"), near = Obj("Near", "Enemy");
		far.transform.position = new Vector3(0, 0, 10);
		near.transform.position = new Vector3(5, 0, 0);
		CameraRotate camera = Add<CameraRotate>("Camera");
		camera.speed = 100;
		myLockOn lockOn = Add<myLockOn>("LockOn");
		Obj("Target", "ArrowTarget").transform.position = new Vector3(0, 0, -3);
		RotateTo arrow = Add<RotateTo>("Arrow");
		SpawnPointEnemy point = Add<SpawnPointEnemy>("SpawnPoint");
		point.target = Obj("Level").transform;
		point.target.position = new Vector3(-2, 5, 0);
		AutoRotator rotator = Add<AutoRotator>("Rotator");
		rotator.RotationSpeed = 90;
		Engine.Run(1);
		// Near is 5 units away and far is 10, so both lock-on scripts pick near, and the camera
		// faces (1, 0, 0).
		Assert.Same(near, camera.closest);
		Assert.Same(near, lockOn.closest);
		Assert.True(Near(camera.transform.forward, new Vector3(1, 0, 0)));
		Assert.True(Near(arrow.transform.forward, new Vector3(0, 0, -1)));
		// The spawn point's target at (-2, 5, 0) gives a forward of (-1, 0, 0), so the height
		// difference is ignored in the turn.
		Assert.True(Near(point.transform.forward, new Vector3(-1, 0, 0)));
		Assert.False(point.enabled);
		// A speed of 90 for one second turns up into (-1, 0, 0), a quarter turn about the z axis,
		// while forward stays unchanged.
		Assert.True(Near(rotator.transform.rotation * Vector3.up, new Vector3(-1, 0, 0)));
		Assert.True(Near(rotator.transform.forward, Vector3.forward));

		Object.Destroy(near);
		Engine.Step();
		// Two steps are given before checking that targeting switches to the remaining far enemy
		// at (0, 0, 10).
		Engine.Step();
		Assert.Same(far, camera.closest);
		Assert.Same(far, lockOn.closest);
		Assert.True(Near(camera.transform.forward, Vector3.forward));
	}

	[Fact]
	public void Breakables_DropOnStartOrBreakOnTheFourthHitByDestroyCollider()
	{
		GameObject potion = Engine.Asset(Obj("Potion"));
		potion.AddComponent<Rigidbody>();
		InstantiatePrefab crate = Add<InstantiatePrefab>("Crate");
		crate.SpawnByStart = true;
		crate.ItemDropAfterDead = new[] { potion };
		InstantiatePrefab barrel = Add<InstantiatePrefab>("Barrel");
		barrel.transform.position = new Vector3(0, 0, 5);
		barrel.SpawnAfterTrigger = true;
		barrel.ObjectReplace = Engine.Asset(Obj("Broken"));
		barrel.ItemDropAfterDead = new[] { potion };
		barrel.SoundHit = Clips("Hit");
		barrel.SoundDestruct = Clips("Crash")[0];
		Engine.Step();
		Assert.True(crate == null);
		// SpawnByStart makes the crate drop its potion and remove itself on the first step.
		Assert.Single(Named("Potion(Clone)"));

		// A Player contact deals no damage; only DestroyCollider hits count toward breaking the
		// barrel.
		barrel.SendMessage("OnTriggerEnter", Contact("Player"));
		Collider weapon = Contact("DestroyCollider");
		for (int hit = 0; hit < 3; hit++)
		{
			barrel.SendMessage("OnTriggerEnter", weapon);
		}
		Engine.Step();
		// Three weapon hits leave the barrel at 25 HP.
		Assert.Equal(25, barrel.HP);
		barrel.SendMessage("OnTriggerEnter", weapon);
		Engine.Step();
		Assert.True(barrel == null);
		Assert.Equal(4, Printed("Sound: Hit at (0.0, 0.0, 5.0)"));
		Assert.Equal(1, Printed("Sound: Crash at (0.0, 0.0, 5.0)"));
		Assert.True(Named("Broken(Clone)").Single().transform.position == new Vector3(0, 0, 5));
		// The barrel's drop appears 2 units above the barrel, at (0, 2, 5).
		Assert.True(Named("Potion(Clone)")[1].transform.position == new Vector3(0, 2, 5));

		Engine.Run(5);
		Assert.Empty(Named("Broken(Clone)"));
		// After five seconds the broken replacement and the barrel's potion are gone, leaving only
		// the potion dropped by the crate.
		Assert.Single(Named("Potion(Clone)"));
	}

	[Fact]
	public void TimedObjects_AreDestroyedAfterTheTimerOrDeactivatedAtStart()
	{
		EnableDestroy timed = Add<EnableDestroy>("Timed");
		timed.destroy = true;
		timed.Timer = 1;
		EnableDestroy hidden = Add<EnableDestroy>("Hidden");
		hidden.deactive = true;
		Engine.Run(0.9f);
		Assert.True(timed != null);
		Assert.False(hidden.gameObject.activeSelf);
		Engine.Run(0.2f);
		// A timer of 1 s keeps the object alive at 0.9 s and destroys it by 1.1 s.
		Assert.True(timed == null);
	}

	[Fact]
	public void WeaponUpDown_ReachTheController()
	{
		FindPlayerScript buttons = Add<FindPlayerScript>("Buttons");
		buttons.PlayerScript = Add<vThirdPersonController>("Player");
		buttons.WeaponDown();
		buttons.WeaponUp();
		// Each button call on FindPlayerScript reaches the assigned controller, and the calls are
		// logged in order.
		Assert.Equal(new[] { "Weapon down: Player", "Weapon up: Player" }, Engine.Output);
	}

	/// <summary>
	/// Stands in as the ragdoll root and stores the last collision message it receives, so the test
	/// can inspect it.
	/// </summary>
	class Ragdoll : MonoBehaviour
	{
		public vRagdollCollision hit;

		void OnRagdollCollisionEnter(vRagdollCollision collision) => hit = collision;
	}

	[Fact]
	public void RagdollHit_SendsTheRootTheSenderAndImpactForce()
	{
		Ragdoll root = Add<Ragdoll>("Body");
		GameObject arm = Add<vCollisionMessage>("Arm", "Untagged", Obj("Shoulder", "Untagged", root.transform).transform).gameObject;
		Engine.Step();
		arm.SendMessage("OnCollisionEnter", null);
		// A null collision sends nothing to the root.
		Assert.Null(root.hit);

		arm.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(3, 4, 0) });
		Assert.Same(arm, root.hit.Sender);
		// The impact force is the magnitude of the relative velocity: the length of (3, 4, 0) is
		// 5.
		Assert.Equal(5, root.hit.ImpactForce);
	}

	[Fact]
	public void Waypoint_GivesSubPointsOrItsOwnPosition()
	{
		vWaypoint waypoint = Add<vWaypoint>("Waypoint");
		waypoint.transform.position = new Vector3(9, 0, 0);
		waypoint.subPoints = new() { Add<vPoint>("A"), Add<vPoint>("B") };
		waypoint.subPoints[1].transform.position = new Vector3(2, 0, 0);

		Assert.True(waypoint.GetSubPoint(1) == new Vector3(2, 0, 0));
		// Index 2 is past the two sub-points, so the waypoint returns its own position (9, 0, 0).
		Assert.True(waypoint.GetSubPoint(2) == new Vector3(9, 0, 0));
		// Sub-point A was never moved and stays at the origin, so a random pick returns one of the
		// two sub-point positions.
		Assert.Contains(waypoint.GetRandomSubPoint(), new[] { Vector3.zero, new Vector3(2, 0, 0) });
		waypoint.subPoints.Clear();
		// With no sub-points, even index 0 falls back to the waypoint's own position.
		Assert.True(waypoint.GetSubPoint(0) == new Vector3(9, 0, 0));
	}

	[Fact]
	public void FrameRate_TurnsVsyncOffAndAppliesTheTarget()
	{
		TargetFrameRate rate = Add<TargetFrameRate>("FrameRate");
		Engine.Step();
		Assert.Equal(0, QualitySettings.vSyncCount);
		// On the first step, vsync is turned off and the default target of 30 is applied.
		Assert.Equal(30, Application.targetFrameRate);
		rate.target = 60;
		Engine.Step();
		// A changed target is applied on the next step.
		Assert.Equal(60, Application.targetFrameRate);
	}
}
