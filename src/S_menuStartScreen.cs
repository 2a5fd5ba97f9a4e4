/*
 * Start menu that plays its intro sound on the first print only; the static flag keeps later start
 * menus in the same run silent.
 */
using NinjaTap;
using UnityEngine;

public class S_menuStartScreen : AbstractMenu {

	public AudioClip soundIntro;
	private static bool sawOnce = false;

	void Start () {
	}
	
	public override void print(params object[] arg){
		if (!sawOnce) {
			audio.pitch = 1;
			audio.PlayOneShot (soundIntro);
		}
		sawOnce = true;
	}
}
