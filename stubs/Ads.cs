// Stand-ins for the ad and share plug-ins, the components of the objects that the game keeps
// across loads: each prints what it would show.
using System;
using UnityEngine;

public class AdmobBannerPersistent : MonoBehaviour {
    public void ShowBanner() { Console.WriteLine("banner shown"); }
    public void HideBanner() { Console.WriteLine("banner hidden"); }
    public void show_ads() { ShowBanner(); }
    public void hide_ads() { HideBanner(); }
}

public class Ads_buddiz : MonoBehaviour {
    public void show_ads_f() { Console.WriteLine("interstitial ad shown"); }
}

public class Share_game : MonoBehaviour {
    public void share_data() { Console.WriteLine("game shared"); }
}
