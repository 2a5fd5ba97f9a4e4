/*
 * Base for the kunai buttons that toggle the level's cursor colour. Each frame, Update checks the
 * button's two keys or a pending click. On a hit, changeCursor switches the level's S_customCursor
 * to this button's cursor, or back to the default if this colour is already active, and plays a
 * sound pitched by the colour. Subclasses fill keyInput, typeC and defaultCursor in Start.
 */
using UnityEngine;

namespace NinjaTap
{
    public abstract class AbstractNinjaButton : MonoBehaviour
    {
        public Texture2D cursor;
        protected Texture2D defaultCursor;
        public AudioClip wSound;
        public TYPE_LVL_CURSOR typeC;

        /// <summary>
        /// checkKeyDown reads indexes 0 and 1, so two keys are required.
        /// </summary>
        protected KeyCode[] keyInput;

        protected bool isActive;
        /// <summary>
        /// Set by a subclass's mouse handler and cleared by the next checkKeyDown.
        /// </summary>
        protected bool clicked;

        void Update(){
            if (checkKeyDown()) {
                changeCursor ();
            }
        }

        public bool checkKeyDown(){
            if (Input.GetKeyDown(keyInput[0]) || Input.GetKeyDown(keyInput[1]) || clicked){
                clicked = false;
                if (this.particleSystem.isStopped){
                    this.particleSystem.Play();
                }
                return true;
            }
            S_customCursor sc = GameObject.FindGameObjectWithTag("level").GetComponent<S_customCursor>();
            // Particles started by a press stop once a different colour is selected.
            if (sc.curentColor != this.typeC && this.particleSystem.isPlaying){
                this.particleSystem.Stop();
            }
            return false;
        }

        public void changeCursor(){
            S_customCursor sc = GameObject.FindGameObjectWithTag("level").GetComponent<S_customCursor>();
            AbstractLevel level = GameObject.FindGameObjectWithTag("level").GetComponent<AbstractLevel>();
            if (sc.curentColor == typeC){
                sc.SetCustomCursor(defaultCursor, TYPE_LVL_CURSOR.DEFCOLOR);
                // The enum value doubles as the pitch step, so DEFCOLOR plays 1 semitone up and
                // GREEN 4.
                level.playSound((int)TYPE_LVL_CURSOR.DEFCOLOR, wSound);
            }else{
                sc.SetCustomCursor(this.cursor, this.typeC);
                level.playSound((int)typeC, wSound);
            }
        }
    }
}
