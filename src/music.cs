/*
 * Starts or stops this object's AudioSource at Start from the stored sound flag, where 1 means on.
 */
using UnityEngine;

[System.Serializable]
public class music : MonoBehaviour {


public void Start () {
musiconoff();

}

public void Update () {

}


public void musiconoff() {

    if( PlayerPrefs.GetInt("sound")==1){
    
        audio.Play();
    
    }
    else{
        audio.Stop();
    }


}
}
