/*
 * Green kunai button on keys 3 and keypad 3; a mouse release sets the click flag that the base
 * Update consumes.
 */
using UnityEngine;
using NinjaTap;

public class S_NinjaButton3 : AbstractNinjaButton {
	
	void Start () {
		this.defaultCursor = GameObject.FindGameObjectWithTag ("level").GetComponent<S_customCursor> ().cursorTexture;
		keyInput = new KeyCode[2];
		keyInput [0] = KeyCode.Alpha3;
		keyInput [1] = KeyCode.Keypad3;
		typeC = TYPE_LVL_CURSOR.GREEN;
	}

	void OnMouseUp(){
		if (!this.clicked) {
			this.clicked = true;
		}
	}
}
