/*
 * Handles input on the level-failed screen. Escape, or a click on the Quit collider, hides the
 * banner when an Admob object exists and loads scene 1 with menu music. A click on Retry reloads
 * the current scene with game music.
 */
using UnityEngine;

public class level_failed : MonoBehaviour {

	public AudioClip sunet_buton;
	public RaycastHit hit;
	public Ray ray;
	public AudioClip ambianta_meniu;
	public AudioClip ambianta_joc;
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)){
			// The clip is swapped only when MUZICA equals 1 and an Ambianta object exists, so a
			// missing object skips the music change instead of failing before the scene load.
			if (PlayerPrefs.GetInt("MUZICA") == 1) if(GameObject.Find("Ambianta")){GameObject.Find("Ambianta").audio.clip = ambianta_meniu;
			GameObject.Find("Ambianta").audio.Play();}
			if(GameObject.Find("Admob")) GameObject.Find("Admob").SendMessage("HideBanner");
			Application.LoadLevel(1);}
	if(Input.GetMouseButtonDown(0)) { 
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray,out hit)){
			if(hit.collider.name.Equals("Retry")){
				if (PlayerPrefs.GetInt("SUNETE") == 1)AudioSource.PlayClipAtPoint(sunet_buton,new Vector3(0,0,0));
				if (PlayerPrefs.GetInt("MUZICA") == 1) if(GameObject.Find("Ambianta")){GameObject.Find("Ambianta").audio.clip = ambianta_joc;
				GameObject.Find("Ambianta").audio.Play();}
				Application.LoadLevel(Application.loadedLevel);}
			if(hit.collider.name.Equals("Quit")){
				if (PlayerPrefs.GetInt("SUNETE") == 1)AudioSource.PlayClipAtPoint(sunet_buton,new Vector3(0,0,0));
				if(GameObject.Find("Admob")) GameObject.Find("Admob").SendMessage("HideBanner");
				if (PlayerPrefs.GetInt("MUZICA") == 1) if(GameObject.Find("Ambianta")){GameObject.Find("Ambianta").audio.clip = ambianta_meniu;
				GameObject.Find("Ambianta").audio.Play();}
				Application.LoadLevel(1);}
}}}
}
