/*
 * Drives one menu button per instance, with btn choosing what a tap or click does: mostly writing
 * match-mode flags to PlayerPrefs, hiding the banner, showing the loading window and loading a
 * scene. Touches are handled in Update, and mouse callbacks run only off Android. The static
 * is_btn_press is shared by every instance, so one press blocks mouse releases on all buttons
 * until a Start clears it, at once and again half a second later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Members have no explicit values, so reordering them changes what serialized btn fields mean.
/// </summary>
[System.Serializable]
public enum Status {
    Play_quick_match,
    Play_tounament,
    Quick_Match,
    Tournament,
    Back,
    New_tounament,
    MoreGames,
    Rating,
    Setting,
    Helps,
    Share,
}
[System.Serializable]
public class mainmenu : MonoBehaviour {

public Texture2D normal_texture;
public Texture2D selectr_texture;
 public AudioSource  as_click;
 public AudioSource  as_swipe;
 public AudioSource  as_Music;
/// <summary>
/// Set per instance in the inspector; it also decides whether this instance plays the intro
/// animation and listens for Escape.
/// </summary>
public Status btn=Status.Play_quick_match;
 /// <summary>
 /// Set when an action loads a scene or opens help, and checked only by OnMouseUp.
 /// </summary>
 public static bool is_btn_press;
public GameObject Loaing_window;
public bool is_show_admobads=true;
public GameObject Help_window;
public void Start() {
    // A static keeps its value across scene loads, so it is cleared here to drop a lock left by
    // the previous scene.
    is_btn_press = false;
      PlayerPrefs.SetInt("is_match_start",1);
if(is_show_admobads)
{
GameObject.Find("AdmobBannerPersistent").SendMessage("ShowBanner");
}
else
{
GameObject.Find("AdmobBannerPersistent").SendMessage("HideBanner");

}
// On first run, seed team indexes 0 and 2 and turn sound on. Only flag_player_no is checked, so
// the other keys are written only at that point.
if(!PlayerPrefs.HasKey("flag_player_no")){
      PlayerPrefs.SetInt("flag_player_no",0);
      PlayerPrefs.SetInt("flag_oplayer_no",2);
      PlayerPrefs.SetInt("sound",1);
    }
    // Both coroutines run on every instance; btn_animtions does nothing unless btn is one of the
    // three submenu buttons.
    StartCoroutine(btn_animtions());
    StartCoroutine(reset());
}
public void play_as_click(){
    if( PlayerPrefs.GetInt("sound")==1)
        as_click.Play();
}
public void Update() {
    //den finger pressed settings.......
      if (Input.touchCount > 0) {
          // Each touch is checked on its own. A touch that begins inside highlights the button and
          // clicks. Any touch that ends restores the normal texture, and it fires the action only
          // if it ends inside.
          for ( int j = 0; j < Input.touchCount; j ++) {
              Touch touch = Input.GetTouch(j);
              if (touch.phase == TouchPhase.Began &&
                  guiTexture.HitTest(touch.position)) {
               guiTexture.texture=selectr_texture;
               play_as_click();
              } 
               if (touch.phase == TouchPhase.Ended) {
                    if(guiTexture.HitTest(touch.position))
                    ActionUp();
                  guiTexture.texture=normal_texture;
               }
          }
      }
      //escappe key down................
      if(btn==Status.Rating){
          if(Input.GetKeyDown(KeyCode.Escape)){
                Application.Quit();
          }
      }
}

/// <summary>
/// On Android these mouse callbacks are skipped, and touches go through Update instead.
/// </summary>
public void OnMouseEnter() {
  if(!IsMobile()){
   guiTexture.texture=selectr_texture;
   play_as_click();
  } 
}
public void OnMouseExit() {
    if(!IsMobile())
  guiTexture.texture=normal_texture;
}
public void OnMouseUp(){
    // Unlike the touch path, a mouse release respects the shared lock, so a second click before
    // the lock clears does nothing.
    if(!is_btn_press)
       if(!IsMobile())
             ActionUp();
}
public void ActionUp(){
switch(btn) {
  // Quick_Match opens the Quickplay scene and calls the extra ad object, while Play_quick_match
  // loads the match scene directly.
  case Status.Quick_Match:
  GameObject.Find("AdmobBannerPersistent").SendMessage("hide_ads");
  PlayerPrefs.SetInt("is_Quickmatch",1);
  is_btn_press=true;
  GameObject.Find("Ads_buddiz").SendMessage("show_ads_f");
  Loaing_window.active=true;
  Application.LoadLevel("Quickplay");
   break;
   
  case Status.Play_quick_match:
   GameObject.Find("AdmobBannerPersistent").SendMessage("hide_ads");

  is_btn_press=true;
   PlayerPrefs.SetInt("is_match_start",1);
   PlayerPrefs.SetInt("is_Quickmatch",1);
  Loaing_window.active=true;
  Application.LoadLevel("Basket_Match");
   break;
  
  // is_Quickmatch 0 marks tournament mode. If no group has been drawn (is_tounament_team_set is
  // 0), load tounament_1; otherwise load tounament_2.
  case Status.Play_tounament:
  GameObject.Find("AdmobBannerPersistent").SendMessage("hide_ads");
  is_btn_press=true;
  PlayerPrefs.SetInt("is_match_start",1);
  Loaing_window.active=true;
  PlayerPrefs.SetInt("is_Quickmatch",0);
  if(PlayerPrefs.GetInt("is_tounament_team_set")==0)
  Application.LoadLevel("tounament_1");
  else
  Application.LoadLevel("tounament_2");
   break;
  
  // Same routing as Play_tounament, plus the extra ad object call.
  case Status.Tournament:
  GameObject.Find("AdmobBannerPersistent").SendMessage("hide_ads");
  is_btn_press=true;
  PlayerPrefs.SetInt("is_Quickmatch",0);
    PlayerPrefs.SetInt("is_match_start",1);
  GameObject.Find("Ads_buddiz").SendMessage("show_ads_f");
  Loaing_window.active=true;
  if(PlayerPrefs.GetInt("is_tounament_team_set")==0)
  Application.LoadLevel("tounament_1");
  else
  Application.LoadLevel("tounament_2");
   break;
   
  case Status.Back:
  GameObject.Find("AdmobBannerPersistent").SendMessage("hide_ads");
  Loaing_window.active=true;
  Application.LoadLevel("mainmenu");
   break;
   
  case Status.New_tounament:
  GameObject.Find("AdmobBannerPersistent").SendMessage("hide_ads");
  is_btn_press=true;
  Loaing_window.active=true;
  Application.LoadLevel("shop_football");
   break;
   
  case Status.Setting:
  GameObject.Find("AdmobBannerPersistent").SendMessage("hide_ads");
is_btn_press=true;
   GameObject.Find("Ads_buddiz").SendMessage("show_ads_f");
  Loaing_window.active=true;
  Application.LoadLevel("setting");
   break;
   
  // Rating and MoreGames open store pages and leave the scene and the lock unchanged.
  case Status.Rating:
  Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.hoopsgame.free");
   break;
  
  case Status.MoreGames:
  Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio+Games");
   break;
  
  // Help opens a window without loading a scene, so the lock stays set and mouse clicks on every
  // button are ignored until a Start runs again.
  case Status.Helps:
    is_btn_press=true;
    Help_window.active=true;
    
   break;
   
   // Sends share_data to the Share_game object and stays on this scene.
   case Status.Share:
  GameObject.Find("Share_game").SendMessage("share_data");
   break;
   
  default:
    break;
  }
}
public IEnumerator btn_animtions(){
  // With sound on, the three swipe sounds play at 0.3, 0.7 and 1.0 seconds after start (0.3, then
  // +0.4, then +0.3).
  if(btn==Status.Quick_Match || btn==Status.Tournament || btn==Status.Setting){
     GameObject.Find("mainmenu/abtn_QuickPlay").animation.Play("in_quickplay");
     GameObject.Find("mainmenu/abtn_tournament").animation.Play("in_tournament");
     GameObject.Find("mainmenu/abtn_setting").animation.Play("in_setting");
if(PlayerPrefs.GetInt("sound")==1){    
yield return new WaitForSeconds(0.3f);
     as_swipe.Play();
yield return new WaitForSeconds(0.4f);
     as_swipe.Play();
yield return new WaitForSeconds(0.3f);
     as_swipe.Play();
}
  }
}
/// <summary>
/// Only Android counts as mobile; on any other platform the mouse callbacks run alongside the touch
/// loop in Update.
/// </summary>
public bool IsMobile(){
            if (Application.platform == RuntimePlatform.Android) {
        return true;
    }
  return false;
}
/// <summary>
/// Second clearing of the shared lock, 0.5 seconds after Start.
/// </summary>
public IEnumerator reset(){
     yield return new WaitForSeconds(0.5f);
  is_btn_press=false;
}

}
