/*
 * Drives one in-match button chosen by btn, with the same touch-in-Update and mouse-callback
 * handling as the menus. Pausing sets Time.timeScale to 0 and shows window_owned. Every action
 * that resumes or leaves sets the scale back to 1, because the scale is global and survives scene
 * loads.
 */
using UnityEngine;

/// <summary>
/// Members have no explicit values, so reordering them changes what serialized btn fields mean.
/// </summary>
[System.Serializable]
public enum statuss {
    Resume,
    Pause,
    Mainmenu,
    Next,
    Replay,
    Next_half,
}
[System.Serializable]
public class pause : MonoBehaviour {
public Texture2D normal_texture;
public Texture2D selectr_texture;
public AudioSource btn_sound;
public AudioSource as_Music;
public statuss btn=statuss.Resume;
public GameObject window_owned;

public void Start () {
// Only the pause button's instance shows the banner at scene start and, with sound on, starts the
// music.
if(btn==statuss.Pause)
{
GameObject.Find("AdmobBannerPersistent").SendMessage("show_ads");
	 if( PlayerPrefs.GetInt("sound")==1)
        as_Music.Play();
}
}

public void play_btn_sound(){
    if( PlayerPrefs.GetInt("sound")==1)
          btn_sound.Play();
}

public void Update () {

if (Input.touchCount > 0) {
    for ( int j = 0; j < Input.touchCount; j ++) {
      Touch touch = Input.GetTouch(j);
      if (touch.phase == TouchPhase.Began &&
             guiTexture.HitTest(touch.position)) {
               guiTexture.texture=selectr_texture;
               play_btn_sound();
      } 
      // A touch that ends anywhere restores the normal texture, but it fires the action only if it
      // ends over the button.
      if (touch.phase == TouchPhase.Ended) {
          if(guiTexture.HitTest(touch.position))
          ActionUp();
          guiTexture.texture=normal_texture;
      }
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
/// <summary>
/// Unlike the main menu, there is no shared press lock here, so every mouse release off Android
/// fires the action.
/// </summary>
public void OnMouseUp(){
      if(!IsMobile())
      ActionUp();
}

public void ActionUp(){
switch(btn) {
  case statuss.Resume:
  GameObject.Find("AdmobBannerPersistent").SendMessage("hide_ads");
  Time.timeScale= 1;
  window_owned.active=false;
   break;
   
  case statuss.Pause:
   // Pausing is refused once is_game_over is nonzero.
   if(PlayerPrefs.GetInt("is_game_over")==0){
    window_owned.active=true;
    Time.timeScale=0;
     window_owned.active=true;
    GameObject.Find("AdmobBannerPersistent").SendMessage("show_ads");
    }
   break;
   
  // LoadLevel finishes after the current frame, so the banner message after it still runs.
  case statuss.Mainmenu:
  PlayerPrefs.SetInt("is_match_start",1);
     Time.timeScale=1;
     Application.LoadLevel("mainmenu");
     GameObject.Find("AdmobBannerPersistent").SendMessage("show_ads");
   break;
   
  case statuss.Next:
   Time.timeScale=1;
   PlayerPrefs.SetInt("is_match_start",1);
   Application.LoadLevel("tounament_2");
   GameObject.Find("AdmobBannerPersistent").SendMessage("hide_ads");
   break;
   
  // Clears the game-over flag and writes is_match_start as 0, where the other loads write 1, then
  // reloads Basket_Match.
  case statuss.Next_half:
  PlayerPrefs.SetInt("is_game_over",0);
    Time.timeScale=1;
    PlayerPrefs.SetInt("is_match_start",0);
   Application.LoadLevel("Basket_Match");
   GameObject.Find("AdmobBannerPersistent").SendMessage("hide_ads");
   break;
   
  // Replay reloads the match in quick play and goes to tounament_1 otherwise, and it zeros both
  // scores in either case.
  case statuss.Replay:
   if(PlayerPrefs.GetInt("is_Quickmatch")==1){
    Time.timeScale=1;
    PlayerPrefs.SetInt("is_match_start",1);
   Application.LoadLevel("Basket_Match");
   }
   else{
   Time.timeScale=1;
     PlayerPrefs.SetInt("is_match_start",1);
     Application.LoadLevel("tounament_1");
   }
   PlayerPrefs.SetInt("score_player",0);
   PlayerPrefs.SetInt("score_opponent",0);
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
