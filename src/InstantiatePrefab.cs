/*
 * Makes a breakable object: hits from colliders tagged DestroyCollider play a sound and a particle
 * and subtract damage from HP, and at 0 or below it swaps in ObjectReplace, optionally removes
 * destructibleObject and drops one random item. With SpawnByStart it skips all of that and instead
 * drops one random item at its spot and removes itself on Start.
 */
using UnityEngine;

public class InstantiatePrefab : MonoBehaviour {
	public bool SpawnByStart;
	public bool SpawnAfterTrigger;

	public bool DestroyontherObject;
	public GameObject destructibleObject;

	public GameObject ObjectReplace;
	public GameObject ParticleObject;
	public GameObject[] ItemDropAfterDead;
		
	public AudioClip[] SoundHit;
	public AudioClip SoundDestruct;

	public int HP = 100; 
	public int damage = 25;
	public float ItemLifeTime = 5;

	void Start () {
		
		//Special spwan after this prefab
		if(SpawnByStart){
			
			if (ItemDropAfterDead != null && ItemDropAfterDead.Length > 0) {
				
				// Random.Range with ints excludes the upper bound, so every index is valid; a null
				// slot drops nothing.
				int index = Random.Range (0, ItemDropAfterDead.Length);
				
				if (ItemDropAfterDead [index] != null) {
					
					Instantiate (ItemDropAfterDead [index], gameObject.transform.position, gameObject.transform.rotation);
				}
			}
			Destroy (gameObject);
		}
	}
	
	// Add a particle effect
	void AddParticle(Vector3 pos){
		if(ParticleObject){
			GameObject Particle = Instantiate(ParticleObject, pos, transform.rotation);
			// Each particle instance is removed after one second.
			Destroy(Particle, 1f);
		}
	}
	
	// Reduce the HP value by the damage value when hit by an object with the 'DestroyCollider' tag.
	void OnTriggerEnter(Collider collider){
		// Only tagged hits count, and only when SpawnAfterTrigger is on; with HP 100 and damage 25
		// the fourth hit brings HP to 0 and breaks the object.
		if(SpawnAfterTrigger && collider.tag == "DestroyCollider"){
			
			// Hit Sound (Array)
			if (SoundHit != null && SoundHit.Length > 0) {
				
				AudioSource.PlayClipAtPoint(SoundHit[Random.Range(0, SoundHit.Length)], transform.position);
			}
			
			AddParticle(transform.position);
			
			// Deduct 'damage' from the HP value.
			HP -= damage;
			
			//Spawn things after prefab is broked
			if(HP <= 0) {
				
				// Destruct sound (Main sound)
				
				if(SoundDestruct != null){
					AudioSource.PlayClipAtPoint(SoundDestruct, transform.position);
				}
				
				GameObject newObject;
				
				newObject = Instantiate (ObjectReplace,  transform.position, transform.rotation);
				
				if (DestroyontherObject) {
					
					Destroy (destructibleObject);
				}
				
				// Destroy takes effect at the end of the frame, so the drop below still runs in
				// this call.
				Destroy (gameObject);
				
				// The replacement object lives for five seconds.
				Destroy (newObject, 5);
				
				
				if (ItemDropAfterDead != null && ItemDropAfterDead.Length > 0) {
					
					int index = Random.Range (0, ItemDropAfterDead.Length);
					
					if (ItemDropAfterDead [index] != null) {
						
						GameObject ItemDroped;
						
						// The drop appears two units above this object and is pushed backward and
						// upward relative to its facing.
						ItemDroped = Instantiate (ItemDropAfterDead [index], gameObject.transform.position+Vector3.up*2, gameObject.transform.rotation);
						
						if (ItemDroped.GetComponent<Rigidbody> ()) {

							ItemDroped.GetComponent<Rigidbody> ().AddForce ((-transform.forward+Vector3.up) * 100);
							ItemDroped.GetComponent<Rigidbody> ().AddTorque ((-transform.forward+Vector3.up) * 100);
						}

						Destroy (ItemDroped, ItemLifeTime);
						Destroy (gameObject, ItemLifeTime+1);
					}
				}
			}
		}
	}
}
