/*
 * Plays the object's audio source each time it is clicked.
 */
using UnityEngine;

public class S_backColider : MonoBehaviour {
	void OnMouseDown(){
		this.audio.Play ();
	}
}
