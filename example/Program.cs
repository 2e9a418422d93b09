// The start: a console program that does the engine's part for one level, end to end. It builds the
// menu's and the play scene's objects in code, as the engine's editor would, registers the assets
// they load as blank placeholders, and steps frames through the engine stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Node = LevelManager.SerializableNode;
using Border = LevelManager.SerializableBorder;

/// <summary>
/// Builders that stand in for the engine's editor. Main calls LevelAssets first, so the level's
/// prefabs are registered before anything loads them, then MenuScene, PlayScene and finally Fight.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The tag is set before the parent, and a null parent leaves the object at the root. Every
	/// object built here goes through this method, and Add puts one component on a fresh object
	/// from it.
	/// </summary>
	public static GameObject Obj(string name, string tag = "Untagged", Transform parent = null)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		return go;
	}

	public static T Add<T>(string name, string tag = "Untagged", Transform parent = null) where T : Component
	{
		return Obj(name, tag, parent).AddComponent<T>();
	}

	public static Transform[] Points(string name, int count, Transform parent)
	{
		// The children are named name0, name1 and so on, one unit apart along X in the parent's
		// space. For example, Points("Border", 15, areal) gives Border0 at x 0 through Border14 at
		// x 14.
		Transform[] points = Enumerable.Range(0, count).Select(i => Obj(name + i, "Untagged", parent).transform).ToArray();
		for (int i = 0; i < count; i++)
		{
			points[i].localPosition = new Vector3(i, 0, 0);
		}
		return points;
	}

	/// <summary>One cell with a spawner of two enemy kinds and a boss at wave 2, and two walls.</summary>
	public static Node Cell()
	{
		// The two walls match the two wall points that LevelAssets gives each cell, and the two
		// enemy kinds match the two spawn points of each spawner.
		return new Node
		{
			myWallMaterial = Node.WallMaterial.Stone,
			serializedWalls = new[] { new Node.SerializableWalls { myWallTyp = Node.SerializableWalls.WallTyp.Wall }, new Node.SerializableWalls { myWallTyp = Node.SerializableWalls.WallTyp.Door } },
			UseEnemySpawner = true,
			WavesLengthIndex = 3,
			serializedSpawner = new[] { new Node.SerializablEnemies { enemyName = Node.SerializablEnemies.EnemyName.E1 }, new Node.SerializablEnemies { enemyName = Node.SerializablEnemies.EnemyName.E2 } },
			BossUse = true,
			bossEnemyName = Node.BossEnemyName.E8,
			BossWaveNumber = 2
		};
	}

	/// <summary>The prefabs and Resources of a level, as blank placeholders.</summary>
	public static void LevelAssets(string levelName, Node[] cells, Border[] border)
	{
		// The manager is registered as ArealAndLevelmanager/ plus the level name, for example
		// ArealAndLevelmanager/Level1.1, with the cells and border that Main passes. AddResource
		// marks each registered object and its children as an asset, so none of them runs until it
		// is cloned.
		LevelManager manager = Add<LevelManager>(levelName, "LevelManager");
		manager.serializedNodes = cells;
		manager.serializedBorder = border;
		Engine.AddResource("ArealAndLevelmanager/" + levelName, manager.gameObject);

		GameObject areal = Obj("Areal");
		// Each cell gets its own WallSpawner on the one Areal object, carrying the cell's index,
		// and its own spawner prefab Spawner/Spawner<i>.
		for (int i = 0; i < cells.Length; i++)
		{
			WallSpawner cell = areal.AddComponent<WallSpawner>();
			cell.cellNumber = i;
			cell.Wallposition = Points("Cell" + i + "Wall", 2, areal.transform);
			cell.SpawnerPosition = Obj("Cell" + i + "Center", "Untagged", areal.transform).transform;

			Spawner spawner = Add<Spawner>("Spawner" + i, "Spawner");
			spawner.SpawnerNumber = i;
			spawner.SpawnPoints = Points("SpawnPoint", 2, spawner.transform).Select(p => p.gameObject.AddComponent<SpawnPointEnemy>()).ToArray();
			spawner.myColliders = new[] { spawner.GetComponent<BoxCollider>() };
			spawner.BattleImage = Obj("BattleImage", "Untagged", spawner.transform);
			spawner.startWait = 1;
			spawner.spawnWait = 0.5f;
			spawner.waveWait = 1;
			Engine.AddResource("Spawner/Spawner" + i, spawner.gameObject);
		}
		// There are 15 border points, one for each entry of the border array that Main builds.
		areal.AddComponent<BorderSpawner>().Borderposition = Points("Border", 15, areal.transform);
		Engine.AddResource("ArealAndLevelmanager/Areal", areal);

		// One placeholder is registered for every material and wall-type pair, under
		// Wall/<material>/<type>, for example Wall/Stone/Door.
		foreach (string material in Enum.GetNames(typeof(Node.WallMaterial)))
		{
			foreach (string type in Enum.GetNames(typeof(Node.SerializableWalls.WallTyp)))
			{
				Engine.AddResource("Wall/" + material + "/" + type, Obj(type));
			}
		}
		GameObject goal = Obj("Goal");
		// Only the root of a clone gets "(Clone)" appended, so the child keeps the name Goal. That
		// child carries Exit and the collider, and Main finds it by that name.
		Obj("Goal", "Untagged", goal.transform).AddComponent<Exit>().gameObject.AddComponent<BoxCollider>();
		Engine.AddResource("Wall/Goal", goal);
		foreach (string enemy in Enum.GetNames(typeof(Node.SerializablEnemies.EnemyName)))
		{
			// Each enemy placeholder is tagged Enemy, which is the tag Fight looks up to find the
			// enemies in the scene.
			Engine.AddResource("AI/" + enemy, Obj(enemy, "Enemy"));
		}
	}

	/// <summary>The menu scene: the level locks and the level panel of world 1, hidden until opened.</summary>
	public static LevelSelect MenuScene()
	{
		Add<LockLevel>("LockLevel");
		LevelPanelenable panels = Add<LevelPanelenable>("Canvas");
		panels.MainMenuPanel = Obj("MainMenuPanel", "Untagged", panels.transform);
		panels.LevelPanel = Obj("LevelPanel", "Untagged", panels.transform);
		// The engine starts only objects that are active in the hierarchy. So LevelSelect's Start,
		// which sets the buttons, waits until Main activates the panel, a Step after LockLevel has
		// started.
		panels.LevelPanel.SetActive(false);
		LevelSelect select = panels.LevelPanel.AddComponent<LevelSelect>();
		// Three buttons: index 0 to 2 stand for levels 1 to 3.
		select.LevelButtons = Points("Level", 3, panels.LevelPanel.transform).Select(p => p.gameObject.AddComponent<Button>()).ToArray();
		select.PlaySceneName = "Play";
		return select;
	}

	/// <summary>The play scene around the level that LoadLevelManager loads; gives the player's collider.</summary>
	public static Collider PlayScene()
	{
		// These objects are here for the play scene's scripts to find. Main later reads WavesText,
		// DoorExitImage, EntryDoor, ExitMenuPanel, ExitDoor and GUI back by name.
		Add<vGameController>("GameController", "GameController");
		Add<AudioSource>("BattlePlayer");
		Add<Text>("WavesText");
		Obj("ExitMenuPanel");
		Obj("DoorExitImage", "DoorExitImage");
		Obj("EntryDoor", "CloseDoor");
		Add<GUI_Settings>("GUI").MenuPanel = Obj("MenuPanel");
		W2DoorOpener exitDoor = Add<W2DoorOpener>("ExitDoor");
		exitDoor.anim = exitDoor.gameObject.AddComponent<Animator>();

		vThirdPersonController player = Add<vThirdPersonController>("Player", "Player");
		player.gameObject.AddComponent<PlayerMovement>();
		Music music = player.gameObject.AddComponent<Music>();
		music.outOfCombat = new AudioMixerSnapshot { name = "OutOfCombat" };
		music.inCombat = new AudioMixerSnapshot { name = "InCombat" };
		music.stings = new[] { new AudioClip { name = "Sting" } };
		music.EnemySpawnSounds = new[] { new AudioClip { name = "EnemySpawn" } };

		LoadLevelManager loader = Add<LoadLevelManager>("LoadLevelManager");
		loader.ArealPosition = loader.transform;
		// Main sends this collider in every OnTriggerEnter message, as the engine would when the
		// player touches a trigger.
		return player.gameObject.AddComponent<BoxCollider>();
	}

	/// <summary>
	/// Steps the fight the way a player wins it: each enemy dies two seconds after it appears, and
	/// the asset's AI destroys it and counts it off. The boss is never counted on, so its death
	/// isn't counted off either. Gives the enemies killed.
	/// </summary>
	public static List<string> Fight(Spawner spawner, float seconds = 60)
	{
		Dictionary<GameObject, float> born = new Dictionary<GameObject, float>();
		List<string> killed = new List<string>();
		// A clone's name is the original's name plus "(Clone)", so the boss is recognised by that
		// name. If Boss is null the string is just "(Clone)".
		string boss = spawner.Boss?.name + "(Clone)", waves = spawner.WavesText.text;
		// The loop ends once the spawner compares equal to null, which Main takes as the fight
		// won, or after 60 s. Because 1/32 adds up exactly in floating point, that is 1920 frames
		// at most.
		for (float t = 0; spawner != null && t < seconds; t += Engine.FrameTime)
		{
			Engine.Step();
			// The wave text is printed only when it changes, once per change and not every frame.
			if (spawner.WavesText.text != waves)
			{
				waves = spawner.WavesText.text;
				Console.WriteLine(waves);
			}
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			{
				if (!born.ContainsKey(enemy))
				{
					// The time an enemy is first seen counts as its birth; it is killed on the
					// first frame at least 2 s later, which is 64 frames at 1/32 s.
					born[enemy] = t;
				}
				else if (t - born[enemy] >= 2)
				{
					UnityEngine.Object.Destroy(enemy);
					born.Remove(enemy);
					killed.Add(enemy.name);
					Spawner.EnemyOnLife -= enemy.name == boss ? 0 : 1;
				}
			}
		}
		return killed;
	}
}

static class Program
{
	static void Show(string line)
	{
		Console.WriteLine("# " + line);
	}

	static int Main()
	{
		// Reset clears the saved preferences, so every run starts with nothing unlocked beyond
		// level 1.
		Engine.Reset();
		// The array has one entry per border point. Only the first two are set, a wall and an exit
		// door, and the other 13 stay null.
		Border[] border = new Border[15];
		border[0] = new Border { myWallMaterial = Border.WallMaterial.Stone, myWallTyp = Border.WallTyp.Wall };
		border[1] = new Border { myWallMaterial = Border.WallMaterial.Stone, myWallTyp = Border.WallTyp.Door, Exit = true };
		Scenes.LevelAssets("Level1.1", new[] { Scenes.Cell() }, border);

		Show("Menu: the levels are locked, the level panel opens");
		LevelSelect select = Scenes.MenuScene();
		// The first Step starts everything active in the menu. Activating the panel and stepping
		// again then runs LevelSelect's Start after LockLevel has saved.
		Engine.Step();
		select.gameObject.SetActive(true);
		Engine.Step();
		Show("level1:2 = " + PlayerPrefs.GetInt("level1:2") + ", level3:50 = " + PlayerPrefs.GetInt("level3:50") + "; buttons open: " + string.Join(" ", select.LevelButtons.Select(b => b.interactable)));
		// Level 1 is always open, so this saves Level1.1, sets the time scale back to 1 and loads
		// the Play scene.
		select.ChooseLevel(1);
		Show("LevelName = " + PlayerPrefs.GetString("LevelName") + ", scene " + SceneManager.GetActiveScene().name);

		Collider player = Scenes.PlayScene();
		// One Step runs Awake and Start for the new objects. The names ending in "(Clone)" that
		// are printed next are the objects cloned from the registered assets.
		Engine.Step();
		Show("Level loaded: " + GameObject.FindGameObjectWithTag("LevelManager").name + "; built: " + string.Join(", ", Engine.SceneObjects.Select(o => o.name).Where(n => n.EndsWith("(Clone)"))));

		Spawner spawner = GameObject.FindGameObjectWithTag("Spawner").GetComponent<Spawner>();
		// Entering the spawner's trigger with the player's collider starts the fight.
		spawner.SendMessage("OnTriggerEnter", player);
		Show("Fight: waves " + string.Join(" ", spawner.Waves) + ", boss " + spawner.Boss.name + " at wave " + spawner.BossWaveNumber + "; entry door active: " + (GameObject.Find("EntryDoor") != null));
		List<string> killed = Scenes.Fight(spawner);
		Show("Fight won: " + (spawner == null) + "; enemies killed: " + killed.Count + " (" + string.Join(" ", killed) + "); " + GameObject.Find("WavesText").GetComponent<Text>().text + "; exit images shown: " + (GameObject.Find("DoorExitImage") != null));
		// A spawner still alive after 60 s ends the run with an exception and not an exit code.
		if (spawner != null)
		{
			throw new Exception("the fight did not end");
		}

		// Both sides of the goal contact are sent: the goal gets the player's collider, and the
		// player gets the goal's.
		GameObject.Find("ExitDoor").SendMessage("OnTriggerEnter", player);
		GameObject goal = GameObject.Find("Goal");
		goal.SendMessage("OnTriggerEnter", player);
		player.SendMessage("OnTriggerEnter", goal.GetComponent<Collider>());
		Engine.Step();
		Show("Goal reached: level1:2 = " + PlayerPrefs.GetInt("level1:2") + ", time scale " + Time.timeScale + ", exit menu shown: " + (GameObject.Find("ExitMenuPanel") != null));

		GameObject.Find("GUI").GetComponent<GUI_Settings>().VictoryButton("Menu");
		// A fresh menu is built, as the menu scene's load would build it, and its buttons are read
		// again after the goal.
		select = Scenes.MenuScene();
		Engine.Step();
		Show("Menu: level panel open: " + select.gameObject.activeSelf + "; buttons open: " + string.Join(" ", select.LevelButtons.Select(b => b.interactable)));
		select.ChooseLevel(2);
		Show("LevelName = " + PlayerPrefs.GetString("LevelName") + ", scene " + SceneManager.GetActiveScene().name);
		// The exit code is 0 only if ChooseLevel(2) saved Level1.2. LevelOpen allows that only
		// when level1:2 is 1.
		return PlayerPrefs.GetString("LevelName") == "Level1.2" ? 0 : 1;
	}
}
