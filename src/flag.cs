/*
 * Shows one team's flag texture and name, reading the player's or the opponent's stored team index
 * once at Start.
 */
using UnityEngine;


[System.Serializable]
public class flag : MonoBehaviour {
public bool is_player_team=true;
public Texture2D[] Flag;
private int teamno;

public GUIText text_gui;
public string[] name_;

public void  Start() {

    if(is_player_team){
        teamno =    PlayerPrefs.GetInt("flag_player_no");
    }
    else{
        teamno =    PlayerPrefs.GetInt("flag_oplayer_no");
    }
    
     // The stored index must be valid for both name_ and Flag; an unset key reads as 0, the first
     // entry.
     text_gui.text = name_[teamno];
    guiTexture.texture = Flag[teamno];
}

public void Update () {
	
}
}
