/*
 * Highlights the saved sword or shield choice in blue and resets the other buttons to white; None
 * and Mixed change nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedButton : MonoBehaviour {

	public enum WeaponTyp{
		None,
		Sword,
		Shield,
		Mixed

	}

	// changes the color of the selected button.
	private int selectionIndex;

	public WeaponTyp myWeaponTyp;
	public Image[] Buttons;



	// Use this for initialization
	void Start () {


		ColorSeletedButton ();
		
	}

	//change the color
	public void ColorSeletedButton(){
		
		if (myWeaponTyp == WeaponTyp.Sword) {
			
			// A missing key reads as 0, so the first button is highlighted; the saved index must
			// be below Buttons.Length.
			selectionIndex = PlayerPrefs.GetInt ("SelectedWeapon");

		Buttons [selectionIndex].color = Color.blue;

		for (int i = 0; i < Buttons.Length; i++) {
            // Buttons are compared by reference, so the chosen one keeps its blue.
            if (Buttons[selectionIndex] != Buttons[i]) {

				Buttons [i].color = Color.white;
			}
		}
	}
		if (myWeaponTyp == WeaponTyp.Shield) {
			
			selectionIndex = PlayerPrefs.GetInt ("SelectedShields");
			
			Buttons [selectionIndex].color = Color.blue;
			
			for (int i = 0; i < Buttons.Length; i++) {
                if (Buttons[selectionIndex] != Buttons[i]) {
					
					Buttons [i].color = Color.white;
				}
			}
		}

}
}
