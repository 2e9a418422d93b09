using System.Linq;
using Invector;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;
using Border = LevelManager.SerializableBorder;
using Node = LevelManager.SerializableNode;
using Walls = LevelManager.SerializableNode.SerializableWalls;

/// <summary>
/// Level scene tests. Each builds the play or menu scene through the Scenes helpers, advances it
/// with Engine.Step or Engine.Run, and fires trigger callbacks with SendMessage. It then checks
/// clone names and positions, active flags, static counters such as W2DoorOpener.SpawnerCount,
/// saved PlayerPrefs and the lines the engine printed. The assembly-wide attribute in EngineTest
/// keeps these tests from running in parallel over the shared static engine.
/// </summary>
public class LevelTests : EngineTest
{
	[Fact]
	public void LoadLevel_LoadsTheSavedLevelAndTheArenaAndCountsEachSpawnerList()
	{
		// A default Cell is expected to count 2 spawner entries. Giving this one three makes the
		// two cells' counts differ, hence the expected { 2, 3 }.
		Node three = Cell();
		three.serializedSpawner = new Node.SerializablEnemies[3];
		PlayerPrefs.SetString("LevelName", "Level1.2");
		LevelAssets("Level1.2", new[] { Cell(), three }, new Border[15]);
		PlayScene();
		// The loader is moved before the first frame, so the arena clone made during that frame is
		// expected at (10, 0, 0), the loader's position.
		GameObject.Find("LoadLevelManager").transform.position = new Vector3(10, 0, 0);
		GameObject.Find("WavesText").SetActive(false);
		Engine.Step();
		// One spawner per cell, so two cells give a count of 2.
		Assert.Equal(2, W2DoorOpener.SpawnerCount);

		LevelManager manager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();
		Assert.Equal("Level1.2(Clone)", manager.name);
		Assert.Equal(new[] { 2, 3 }, manager.serializedNodes.Select(n => n.maxEnemiesArray));
		Assert.True(GameObject.Find("Areal(Clone)").transform.position == new Vector3(10, 0, 0));
	}

	[Fact]
	public void BuildCells_PlacesWallsGoalSpawnerObstacleAndFencePerCell()
	{
		// There are three cells: stone with an exit on wall 1; a None-material cell asking for
		// obstacle, fence and random objects; and a wood cell with two empty wall slots, no
		// spawner entries and random objects.
		Node stone = Cell();
		stone.serializedWalls[1] = new Walls { Exit = true };
		Node none = Cell();
		none.myWallMaterial = Node.WallMaterial.None;
		none.UseObstacle = none.UseFence = none.RandomObjects = true;
		Node wood = new Node { myWallMaterial = Node.WallMaterial.Wood, serializedWalls = new Walls[2], serializedSpawner = new Node.SerializablEnemies[0], RandomObjects = true };
		// Every obstacle, fence and random-object path is registered, so the single-clone checks
		// below hold whichever one the builder loads.
		foreach (string path in new[] { "Obstacles/1", "Obstacles/2", "Obstacles/3", "Obstacles/4", "Fence/1", "Fence/2", "Fence/3" })
		{
			Engine.AddResource(path, Obj(path.Split('/')[0]));
		}
		foreach (string name in new[] { "Rock5", "Rock6", "City_build2", "City_build3", "City_build4", "City_build5", "City_build6", "City_tawern", "City_warehouse", "Market_1", "wall_small_group1", "wall_small_group2" })
		{
			Engine.AddResource("RandomArealObjects/" + name, Obj("RandomObject"));
		}
		Level("Level1.1", new[] { stone, none, wood });

		// Only one wall and one spawner (Spawner0) are expected from the three cells. Although two
		// cells ask for random objects, a single random object is expected.
		Assert.Single(Named("Wall(Clone)"));
		Assert.True(Named("Goal(Clone)")[0].transform.position == GameObject.Find("Cell0Wall1").transform.position);
		Assert.Single(Named("Spawner0(Clone)"));
		Assert.Empty(Named("Spawner1(Clone)"));
		Assert.Single(Named("Obstacles(Clone)"));
		Assert.Single(Named("Fence(Clone)"));
		Assert.Single(Named("RandomObject(Clone)"));
		Assert.Empty(Named("Door(Clone)"));
	}

	[Fact]
	public void BuildBorder_PlacesOneWallPerFullSlotAndTheGoalOnExits()
	{
		// Slots left null stay empty. Slot 5 has no material and slot 6 no wall type, so neither
		// is expected to place anything despite Exit.
		Border[] border = new Border[15];
		border[0] = new Border { myWallMaterial = Border.WallMaterial.Stone, myWallTyp = Border.WallTyp.Wall };
		border[4] = new Border { myWallMaterial = Border.WallMaterial.Wood, myWallTyp = Border.WallTyp.Door, Exit = true };
		border[5] = new Border { myWallTyp = Border.WallTyp.Wall, Exit = true };
		border[6] = new Border { myWallMaterial = Border.WallMaterial.City, Exit = true };
		Level("Level1.1", new Node[0], border);

		// A slot's index is expected as its x coordinate: slot 0 at (0, 0, 0), and the door and
		// goal of exit slot 4 at (4, 0, 0).
		Assert.True(Named("Wall(Clone)").Single().transform.position == new Vector3(0, 0, 0));
		Assert.True(Named("Door(Clone)").Single().transform.position == new Vector3(4, 0, 0));
		Assert.True(Named("Goal(Clone)").Single().transform.position == new Vector3(4, 0, 0));
	}

	[Fact]
	public void WaveFight_SpawnsWavesAndBossThenReopensDoorsAndShowsExitAfterTheLastSpawner()
	{
		Collider player = Level("Level1.1", new[] { Cell(), Cell() });
		Spawner first = GameObject.Find("Spawner0(Clone)").GetComponent<Spawner>();
		GameObject second = GameObject.Find("Spawner1(Clone)"), door = GameObject.Find("EntryDoor"), exitImage = GameObject.Find("DoorExitImage");
		Text waves = GameObject.Find("WavesText").GetComponent<Text>();
		// Three waves of one enemy each, with short waits, keep the start of the fight inside the
		// 2.1 seconds run below.
		first.Waves = new[] { 1, 1, 1 };
		first.startWait = 0.25f;
		first.spawnWait = 0.125f;

		// A contact tagged Wall must not start the fight, so the second spawner stays active.
		first.SendMessage("OnTriggerEnter", Contact("Wall"));
		Assert.True(second.activeSelf);
		first.SendMessage("OnTriggerEnter", player);
		Engine.Run(2.1f);
		// Once the player enters, the other spawner, the entry door and the exit image are all
		// expected to be hidden, and after 2.1 seconds the waves text should read 2/3.
		Assert.False(second.activeSelf || door.activeSelf || exitImage.activeSelf);
		Assert.Equal(1, Printed("Snapshot: InCombat in 0.47 s"));
		Assert.True(waves.enabled);
		Assert.Equal("Waves: 2/3", waves.text);
		GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
		Assert.Contains(enemy.name, new[] { "E1(Clone)", "E2(Clone)" });
		Assert.True(enemy.transform.position == first.SpawnPoints[0].transform.position || enemy.transform.position == first.SpawnPoints[1].transform.position);

		// The test expects four kills, the third being E8, and the spawner to be destroyed
		// afterwards.
		var killed = Fight(first);
		Assert.True(first == null);
		Assert.Equal(4, killed.Count);
		Assert.Equal("E8(Clone)", killed[2]);
		// After the fight the spawner count drops from 2 to 1 and the second spawner and the door
		// come back. The exit image stays hidden while a spawner remains.
		Assert.True(second.activeSelf && door.activeSelf);
		Assert.False(exitImage.activeSelf);
		Assert.Equal(1, W2DoorOpener.SpawnerCount);
		Assert.Equal(2, Printed("Snapshot: OutOfCombat in 7.5 s"));
		Assert.Equal(3, Printed("Sound: EnemySpawn on BattlePlayer"));

		// Clearing the last spawner is what shows the exit image.
		second.SendMessage("OnTriggerEnter", player);
		Fight(second.GetComponent<Spawner>());
		Assert.True(second == null && exitImage.activeSelf);
	}

	[Fact]
	public void RestartFight_ClearsEnemiesAndResetsTheSpawnerForANewFight()
	{
		Collider player = Level("Level1.1", new[] { Cell() });
		Spawner spawner = GameObject.FindGameObjectWithTag("Spawner").GetComponent<Spawner>();
		spawner.SendMessage("OnTriggerEnter", player);
		Engine.Run(2.1f);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy"));

		// Restart goes through the game controller's SpawnerScript reference. One frame later the
		// enemies should be gone and the text back at 1/3 and hidden.
		GameObject.FindGameObjectWithTag("GameController").GetComponent<vGameController>().SpawnerScript.Restart();
		Engine.Step();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Equal("Waves: 1/3", spawner.WavesText.text);
		Assert.False(spawner.WavesText.enabled);
		// After another 1.1 seconds the restart flag is expected to be cleared and the tag to be
		// Spawner again, so the spawner can be entered anew.
		Engine.Run(1.1f);
		Assert.False(spawner.restart);
		Assert.Equal("Spawner", spawner.tag);

		spawner.SendMessage("OnTriggerEnter", player);
		Assert.NotEmpty(Fight(spawner));
		Assert.True(spawner == null);
		Assert.True(GameObject.Find("DoorExitImage") != null);
	}

	[Fact]
	public void EntryDoor_OpensOnceClearingEnemiesAndTheCloserClosesIt()
	{
		Collider player = Level("Level1.1", new[] { Cell() });
		GameObject spawner = GameObject.Find("Spawner0(Clone)");
		// The spawner is switched off so that the door opening is the only thing that can turn it
		// back on, which the assert below checks.
		spawner.SetActive(false);
		GameObject enemy = Obj("E1", "Enemy");
		DoorOpener door = Add<DoorOpener>("Door");
		door.anim = door.gameObject.AddComponent<Animator>();
		door.DoorOpenerCollider = door.gameObject.AddComponent<BoxCollider>();
		// The expected output names DoorSound(Clone), not DoorSound, as the source the sounds play
		// on.
		door.audioSource = Engine.Asset(Add<AudioSource>("DoorSound").gameObject);
		door.OpenDoorSounds = new() { new AudioClip { name = "Open" } };
		door.CloseDoorSounds = new() { new AudioClip { name = "Close" } };
		GameObject early = Add<DoorCloser>("EarlyCloser").gameObject, closer = Add<DoorCloser>("Closer").gameObject;
		Engine.Step();
		// Output from the first frame is dropped, so the exact list below holds only what the
		// triggers produce.
		Engine.Output.Clear();

		// The early closer fires before the door has opened. It is expected to be destroyed
		// without closing anything.
		early.SendMessage("OnTriggerEnter", player);
		door.SendMessage("OnTriggerEnter", player);
		Engine.Step();
		// Opening the door destroys the enemy and the door's own collider and switches the spawner
		// back on.
		Assert.True(early == null && enemy == null && door.DoorOpenerCollider == null && spawner.activeSelf);
		Assert.Equal(new[] { "Animation: Door OpenTheDoor", "Sound: Open on DoorSound(Clone)" }, Engine.Output);

		// Only after the door has opened does a closer close it, destroying both itself and the
		// door.
		closer.SendMessage("OnTriggerEnter", player);
		Engine.Step();
		Assert.True(closer == null && door == null);
		Assert.Equal(1, Printed("Animation: Door CloseTheDoor"));
		Assert.Equal(1, Printed("Sound: Close on DoorSound(Clone)"));
	}

	[Fact]
	public void ExitDoor_OpensForThePlayerAndHidesTheExitImages()
	{
		GameObject[] images = { Obj("Image", "DoorExitImage"), Obj("Image", "DoorExitImage") };
		W2DoorOpener door = Add<W2DoorOpener>("ExitDoor");
		door.anim = door.gameObject.AddComponent<Animator>();
		door.audioSource = Engine.Asset(Add<AudioSource>("DoorSound").gameObject);
		door.OpenDoorSounds = new() { new AudioClip { name = "Open" } };
		Collider player = Contact("Player");
		Engine.Step();

		// An Enemy contact is ignored and produces no animation or sound.
		door.SendMessage("OnTriggerEnter", Contact("Enemy"));
		Assert.Empty(Engine.Output);
		door.SendMessage("OnTriggerEnter", player);
		Assert.Equal(new[] { "Animation: ExitDoor OpenTheDoor", "Sound: Open on DoorSound(Clone)" }, Engine.Output);
		Assert.True(W2DoorOpener.ExitAktivated);
		Assert.False(images[0].activeSelf || images[1].activeSelf);

		// While a spawner is left, the exit door stays shut and the output stays at two lines. At
		// 0 it opens again.
		W2DoorOpener.SpawnerCount = 1;
		door.SendMessage("OnTriggerEnter", player);
		Assert.Equal(2, Engine.Output.Count);
		W2DoorOpener.SpawnerCount = 0;
		door.SendMessage("OnTriggerEnter", player);
		Assert.Equal(2, Printed("Animation: ExitDoor OpenTheDoor"));
	}

	[Fact]
	public void ReachGoal_UnlocksTheNextLevelStopsTimeAndShowsTheExitMenu()
	{
		// Border slot 3 is an exit door, so the level gets a goal.
		Border[] border = new Border[15];
		border[3] = new Border { myWallMaterial = Border.WallMaterial.Stone, myWallTyp = Border.WallTyp.Door, Exit = true };
		Collider player = Level("Level1.3", new Node[0], border);
		Collider goal = GameObject.Find("Goal").GetComponent<Collider>();
		GameObject panel = goal.GetComponent<Exit>().ExitMenu;
		Assert.Equal("Goal(Clone)", goal.transform.root.name);
		Assert.False(panel.activeSelf);

		// Touching a wall unlocks nothing and leaves time running.
		player.SendMessage("OnTriggerEnter", Contact("Wall"));
		Assert.Equal(0, PlayerPrefs.GetInt("level1:4"));
		Assert.Equal(1, Time.timeScale);

		// Unity calls OnTriggerEnter on both colliders of a contact, so both are sent here.
		// Finishing level 1.3 is expected to set level1:4 to 1 and leave level1:3 at 0.
		player.SendMessage("OnTriggerEnter", goal);
		goal.SendMessage("OnTriggerEnter", player);
		Assert.Equal(1, PlayerPrefs.GetInt("level1:4"));
		Assert.Equal(0, PlayerPrefs.GetInt("level1:3"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(panel.activeSelf);
	}

	[Fact]
	public void LevelSelect_OpensUnlockedLevelsAndLoadsTheChosenOne()
	{
		// A save for level 2.5 alone unlocks nothing: only the first button is expected to be
		// usable.
		PlayerPrefs.SetInt("level2:5", 1);
		LevelSelect select = MenuScene();
		select.gameObject.SetActive(true);
		Engine.Step();
		Assert.Equal(new[] { true, false, false }, select.LevelButtons.Select(b => b.interactable));
		// Opening the select screen is expected to create level3:50 with value 0 and to leave
		// level2:5 at 1.
		Assert.Equal(0, PlayerPrefs.GetInt("level3:50") + PlayerPrefs.GetInt("level1:2"));
		Assert.True(PlayerPrefs.HasKey("level3:50"));
		Assert.Equal(1, PlayerPrefs.GetInt("level2:5"));
		// Level 2 is still locked, so choosing it loads no scene and the active scene name stays
		// empty.
		select.ChooseLevel(2);
		Assert.Equal("", SceneManager.GetActiveScene().name);

		select.ChooseLevel(1);
		Assert.Equal("Level1.1", PlayerPrefs.GetString("LevelName"));
		Collider player = Contact("Player");
		player.gameObject.AddComponent<PlayerMovement>();
		Engine.Step();
		// Reaching the goal of level 1.1 with a PlayerMovement player is what unlocks the second
		// button for the next menu.
		player.SendMessage("OnTriggerEnter", Contact("Goal"));

		SceneManager.LoadScene("Menu");
		select = MenuScene();
		select.gameObject.SetActive(true);
		Engine.Step();
		// Choosing the now open level 2 loads the play scene, restores time scale 1 and saves
		// Level1.2 as the level name.
		select.ChooseLevel(2);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Play", SceneManager.GetActiveScene().name);
		Assert.Equal("Level1.2", PlayerPrefs.GetString("LevelName"));
		LevelAssets("Level1.2", new[] { Cell() }, new Border[15]);
		PlayScene();
		Engine.Step();
		Assert.Equal("Level1.2(Clone)", GameObject.FindGameObjectWithTag("LevelManager").name);
	}
}
