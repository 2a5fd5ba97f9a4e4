/*
 * Enums for soldier types, cursor colours, arcade point values and menu kinds.
 */
using UnityEngine;

namespace NinjaTap{
	public enum TYPE_NINJA : ushort {NORMAL, QUICK}

    public enum TYPE_LVL_CURSOR : int {DEFCOLOR = 1, YELLOW, RED, GREEN, MAGENTA}

    public enum ARCADE_POINT : int {CRIT = 30, MISS = -3}

    public enum TYPE_MENU : ushort {START, GAME_OVER}
}
