/*
 * Loads the mainmenu scene at Start and shows nothing itself.
 */
using UnityEngine;
 
[System.Serializable]
public class splash : MonoBehaviour {


public void Start () {
 Application.LoadLevel("mainmenu");
}

public void Update () {

}
}
