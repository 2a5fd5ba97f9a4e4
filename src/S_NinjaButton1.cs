/*
 * Yellow kunai button on keys 1 and keypad 1; a mouse release sets the click flag that the base
 * Update consumes.
 */
using UnityEngine;
using NinjaTap;

public class S_NinjaButton1 : AbstractNinjaButton {

	void Start () {
		this.defaultCursor = GameObject.FindGameObjectWithTag ("level").GetComponent<S_customCursor> ().cursorTexture;
		keyInput = new KeyCode[2];
		keyInput [0] = KeyCode.Alpha1;
		keyInput [1] = KeyCode.Keypad1;
		typeC = TYPE_LVL_CURSOR.YELLOW;
	}

	void OnMouseUp(){
		if (!this.clicked) {
			this.clicked = true;
		}
	}
}
