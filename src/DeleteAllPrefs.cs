/*
 * Delete erases every key and value stored in PlayerPrefs.
 */
using UnityEngine;

public class DeleteAllPrefs : MonoBehaviour {
	public DeleteAllPrefs() {}
	
	public void Delete() {
		PlayerPrefs.DeleteAll();

	}
}
