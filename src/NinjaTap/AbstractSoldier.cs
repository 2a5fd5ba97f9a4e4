/*
 * Base for enemy soldiers: it holds colour and button tables indexed by level, spawn positions and
 * sounds, and declares the life, jump, attack and sound methods each soldier type implements.
 */
using UnityEngine;
using System.Collections;

namespace NinjaTap{
    public abstract class AbstractSoldier : MonoBehaviour
    {
        /// <summary>
        /// Indexed by life points, so a soldier with 2 life is yellow; the array length also caps
        /// life at 5 in addLife.
        /// </summary>
        public static Color[] soldiersLvl = {Color.clear, Color.white, Color.yellow, Color.red, Color.green, Color.magenta};
        /// <summary>
        /// Indexed by soldier level before it is incremented; index 0 is empty.
        /// </summary>
        public static string[] buttonLvl = {string.Empty, "gui_kunai_jaune", "gui_kunai_rouge", "gui_kunai_vert"};

        public Vector3[] spawnLocation;
        public AudioClip[] deadSound;
        public AudioClip jumpSound;
        public AudioClip hitSound;
        public GameObject guiMiss;

        public int lvl;

        public abstract void addLife(int nb);

        public abstract void looseLife(TYPE_LVL_CURSOR t);

        public abstract IEnumerator Jumping();

        public abstract IEnumerator Attack();

        public abstract AudioClip getDeathSound();
        public abstract AudioClip getCriticalDeathSound();
        public abstract AudioClip getMissSound();
    }
}
