using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Invector;

								
[RequireComponent (typeof (BoxCollider))]					//Benötigt einen BoxCollider


public class Spawner : MonoBehaviour 
{
	/// <summary>
	/// Static, so all spawners share one counter, and every Start resets it to 0.
	/// </summary>
	public static int EnemyOnLife;						//Gibt eine Statische zahl wo alle Gegener, welche durch den Spawner
														//generieren gezählt werden können von andere scripte aus
	
	public int SpawnerNumber;				//Soll den Spawner eine Nummer zuweisen um mit dem Level Manger zu verbinden
	public LevelManager manager;			//Level Manger Script ist in die Variabel
	private GameObject spawnerObject;										
	public GameObject[] Enemies; 											
	private int maxEnemiesArray;
	private string [] EnemieNames;
	private GameObject currentEnemy;								
	private int indexOfEnemy;
	IEnumerator coroutine;											//Rundell für Enemy Spawner
	bool coroutineRunning;
	public SpawnPointEnemy[] SpawnPoints; 
	/// <summary>
	/// Enemy count per wave; rebuilt randomly on every Start, including the restart path.
	/// </summary>
	public int [] Waves;											//Wellen für Stärke
	private int maxWaves;
	private int WavesArrayFiller;
	/// <summary>
	/// Spawning uses Waves[waveIndex] then increments it, so it also counts finished
	/// waves and is compared with BossWaveNumber and Waves.Length; it passes Waves.Length once the
	/// last wave has spawned.
	/// </summary>
	private int waveIndex;
	private int EnemyCount;

	public float startWait;											//Zeit bis zum Start des Spawn
	public float spawnWait;											//Zeit bis zum Spawn Vom nächsten Gegner
	public float waveWait;											//Zeit bis zur Nächsten Welle
	public GameObject SpawnParticle; 								//Particle welches vor Spawn des Gegners spawnt als Eye Candy

	public bool BossUse;
	public GameObject Boss;
	private string BossName;
	[Tooltip("Darf nicht 0 sein und nicht höher als Waves Elements")] 	//Tooltips in Unity
	public int BossWaveNumber;

	public GameObject[] EnemiesOnLife;								//Einmal alle Gegner zerstören
	public BoxCollider[] myColliders;

	public GameObject BattleImage;
	public bool restart;

	vGameController GameController;

	public Text WavesText;

	public bool Active;

	public Music musicSound;

	public GameObject[] DoorOpeners;
	public GameObject[] SpawnerOnLife;

	public GameObject[] DoorExitImage;


	/// <summary>
	/// Seconds between CheckEnemyOnLife calls.
	/// </summary>
	float invokeWait = 1.0f;

	void Start () 
	{
		manager = GameObject.FindGameObjectWithTag ("LevelManager").GetComponent<LevelManager> (); 
		// SpawnerNumber indexes the LevelManager's serializedNodes, so it must be within that
		// list.
		maxEnemiesArray = manager.serializedNodes[SpawnerNumber].maxEnemiesArray;
		maxWaves = manager.serializedNodes [SpawnerNumber].WavesLengthIndex;

		if(manager.serializedNodes [SpawnerNumber].BossUse == true)
			{
			BossUse = true;
			BossWaveNumber = manager.serializedNodes [SpawnerNumber].BossWaveNumber;
			}
		else
		{
			BossUse = false;
		}

		// Boss and enemy prefabs load by name from a Resources/AI folder; Resources.Load returns
		// null for an unknown name, which disables the boss spawn or breaks Instantiate for
		// enemies.
		BossName = manager.serializedNodes [SpawnerNumber].bossEnemyName.ToString();						//Generiert den BossNamen
		Boss = Resources.Load("AI/" + BossName, typeof(GameObject)) as GameObject;             //Nimmt den Boss von dem Resource Ordner

			Enemies = new GameObject[maxEnemiesArray];
			EnemieNames = new string[maxEnemiesArray];
		for(int i=0; i <EnemieNames.Length; i++)
		{
			EnemieNames[i] = manager.serializedNodes [SpawnerNumber].serializedSpawner[i].enemyName.ToString();				//Generiert Gegner Namen
		}
		for(int i=0; i <Enemies.Length; i++)
		{
			Enemies[i] = Resources.Load("AI/" + EnemieNames[i], typeof(GameObject)) as GameObject;				//Nimmt die Gegner anhand des Namens von Resource im AI Ordner
		}

		Waves = new int[maxWaves];									//Gibt den Wellen das Alloziierungsmax

		// Random.Range with ints excludes the max, so each wave gets 1 to 3 enemies; the first
		// wave is set to 1 and then replaced by the random value.
		for(int i=0; i <Waves.Length; i++)							//Diese Schleife läuft so lange bis alle Array soviele Ziffern hat wie in  Length angegeben ist
		{
			Waves[0] = 1;
			Waves[i] = Random.Range (1, 4);  						//Bestimmt die zahl welche zwischen den angegebenen Nummern liegen(1 ist die erste werte 
																	//und 4 der letzte ist nicht variable )
		}

		spawnerObject = this.gameObject;								//Kriegt das Spawner Objekt
		coroutine = SpawnWaves();									//Legt die Coroutine zum Spawn an

		restart = false;											//Variable Bestütigt das der Spawner restartet 

		GameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<vGameController>();  //Holt sich das Gamecontroller script 

		// Without an active "WavesText" object the spawner runs with no wave text.
		GameObject wavesTextObject = GameObject.Find ("WavesText");
		WavesText = wavesTextObject != null ? wavesTextObject.GetComponent<Text> () : null;

		if(WavesText != null)																//Macht Wave Name am anfang unsichtbar
		{
			WavesText.enabled = false;
		}

		EnemyOnLife = 0;																	//Startet mit 0 Gegner auf dem Spawner 

		// Each Start adds one to the spawner count that W2DoorOpener uses to decide when the exit
		// opens; LockOutTrue removes one when this spawner finishes.
		W2DoorOpener.SpawnerCount ++;


		// On a restart the images are hidden and can't be found by tag, so the stored ones stay.
		if(GameObject.FindGameObjectsWithTag ("DoorExitImage").Length > 0)
			{
			DoorExitImage = GameObject.FindGameObjectsWithTag ("DoorExitImage");			//Findet alle mit dem DoorExitImage Tag 
			}
		}
    

		/// <summary>
		/// The first pass spawns nothing, since EnemyCount starts at 0; it then loads wave 1's
		/// count and waits waveWait.
		/// </summary>
		IEnumerator SpawnWaves()  															/*Coroutine Funktion nachdem ein "IEnumerator" zeitabhängige Funktionen durchgeführt werden*/
	{
		yield return new WaitForSeconds(startWait);	  										//Wartet bis der Spawn begint mit der eingegebenen Zeit

		while (true)																		
		{
			for(int i=0; i <EnemyCount; i++)												//Solange i kleiner ist als die Gegner Anzahl 
			{
				indexOfEnemy = Random.Range(0, Enemies.Length);								//Wählt zufällig einen Gegner aus

				currentEnemy = Enemies [indexOfEnemy];										//Nimmt den Gegner vom Array Enemies
				int	spawnPointIndex = Random.Range(0, SpawnPoints.Length);   				//Wählt zufällig einen Spawnpunkt aus

				Instantiate (currentEnemy, SpawnPoints [spawnPointIndex].transform.position, SpawnPoints[spawnPointIndex].transform.rotation);
																							//Instantiert den Gegner am gefundenen punkt

					if(SpawnParticle != null)												//Wenn ein Spawn Particel exestiert 
					{
					Instantiate(SpawnParticle,SpawnPoints [spawnPointIndex].transform.position, SpawnPoints[spawnPointIndex].transform.rotation );
																							//Instantiert es auf den gefundenen punkt
					}

					musicSound.PlayEnemySpawnSounds ();										//Kriegt Funktion von Music Script

					EnemyOnLife ++;															//Zählt den Gegner welcher im generiert wurde 
			
				yield return new WaitForSeconds(spawnWait);									//Wartet bis zum nächsten Spawn spawnWait ist die Zeit welche der parameter dann bestimmt
			}
			// The boss spawns after the wave with index BossWaveNumber is spawned, so
			// BossWaveNumber 2 adds the boss after the second spawned wave.
			if(waveIndex == BossWaveNumber && Boss != null && BossUse == true)				//Wenn Waveanzahl sein muss und der Boss nicht leer ist
			{
				int	spawnPointIndex = Random.Range(0, SpawnPoints.Length);   				//Wählt zufällig einen Spawnpunkt für den Boss aus
				Instantiate(Boss, SpawnPoints [spawnPointIndex].transform.position, SpawnPoints[spawnPointIndex].transform.rotation);
																							//Boss spawnt
			}
					// Ends once every entry of Waves has been used; e.g. with 3 waves the loop
					// finishes after the third.
					if(waveIndex == Waves.Length)											//Sobald alle Wellen erstellt wurden 
					{
					waveIndex ++;
					StopCoroutine(coroutine);												//Coroutine wird beendet
					break;
					}

					// Post-increment: reads the current wave's count, then advances the index.
					EnemyCount = Waves[waveIndex++]; 										//Gegneranzahl der nächsten Welle, Wellenzähler wird hochgezählt
					
				if(WavesText != null)
				{
				WavesText.text = "Waves: " +waveIndex+ "/" +maxWaves; 						//Zeigt Waves Text

				}
				yield return new WaitForSeconds (waveWait);									//Wartet bis zur nächsten Welle
	}
}


	/// <summary>
	/// Runs every invokeWait seconds; it resumes the stored coroutine while fewer enemies are
	/// counted than the current wave size and pauses it otherwise.
	/// </summary>
	void CheckEnemyOnLife()																	//Funktion welche prüft ob es noch Gegner gibt in der Szene
	{
		// StartCoroutine on the same stored IEnumerator resumes it from its last yield rather than
		// restarting it; it is called only while paused, since a running one would be stepped twice.
		if(EnemyOnLife < EnemyCount && waveIndex <= Waves.Length && coroutineRunning == false)							/*Wenn die Gegner die auf dem Spawner am leben sind kleiner sind als die Anzahl an in der WelleEnemyCount 
																								 und waveIndex kleiner gleich der Länge von Waves ist 
																							*/
		{
			StartCoroutine(coroutine);														//Starte Coroutine
			coroutineRunning = true;
		}

		else if (EnemyOnLife >= EnemyCount)													//Wenn die Gegner am leben größer oder gleich der Gegneranzahl der Welle sind
		{
			StopCoroutine (coroutine);														//Beander Coroutine
			coroutineRunning = false;
		}
	}


	/// <summary>
	/// Win check: all waves spawned, no counted enemies left and no restart pending. EnemyOnLife
	/// is only reset, never decremented here, so reaching 0 depends on code outside this class.
	/// </summary>
	void LockOutTrue()
	{
		if(waveIndex > Waves.Length && EnemyOnLife == 0 && restart == false)				//Wenn alle Gegner in der letzten Welle angespwant wurden und keine mehr draußen sind und der
																							//Restart auf falsch steht
		{
			CancelInvoke ("LockOutTrue");													//Der Sieg zählt nur einmal
			musicSound.StopBattleMusic ();													//Stoppt die Battlemusik

			for(int i=0; i <DoorOpeners.Length; i++)										//Macht die geschlossenen Türen wieder auf 
			{
			DoorOpeners[i].SetActive (true);												//Macht DoorOpener auf 
			DestroyAllObjects ();															//Alle Objecte werden zerstör 
			}

			// When the last spawner finishes the count hits 0 and the exit markers reappear.
			W2DoorOpener.SpawnerCount --;	

			if(W2DoorOpener.SpawnerCount == 0)
			{
				for(int i=0; i <DoorExitImage.Length; i++)
				{
					DoorExitImage[i].SetActive (true);
				}
			}

			// Reactivates only the spawners deactivated when this fight started; SpawnerOnLife is
			// that stored list.
			AktivedAllSpawner ();															//Alle Spawner werden aktiviert		
			// The delay lets the door and image work finish before the object is removed.
			Destroy(gameObject , 2.0f);														//Zerstöre Spawner

			if(WavesText != null)																//Setzt den Wave Text zurück und macht ihn unsichtbar
			{
				WavesText.text = "Waves: " +0+ "/" +maxWaves;
				WavesText.enabled = false;
			}
		}
	}

	
													/*Im nächsten Teil wird die Box um den Spawner geziegt Blau sowie die Linien welche zum 
													Spawnpunkten*/

	void OnDrawGizmos()																		
	{
		BoxCollider myCollider = this.GetComponent("BoxCollider") as BoxCollider;			//Holt sich der BoxCollider des Spawner und erstellt einen Var.  

		if (myCollider != null)
		{
			Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube (myCollider.transform.position + myCollider.center , myCollider.size);//Setzt es auf den Punkt und passt es immer an den Collider an
																							//Mit Center immer wie man den BoxCollider
																							//point der ausgesucht woden ist(vector = 0,0,0)
																							//point +/- kann der vecotr immer geändert wien man will
																							//Wenn man den boxpoint ändert translate ers auch mit

		}

		if(SpawnPoints != null)
		{
		for(int i=0; i <SpawnPoints.Length; i++)											//Macht die Linie wo der Pfad zu den Punkten ist
		{
			if(myCollider != null)															//Holt sich den BoxCollider point und zieht es zum Zielpunkt
			{
				Gizmos.DrawLine(myCollider.transform.position + myCollider.center, SpawnPoints [i].transform.position);
			}
			else
			{
				Gizmos.DrawLine (spawnerObject.transform.position, SpawnPoints [i].transform.position); 
			}
		}
		}
	}

	

	/// <summary>
	/// The fight starts on the first player contact; the tag is cleared first so DeaktivAllSpawner,
	/// which searches by the "Spawner" tag, does not deactivate this spawner itself.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") 												//Wenn ein Spieler den Trigger berührt
			{
			gameObject.tag = "Untagged";													//Macht man das Spawner Tag schonn am Anfang UnTagged 

			DeaktivAllSpawner ();															//Deaktiviert alle anderen Spawner 


			musicSound = GameObject.FindGameObjectWithTag("Player").GetComponent<Music>();	//Holt sich Musik Sounds vom Spieler
        
			StartCoroutine(coroutine);														//Startet die Coroutine zum Spawn
			coroutineRunning = true;

			musicSound.PlayBattleMusic();													//Ließt die Play Funktion von der Musik

			// The first checks start half a second after startWait, so the coroutine can finish
			// its initial wait before any pause or resume.
			InvokeRepeating("CheckEnemyOnLife", startWait + 0.5f,invokeWait);				//Ruf die Funktion CheckEnemy Repetitive auf sobald der Collider am Spawner engaged wird 

																							
			// The first win check waits until at least one spawn has been possible; for example
			// startWait 2 and spawnWait 1 give a first call at 3.5 s and a repeat every 4.5 s.
			InvokeRepeating("LockOutTrue", startWait + spawnWait + 0.5f, startWait + spawnWait + invokeWait + 0.5f);	
																							//Ruft die LockOut funktion sobald der Collider am Spawner engagestet wird repetitive auf 


			if(Active == false) 															
			{																				
			DoorOpeners = GameObject.FindGameObjectsWithTag ("CloseDoor"); 					//Eine Tür welche man an und ausschalten kann bis der Spawner von Gegnern befreit wird
																							//GameObject.FindGameObjectsWithTag sucht nach dem Tag

			for(int i=0; i <DoorOpeners.Length; i++)
			{
				DoorOpeners [i].SetActive (false);											//Wenn die Die Tür aktiviert wird setzt die Tür auf Falsch heißt nicht zu sehen und kann nicht 
			}																				//benutzt werden

			for(int i=0; i <DoorExitImage.Length; i++)										//Das Gleiche mit der DoorExit Image damit man das Zeichen nach dem Triggerbeührt vernichtet 
			{
				DoorExitImage[i].SetActive (false);
			}
			}
			

			// The extra colliders are disabled so later contact does not start the fight again;
			// RestartTimer re-enables them on restart.
			for(int i=0; i <myColliders.Length; i++)
			{
				myColliders [i].enabled = false;											//Deaktiviert die zusätzlichen Collider des Spawners 
			}

			BattleImage.SetActive (false);													//Battle Bild was im leveler steht und ausgelöst wird verschwinden 
																							//sobald der Spielter hineingeht in den Spawner 


			if(GameController != null)														//Wenn der GameController existiert 
				{
				GameController.SpawnerScript = this;										//Spawner Script vom Coltroller kriegt das Script von Spawn.
				}

				if(WavesText != null)														
				{
				WavesText.enabled = true;													//Am ende macht man den Wave Text an sobald der Collider ausgelöst wird 
				}

				Active = true;																//Active auf aktive 
				}										
		}

	/// <summary>
	/// Resets the fight: stops the spawning and both checks, clears enemies and retags this object
	/// so it can be triggered again.
	/// </summary>
	public void Restart()																	//Öffentliche zugangliche Funktion um die gesprownten Gegner zu resetten
	{
		restart = true;																		//Aktiviert wird der Restart bool welcher die Gegner einmal resettet

		// Stops the coroutine and invokes first so no old wave spawns after the enemies are
		// cleared.
		StopCoroutine (coroutine);															//Stop die alten Funktionen 
		CancelInvoke ("CheckEnemyOnLife");													//Das Gleiche was bei ontriggerenter aufgerufen wird
		CancelInvoke ("LockOutTrue");
	
		EnemyCount = Waves [0];																//Resettet die Wave
		waveIndex = 1;																		//Resettet alles auf 1

		DestroyAllObjects ();																//Zerstört alle Gegner
		// Start runs again after a one-second delay, rebuilding waves and a new coroutine; it also
		// increments W2DoorOpener.SpawnerCount again, so this spawner's count is taken back first.
		W2DoorOpener.SpawnerCount --;
		StartCoroutine (RestartTimer ());													//ruft die Timer Coroutine wo 1 sec. gewartet wird 
		if(WavesText != null)
		{
		WavesText.text = "Waves: " +1+ "/" +maxWaves;										//Und der Wave Text wird neugesetzt auf 1 
		WavesText.enabled = false;															//Wave Text wird unsichtbar
		}
		gameObject.tag = "Spawner"; 														/*Und da wir die Tagsnicht zerstört haben müssen wir sie auf Spawner setzen damit man durch 
																							schreiben kann*/
		AktivedAllSpawner (); 																//Alle Spawner wieder aktiviert
	}

		IEnumerator RestartTimer()																//Timer Coroutine
	{
			yield return new WaitForSeconds (1.0f); 										//Wartet mit der 1 sec.

				restart = false;															//Restart wird auf false gesetzt 


				Start ();																	//Der Gameobejct Start wird ausgelöst

			for(int i=0; i <myColliders.Length; i++)
			{
				myColliders [i].enabled = true;												//Mehrfach Collider wird an gemacht
			}

			BattleImage.SetActive (true);													//BattleBild wird auch angemacht
	}

	/// <summary>
	/// FindGameObjectsWithTag never returns null, so the check always passes and an empty result
	/// just skips the loop.
	/// </summary>
	void DestroyAllObjects()															
	{
		if(GameObject.FindGameObjectsWithTag ("Enemy") != null)								//Wenn es Gameobejcte mit dem Tag Enemy gibt 
		{
			EnemiesOnLife = GameObject.FindGameObjectsWithTag ("Enemy");					//Alle Gegner am Leben finden


			for(int i=0; i <EnemiesOnLife.Length; i++)										//Einmal alle Objekte zerstören bis Länge der Gegner im Array erreicht ist
			{
			Destroy (EnemiesOnLife [i]);													//Auf i wird das Destroy Gameobject funktion gesetzt 
			}
		}
	}


	void DeaktivAllSpawner()
	{
		if(GameObject.FindGameObjectsWithTag ("Spawner") != null)							//Bzw. Was oben beschrieben wurde mit den Spawners 
		{
			SpawnerOnLife = GameObject.FindGameObjectsWithTag ("Spawner");
			for(int i=0; i <SpawnerOnLife.Length; i++)
			{
				SpawnerOnLife [i].SetActive(false);											//Alle gefundenen Spawner werden auf False gesetzt 
			}
		}
	}

	/// <summary>
	/// Uses the list stored by DeaktivAllSpawner and does not search again, because inactive
	/// objects cannot be found by tag.
	/// </summary>
	void AktivedAllSpawner()																
	{
		for(int i=0; i <SpawnerOnLife.Length; i++)											//Die Spawner auf ihren plätze wieder zurückgesetzt werden 
		{
			SpawnerOnLife [i].SetActive(true);
		}
	}
}
