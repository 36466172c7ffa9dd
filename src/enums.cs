/*
 * Serializable enums with fixed integer values for arrows, keys, settings and the two in/out
 * animation states, so stored or inspector-set values keep mapping to the same members.
 */
using UnityEngine;

[System.Serializable]
public enum Arrow_ {
    next_player = 0,
    back_player = 1,
    next_oplayer = 2,
    back_oplayer = 3,
}

[System.Serializable]
public enum Key {
    next = 0,
    back = 1,
}

[System.Serializable]
public enum _setting {
    Times = 0,
    Mode = 1,
    Speaker = 2,
}

[System.Serializable]
public enum atn_oplayermation {
    oddefault = 0,
    oplayer_in = 1,
    oplayer_out = 2,
}

[System.Serializable]
public enum atn_playermation {
    ddefault = 0,
    player_in = 1,
    player_out = 2,
}
