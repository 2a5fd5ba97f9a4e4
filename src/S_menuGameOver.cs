/*
 * Game-over menu. print plays the end sound, waits 0.3 s, removes the level and impact marks,
 * resumes time and then counts two on-screen numbers up from zero. Update copies both counters
 * into the Text fields each frame. Start enables the no-ads toggle once an ad has been offered,
 * and mirrors the no-tips setting.
 */
using NinjaTap;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class S_menuGameOver : AbstractMenu {

	public Text GUIscore;
	public Text GUIkill;
	private int s;
	private int k;
	public bool sawOnce;

    void Start(){
        S_menuControler menu = GameObject.FindGameObjectWithTag("menuControler").GetComponent<S_menuControler>();
        if (menu.NotFirstAds){
            GameObject noads = GameObject.FindGameObjectWithTag("noads");
            noads.GetComponent<Toggle>().interactable = true;
            noads.GetComponent<Toggle>().isOn = menu.NoAds;
        }
		GameObject notips = GameObject.FindGameObjectWithTag("notips");
       	notips.GetComponent<Toggle>().isOn = PlayerPrefs.GetInt("notips", 0) != 0;    
    }

	void Update(){
		GUIscore.text = string.Empty+s;
		GUIkill.text = string.Empty+k;
	}

	public override void print(params object[] arg){
		// The casts expect the order used by LevelArcade.GameOver: kill count, miss count, clip.
		StartCoroutine (printGameOver((int)arg[0], (int)arg[1], (AudioClip)arg[2]));
	}

	public IEnumerator printGameOver(int killCount, int missCount, AudioClip sound){
		audio.pitch = 1;
		audio.PlayOneShot (sound);
        yield return new WaitForSeconds(0.3f);
        Object lvl = GameObject.FindGameObjectWithTag("level");
        if (lvl != null){
            // Destroying the level runs its OnDestroy, which saves the high score.
            Destroy(lvl);
        }
        Object[] lObj = GameObject.FindGameObjectsWithTag("impact");
        foreach (Object obj in lObj) {
            Destroy (obj);
        }
        Time.timeScale = 1;
        StartCoroutine (PrintScore(killCount, missCount, sound));
	}

	private IEnumerator UpdateKill(int count, char counter){
		int init = 0;
		// Counts from 0 up to count inclusive with at most one step per frame, so a count of 30
		// takes at least 31 frames.
		while (init <= count) {
			if (counter == 'k'){
				k = init;
			}else {
				s = init;
			}
			yield return new WaitForSeconds(0.000005f);
			init++;
		}
    }

	private IEnumerator PrintScore(int killCount, int missCount, AudioClip sound){
		// sawOnce stops the counters from restarting until resetMenuGameOver clears it.
		if (!sawOnce){
	 		sawOnce = true;
			// The miss count goes to k, shown in GUIkill, and the kill count goes to s, shown in
			// GUIscore.
			StartCoroutine(UpdateKill (missCount, 'k'));
            StartCoroutine(UpdateKill (killCount, 's'));
		}
		yield return 0;
	}

	public void resetMenuGameOver(){
		// Hides the sprite, texts and colliders instead of destroying the menu.
		this.GetComponent<SpriteRenderer>().enabled = false;
		GUIscore.enabled = false;
		GUIkill.enabled = false;
        BoxCollider[] lc = this.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider c in lc) {
            c.enabled = false;
        }
		sawOnce = false;
	}
}
