/*
 * Base for menus; the menu controller calls print with the launchMenu arguments right after
 * creating the menu.
 */
using UnityEngine;

namespace NinjaTap
{
    public abstract class AbstractMenu : MonoBehaviour
    {
        public abstract void print(params object[] arg);
    }
}
