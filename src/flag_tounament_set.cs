/*
 * Shows a tournament flag: the player's team, or the opponent drawn for the current round, which
 * is also saved as the opponent flag that later scenes read.
 */
using UnityEngine;


[System.Serializable]
public class flag_tounament_set : MonoBehaviour {

public bool is_player_team=true;
public Texture2D[] Flag;
private int teamno;
private int group_set;

public void  Start() {

    if(is_player_team){
        teamno =    PlayerPrefs.GetInt("flag_player_no");
        Debug.Log("p = "+teamno);
    }
    else{
        group_set = PlayerPrefs.GetInt("tounament_status");
        // tounament_status is the round, 0 after a new draw, and it picks one of the group_t_0 to
        // group_t_3 keys that set_tounament writes.
        teamno =    PlayerPrefs.GetInt("group_t_"+group_set);
        Debug.Log("s = "+group_set);
        PlayerPrefs.SetInt("flag_oplayer_no",teamno);
        Debug.Log("t = "+teamno);

    }
    guiTexture.texture = Flag[teamno];
}

public void Update () {
	
}
}
