/*
 * Both Start and Update are empty, so attaching this component adds no behavior.
 */
using UnityEngine;

[System.Serializable]
public class tounament_set : MonoBehaviour {


public void Start () {
}

public void Update () {
	
}
}
