using System.Linq;
using UnityEngine;
using Xunit;
using Border = LevelManager.SerializableBorder;
using Node = LevelManager.SerializableNode;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine: no scene, assets, saves or output.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		Engine.Reset();
	}

	protected static int Printed(string line) => Engine.Output.Count(l => l == line);

	protected static GameObject[] Named(string name) => Engine.SceneObjects.Where(o => o.name == name).ToArray();

	protected static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();

	protected static Collider Contact(string tag) => Scenes.Obj(tag, tag).AddComponent<BoxCollider>();

	/// <summary>Loads the level as the play scene does once the level select saved its name; gives the player.</summary>
	protected static Collider Level(string name, Node[] cells, Border[] border = null)
	{
		PlayerPrefs.SetString("LevelName", name);
		Scenes.LevelAssets(name, cells, border ?? new Border[15]);
		Collider player = Scenes.PlayScene();
		Engine.Step();
		return player;
	}
}
