/*
 * Base for levels: it holds the spawn timing, soldier level, rhythm sounds and a static pointer to
 * the active level, and declares the callbacks used by soldiers and the spawner. A subclass must
 * call init first in its Start.
 */
using UnityEngine;
using System;

namespace NinjaTap{
    public abstract class AbstractLevel : MonoBehaviour
    {
        /// <summary>
        /// Counts down to the next spawn and is refilled from baseCooldown.
        /// </summary>
        protected float spawnCooldown;

        public static AbstractLevel instance;
        public AudioClip[] rythmSound;
        public float baseCooldown;
        public float maxSpawnCoolDown;
        public int lvlMax;

        /// <summary>
        /// Starts at 1 and is raised by the subclass up to lvlMax.
        /// </summary>
        protected int soldierLvl = 1;

        public abstract void AddPoint(int nbJump, int lp);
        public abstract void LooseLife();
        public abstract void addMissCount();
        public abstract void IncreaseDificulty();

        public abstract void GameOver();

        public abstract void spawnSoldier();

        public void init(){
            instance = this;
            this.spawnCooldown = baseCooldown;
            if (rythmSound.Equals(null) || rythmSound.Length.Equals(0)){
                throw new MissingComponentException("Pas d'rythmSound !");
            }
        }

        //Joue le son dans la bonne tonalité
        public void playSound(int tone, AudioClip clip){
            // 2^(tone/12) shifts the pitch by tone semitones: tone 12 doubles it, and tone 1
            // raises it one semitone.
            audio.pitch = Mathf.Pow(2, tone/12f);
            audio.PlayOneShot (clip);
        }
    }
}
