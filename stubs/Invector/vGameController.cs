// Stand-in for the third-person character-controller asset (Invector): its game controller. When the
// player dies the asset restarts the fight in progress through SpawnerScript.Restart(); here the
// example and the tests make that call through it.
using UnityEngine;

namespace Invector
{
	public class vGameController : MonoBehaviour
	{
		public Spawner SpawnerScript;
	}
}
