/*
 * Closes a tip: it resumes time, undoing the pause from showTip, and destroys the tip object.
 */
using UnityEngine;

public class TipsClic : MonoBehaviour {

    public void showTip() {
        Time.timeScale = 1;
        Destroy (this.gameObject);
    }
}
