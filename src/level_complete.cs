/*
 * Handles input on the level-complete screen. Escape returns to scene 1 with menu music. A click
 * is raycast into the scene, and the collider it hits, Retry or Next, decides what happens. Retry
 * reloads the current scene. Next either copies the following level's settings from PlayerPrefs
 * and reloads, or sets NEXT and steps back one scene index. Music and button sounds play only when
 * the MUZICA and SUNETE prefs equal 1.
 */
using UnityEngine;

public class level_complete : MonoBehaviour {
	
	public AudioClip sunet_buton;
	public RaycastHit hit;
	public Ray ray;
	public AudioClip ambianta_meniu;
	public AudioClip ambianta_joc;


	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)){
			if (PlayerPrefs.GetInt("MUZICA") == 1){GameObject.Find("Ambianta").audio.clip = ambianta_meniu;
			GameObject.Find("Ambianta").audio.Play();}
			// The banner message is sent only when an Admob object exists, so scenes without one
			// still return to the menu.
			if(GameObject.Find("Admob")) GameObject.Find("Admob").SendMessage("HideBanner");
			Application.LoadLevel(1);}
	if(Input.GetMouseButtonDown(0)) { 
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray,out hit)){
			if(hit.collider.name.Equals("Retry")){	
				if (PlayerPrefs.GetInt("SUNETE") == 1)AudioSource.PlayClipAtPoint(sunet_buton,new Vector3(0,0,0));
				if (PlayerPrefs.GetInt("MUZICA") == 1){GameObject.Find("Ambianta").audio.clip = ambianta_joc;
				GameObject.Find("Ambianta").audio.Play();}
				Application.LoadLevel(Application.loadedLevel);}
			if(hit.collider.name.Equals("Next")){
				if (PlayerPrefs.GetInt("SUNETE") == 1)AudioSource.PlayClipAtPoint(sunet_buton,new Vector3(0,0,0));
				if (PlayerPrefs.GetInt("MUZICA") == 1){GameObject.Find("Ambianta").audio.clip = ambianta_joc;
				GameObject.Find("Ambianta").audio.Play();}
				// For SCENARIU 2 and NIVEL 5 this tests key S2N6. If that key is absent, NEXT is
				// set to 1 and the scene one index lower is loaded.
				if(!PlayerPrefs.HasKey("S"+PlayerPrefs.GetInt("SCENARIU")+"N"+(PlayerPrefs.GetInt("NIVEL")+1)))
				{PlayerPrefs.SetInt("NEXT",1);
					PlayerPrefs.Save();
					Application.LoadLevel(Application.loadedLevel - 1);}
				else
				{
					string path;
					path = "S"+PlayerPrefs.GetInt("SCENARIU")+"N"+(PlayerPrefs.GetInt("NIVEL")+1);
					PlayerPrefs.SetString("OBIECTIV",PlayerPrefs.GetString(path+"OBIECTIV"));
					PlayerPrefs.SetInt("COS",PlayerPrefs.GetInt(path+"COS"));
					PlayerPrefs.SetInt("MISCARI",PlayerPrefs.GetInt(path+"MISCARI"));
					PlayerPrefs.SetInt("TIMP",PlayerPrefs.GetInt(path+"TIMP"));
					PlayerPrefs.SetInt("SCOR",PlayerPrefs.GetInt(path+"SCOR"));
					PlayerPrefs.SetInt("WEEDS",PlayerPrefs.GetInt(path+"WEEDS"));
					PlayerPrefs.SetInt("INALTIME",PlayerPrefs.GetInt(path+"INALTIME"));
					PlayerPrefs.SetInt("LATIME",PlayerPrefs.GetInt(path+"LATIME"));
					PlayerPrefs.SetInt("NIVEL",PlayerPrefs.GetInt("NIVEL")+1);
					PlayerPrefs.Save();
					Application.LoadLevel(Application.loadedLevel);}}
}}}
}
