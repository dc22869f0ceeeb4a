/*
 * Runs when a level is won. It marks the current level key S{SCENARIU}N{NIVEL} as 2, then a
 * coroutine animates the level's marker object and loads another scene. Below NIVEL 34 it also
 * unlocks the next level, advances NIVEL and moves forward one scene index. Otherwise it plays the
 * final animation and goes back one index. PlayerPrefs.Save runs after either coroutine starts.
 */
using UnityEngine;
using System.Collections;

public class next_nivel : MonoBehaviour {

public GameObject Animatie;
public Texture2D img_cos_plin;
public AudioClip sunet_woosh;
public int nivel_urmator;
public AudioClip ambianta_meniu;
public AudioClip sunet_stelute;

void Start () {
	GameObject.Find("Ambianta").audio.Stop();
	if(PlayerPrefs.GetInt("NIVEL")<34){
		PlayerPrefs.SetInt("S"+ PlayerPrefs.GetInt("SCENARIU") +"N"+ PlayerPrefs.GetInt("NIVEL"),2);
		nivel_urmator = PlayerPrefs.GetInt("S"+ PlayerPrefs.GetInt("SCENARIU") +"N"+ (PlayerPrefs.GetInt("NIVEL")+1));
		// A stored value of 2 is kept. Only 0, which GetInt also returns for a missing key, is
		// raised to 1.
		if(nivel_urmator == 0) PlayerPrefs.SetInt("S"+ PlayerPrefs.GetInt("SCENARIU") +"N"+ (PlayerPrefs.GetInt("NIVEL")+1),1);
		// NIVEL is raised before StartCoroutine, because the coroutine body runs at once up to its
		// first yield and reads the new value.
		PlayerPrefs.SetInt("NIVEL",PlayerPrefs.GetInt("NIVEL")+1);
		PlayerPrefs.SetInt("NEXT",0);
		StartCoroutine("next_level");}
		else{
		PlayerPrefs.SetInt("S"+ PlayerPrefs.GetInt("SCENARIU") +"N"+ PlayerPrefs.GetInt("NIVEL"),2);
		StartCoroutine("last_level");}
		PlayerPrefs.Save();
}
IEnumerator next_level ()
{
    // play the animation:
    var vec = new Vector3();
	GameObject Obj;
	Obj = GameObject.Find(PlayerPrefs.GetInt("NIVEL").ToString());
	vec = Obj.transform.position;
	Animatie.transform.position = new Vector3 (vec.x , vec.y , -5);
	yield return new WaitForSeconds(1);
	if (PlayerPrefs.GetInt("SUNETE") == 1)audio.PlayOneShot(sunet_stelute);
	Animatie.SetActive(true);
	Obj.renderer.material.SetTexture("_MainTex",(img_cos_plin));
	yield return new WaitForSeconds(1);
	if (PlayerPrefs.GetInt("SUNETE") == 1) audio.PlayOneShot(sunet_woosh);
	// With NIVEL 5 at Start, this point is reached with NIVEL 6. Object 6 has received the full
	// texture, and object 7 is tinted grey here.
	Obj = GameObject.Find((PlayerPrefs.GetInt("NIVEL")+1).ToString());
	Obj.renderer.material.SetColor("_Color", new Color(140.0f/255.0f , 140.0f/255.0f , 140.0f/255.0f ,255.0f/255.0f));
	yield return new WaitForSeconds(1);
	if(PlayerPrefs.GetInt("MUZICA") != 0) GameObject.Find("Ambianta").audio.Play();
	Application.LoadLevel(Application.loadedLevel + 1);
	
}
IEnumerator last_level ()
{
    // play the animation:
    var vec = new Vector3();
	GameObject Obj;
	yield return new WaitForSeconds(1);
	if (PlayerPrefs.GetInt("SUNETE") == 1)audio.PlayOneShot(sunet_stelute);
	Obj = GameObject.Find((PlayerPrefs.GetInt("NIVEL")+1).ToString());
	vec = Obj.transform.position;
	Animatie.transform.position = new Vector3 (vec.x , vec.y , -5);
	Animatie.SetActive(true);
	Obj.renderer.material.SetTexture("_MainTex",(img_cos_plin));
	yield return new WaitForSeconds(1);
	if(PlayerPrefs.GetInt("MUZICA") != 0){GameObject.Find("Ambianta").audio.clip = ambianta_meniu;
		GameObject.Find("Ambianta").audio.Play();}
	Application.LoadLevel(Application.loadedLevel - 1);
	
}

}
