/*
 * Raises the stored NIVEL by one on start while it is below 35.
 */
using UnityEngine;

public class next : MonoBehaviour {

void Start () {
		print("da");
		if(PlayerPrefs.GetInt("NIVEL")<35){
		PlayerPrefs.SetInt("NIVEL",PlayerPrefs.GetInt("NIVEL")+1);
		PlayerPrefs.Save();}
}

void Update () {
}
}
