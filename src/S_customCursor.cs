/*
 * Keeps the hardware cursor texture and the colour it stands for, which buttons and soldiers
 * compare against; disabling the component restores the system cursor.
 */
using UnityEngine;
using NinjaTap;

public class S_customCursor : MonoBehaviour {

	public Texture2D cursorTexture;
	public TYPE_LVL_CURSOR curentColor;
	public bool ccEnabled;

	void Start(){
		SetCustomCursor (cursorTexture, TYPE_LVL_CURSOR.DEFCOLOR);
		ccEnabled=true;
	}

	void OnDisable(){
		Cursor.SetCursor (null, Vector2.zero, CursorMode.Auto);
		ccEnabled=false;
	}

	public void SetCustomCursor(Texture2D t, TYPE_LVL_CURSOR type){
		Cursor.SetCursor(t, Vector2.zero, CursorMode.Auto);
		// Soldiers compare this value with their remaining life when clicked.
		this.curentColor = type;
	}
}
