/*
 * Red kunai button on keys 2 and keypad 2; a mouse release sets the click flag that the base
 * Update consumes.
 */
using UnityEngine;
using NinjaTap;

public class S_NinjaButton2 : AbstractNinjaButton {
	
	void Start () {
		this.defaultCursor = GameObject.FindGameObjectWithTag ("level").GetComponent<S_customCursor> ().cursorTexture;
		keyInput = new KeyCode[2];
		keyInput [0] = KeyCode.Alpha2;
		keyInput [1] = KeyCode.Keypad2;
		typeC = TYPE_LVL_CURSOR.RED;
	}

	void OnMouseUp(){
		if (!this.clicked) {
			this.clicked = true;
		}
	}
}
