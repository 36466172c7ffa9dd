/*
 * Buttons on the match-setup screens, with btn choosing whether a tap starts a match, draws a
 * tournament group, starts a new tournament or returns to the menu. set_tounament picks four
 * distinct opponents from team indexes 0 to 7, leaving out the player's team. It stores them with
 * a round counter reset to 0, which later scenes read.
 */
using UnityEngine;

/// <summary>
/// Members have no explicit values, so reordering them changes what serialized btn fields mean.
/// </summary>
[System.Serializable]
public enum Statuss {
    Play_quick_match,
    Play_Status,
    Play_Tmatch,
    Play_Qmatch,
    Back,
    New_tounament,
}
[System.Serializable]
public class play_Match : MonoBehaviour {
public Texture2D normal_texture;
public Texture2D selectr_texture;
 public AudioSource  btn_sound;
public Statuss btn=Statuss.Play_quick_match;
public GameObject Loaing_window;
/// <summary>
/// Static copy of the player's team, refreshed at Start and again in set_tounament.
/// </summary>
public static int flag_player_no = 0;
public void Start () {
   flag_player_no = PlayerPrefs.GetInt("flag_player_no");
}
public void set_tounament(){

int p1 = 0, p2=0, p3=0, p4=0;

flag_player_no =PlayerPrefs.GetInt("flag_player_no");

// The integer Random.Range excludes its upper bound, so picks are 0 to 7. Each loop redraws until
// its pick differs from the player and the earlier picks. With eight teams, seven remain for four
// slots, so a free value always exists.
p1 = Random.Range(0, 8);
while(flag_player_no == p1 )
	p1 = Random.Range(0, 8);

// p2, p3 and p4 start at 0. If 0 is neither the player's team nor an earlier pick, the loop body
// never runs and 0 is kept without a draw.
while(flag_player_no == p2 ||  p1 == p2)
	p2 = Random.Range(0, 8);


while(flag_player_no == p3 ||  p3 == p1 || p3 == p2)
	p3 = Random.Range(0, 8);
while(flag_player_no == p4 ||  p4 == p1 || p4 == p2 || p4 == p3)
	p4 = Random.Range(0, 8);
Debug.Log("  p1="+p1+"  p2="+p2+"  p3="+p3+"  p4="+p4+"  "+flag_player_no);

// group_t_0 to group_t_3 hold the opponents for rounds 0 to 3. Setting is_tounament_team_set to 1
// makes the menu's tournament buttons open tounament_2.
PlayerPrefs.SetInt("group_t_"+0,p1);
	PlayerPrefs.SetInt("group_t_"+1,p2);
	PlayerPrefs.SetInt("group_t_"+2,p3);
	PlayerPrefs.SetInt("group_t_"+3,p4);
	PlayerPrefs.SetInt("is_tounament_team_set",1);
	
	PlayerPrefs.SetInt("tounament_status",0);

}

public void play_btn_sound(){
    if( PlayerPrefs.GetInt("sound")==1)
          btn_sound.Play();
}

public void Update () {
//den finger pressed settings.......
if (Input.touchCount > 0) {
    for ( int j = 0; j < Input.touchCount; j ++) {
      Touch touch = Input.GetTouch(j);
      if (touch.phase == TouchPhase.Began &&
             guiTexture.HitTest(touch.position)) {
               guiTexture.texture=selectr_texture;
               play_btn_sound();
      } 
      if (touch.phase == TouchPhase.Ended) {
          if(guiTexture.HitTest(touch.position))
          ActionUp();
          guiTexture.texture=normal_texture;
      }
  }
  }
  
  //escappe key down................
if(btn==Statuss.Play_quick_match){
    if(Input.GetKeyDown(KeyCode.Escape)){
         Application.Quit();
      }
}
}



public void OnMouseEnter() {
  if(!IsMobile()){  
   guiTexture.texture=selectr_texture;
  play_btn_sound();
  }
	}
public void OnMouseExit() {
if(!IsMobile())
  guiTexture.texture=normal_texture;}
public void OnMouseUp(){
      if(!IsMobile())
      ActionUp();
}



public void ActionUp(){
switch(btn) {
  case Statuss.Play_quick_match:
  Loaing_window.active=true;  
  
  // The flag written after LoadLevel is still stored, because the load finishes after the current
  // frame.
  Application.LoadLevel("Basket_Match");
  PlayerPrefs.SetInt("is_match_start",1);
   break;
   
   
   // A new group is drawn on every press, replacing any stored one, before tounament_2 loads.
   case Statuss.Play_Status:
   set_tounament();
   
    Loaing_window.active=true;
   Application.LoadLevel("tounament_2");
   break;
   
   // Play_Tmatch and Play_Qmatch differ only in the is_tournament value written, 2 or 0.
   case Statuss.Play_Tmatch:
   Loaing_window.active=true;
   PlayerPrefs.SetInt("is_tournament",2);
    PlayerPrefs.SetInt("is_match_start",1);
  Application.LoadLevel("Basket_Match");
   break;
   
   case Statuss.Play_Qmatch:
   Loaing_window.active=true;
  PlayerPrefs.SetInt("is_tournament",0);
    PlayerPrefs.SetInt("is_match_start",1);
  Application.LoadLevel("Basket_Match");
   break;
   
   
   case Statuss.Back:
   Loaing_window.active=true;
  
  Application.LoadLevel("mainmenu");
   break;
   
   
   // Clears the drawn-group flag and the round so that the menus route to tounament_1 for a fresh
   // draw; no loading window is shown.
   case Statuss.New_tounament:
   PlayerPrefs.SetInt("is_tounament_team_set",0);
   PlayerPrefs.SetInt("tounament_status",0);
  Application.LoadLevel("tounament_1");
   break;
   
   
  default:
    break;
  }
}
public bool IsMobile(){
      if(Application.platform == RuntimePlatform.Android){
       return true;
      }
  return false;
  }
}
