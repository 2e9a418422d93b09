/*
 * Holds the level setup edited in the inspector: twelve node entries with wall, obstacle,
 * enemy-wave and boss options, and fifteen border entries. Start copies the length of each node's
 * enemy list into maxEnemiesArray. BorderSpawner turns each border's material and wall type names
 * into a resource path.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public SerializableNode[] serializedNodes =  new SerializableNode[12];

	/// <summary>
	/// BorderSpawner reads indexes 0 to 14, so this array needs at least fifteen entries.
	/// </summary>
	public SerializableBorder[] serializedBorder = new SerializableBorder[15];

	void Start () {

		for (int i = 0; i < serializedNodes.Length; i++) {

			// Overwrites any inspector value with the list length at Start.
			serializedNodes [i].maxEnemiesArray = serializedNodes [i].serializedSpawner.Length;
		}
	}

	//Every node is a part of a level

	//Material is linked to resource name
	[System.Serializable]
	public struct SerializableNode{
		
		public enum WallMaterial{
			None,
			Board,
			Wood,
			Stone,
			City,
			
		}
		
		public WallMaterial myWallMaterial;
		
		[System.Serializable]
		public struct SerializableWalls{
			
			public enum WallTyp{
				None,
				Wall,
				Door
			}
			
			public WallTyp myWallTyp;
			
			public bool Exit;
		}
		public SerializableWalls[] serializedWalls;
		
		public bool RandomObjects;
		public bool UseObstacle;
		public bool UseFence;
		
		public bool UseEnemySpawner;

		public int WavesLengthIndex; //Spawner Array
		
		public int maxEnemiesArray;

		[System.Serializable]
		public struct SerializablEnemies{
			
			public enum EnemyName{
				E0, 
				E1, 
				E1A1, 
				E1m2, 
				E2, 
				E3, 
				E4,
				E5,
				E6, 
				E7, 
				E8, 
				
				
			}
			public EnemyName enemyName;
		}
		public SerializablEnemies[] serializedSpawner;

		public bool BossUse;

		public enum BossEnemyName{
			E0, 
			E1, 
			E1A1, 
			E1m2, 
			E2, 
			E3, 
			E4,
			E5,
			E6, 
			E7, 
			E8, 

			
		}
		public BossEnemyName bossEnemyName;
		/// <summary>
		/// The tooltip asks for a wave from 1 up to WavesLengthIndex.
		/// </summary>
		[Tooltip("Darf nicht 0 sein und nicht höher als WavesLengthIndex")]
		public int BossWaveNumber;


	}
	[System.Serializable]
	public struct SerializableBorder{
		
		/// <summary>
		/// These names become folder names through ToString, as in Wall/Stone/Door; None on either
		/// enum skips that border.
		/// </summary>
		public enum WallMaterial{
			None,
			Board,
			Wood,
			Stone,
			City,
			
		}
		
		public WallMaterial myWallMaterial;
		
		public enum WallTyp{
			None,
			Wall,
			Door
		}
		
		public WallTyp myWallTyp;
		
		public bool Exit;
		
	}
}
