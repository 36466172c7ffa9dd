/*
 * Fills the end-of-match screen. Start shows both teams' flags. winner compares the stored scores
 * to set the message and the static is_player_winer, and manage_window then picks replay or next
 * and advances or resets the tournament round. winner must run first, because manage_window reads
 * that static.
 */
using UnityEngine;

[System.Serializable]
public class next_haf : MonoBehaviour {
public GUITexture flag_player;
public GUITexture flag_opponent;
public Texture2D[] flag_texture;
public string[] name_flag;
public GUIText text_status;
public GameObject gameover_window;
public GameObject next_btn;
public GameObject replay_btn;
/// <summary>
/// Static, so it keeps the last result across scenes; it reads true until winner first runs.
/// </summary>
public static bool is_player_winer = true;

public void Start () {

  flag_player.texture=flag_texture[PlayerPrefs.GetInt("flag_player_no")];
  flag_opponent.texture=flag_texture[PlayerPrefs.GetInt("flag_oplayer_no")];

}

public void winner(){
	if(PlayerPrefs.GetInt("score_player")> PlayerPrefs.GetInt("score_opponent")){
	
	text_status.text=name_flag[PlayerPrefs.GetInt("flag_player_no")]+"  Is Winer";
	is_player_winer = true;
	}
	else if(PlayerPrefs.GetInt("score_player")<PlayerPrefs.GetInt("score_opponent")){
	
	text_status.text=name_flag[PlayerPrefs.GetInt("flag_oplayer_no")]+"  Is Winer";
	is_player_winer = false;
	}
	else{
	// A draw counts as a loss for tournament progress.
	text_status.text="WithDraw !";
	is_player_winer = false;
	}

}
public void manage_window(){
    if(PlayerPrefs.GetInt("is_Quickmatch")==1){
	gameover_window.active=true;
	replay_btn.active=true;
	next_btn.active=false;
  }
  else{
  
	if(is_player_winer){
     // A win at round 0, 1 or 2 advances the round and shows next (for example, 2 becomes 3). A
     // win at round 3 or higher resets the round and clears the drawn group.
     if(PlayerPrefs.GetInt("tounament_status")<= 2){
    	gameover_window.active=true;
    	replay_btn.active=false;
    	next_btn.active=true;
    	PlayerPrefs.SetInt("tounament_status",PlayerPrefs.GetInt("tounament_status")+1);
	}
	else{
	 gameover_window.active=true;
	 replay_btn.active=true;
	 next_btn.active=false;
	 PlayerPrefs.SetInt("tounament_status",0);
	  PlayerPrefs.SetInt("is_tounament_team_set",0);
	
	}
	
  	}
  	else{
  	   // After a loss, only round 0 can still continue; a loss at any later round resets the
  	   // tournament.
  	   if(PlayerPrefs.GetInt("tounament_status")<= 0){
    	gameover_window.active=true;
    	replay_btn.active=false;
    	next_btn.active=true;
    	PlayerPrefs.SetInt("tounament_status",PlayerPrefs.GetInt("tounament_status")+1);
	}
	else{
	 gameover_window.active=true;
	 replay_btn.active=true;
	 next_btn.active=false;
	 PlayerPrefs.SetInt("tounament_status",0);
	  PlayerPrefs.SetInt("is_tounament_team_set",0);
	
	}
  	
  	}
  }
}
}
