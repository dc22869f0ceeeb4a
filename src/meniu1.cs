/*
 * Drives the main menu. On start it resets the NEXT and NIVEL prefs, deletes BONUS and shows the
 * music and sound toggles in their stored state. Each click is raycast to a named collider that
 * starts scene 2, flips a toggle or opens a link. Escape quits.
 */
using UnityEngine;

public class meniu1 : MonoBehaviour
{
public AudioClip sunet_buton;
public RaycastHit hit;
public Ray ray;
public Texture2D img_muzica_on;
public Texture2D img_muzica_off;
public Texture2D img_sunete_on;
public Texture2D img_sunete_off;
public GameObject Ambianta;
void Start(){
Ambianta = GameObject.Find("Ambianta");
PlayerPrefs.SetInt("NEXT",0);
PlayerPrefs.SetInt("NIVEL",0);
PlayerPrefs.DeleteKey("BONUS");
PlayerPrefs.Save();
// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run both toggles show their off
// images.
if(PlayerPrefs.GetInt("MUZICA") == 0) GameObject.Find("Muzica").renderer.material.SetTexture("_MainTex",img_muzica_off);
if(PlayerPrefs.GetInt("SUNETE") == 0) GameObject.Find("Sunete").renderer.material.SetTexture("_MainTex",img_sunete_off);
}
void Update()
{
	if(Input.GetMouseButtonDown(0)) { 
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray,out hit)){
			if(hit.collider.name.Equals("Play")){
				if (PlayerPrefs.GetInt("SUNETE") == 1)AudioSource.PlayClipAtPoint(sunet_buton,new Vector3(0,0,0));
					Application.LoadLevel(2);					
			}
			if(hit.collider.name.Equals("Muzica")){
				// Any value other than 1, including a missing key, switches music on. The Ambianta
				// reference cached in Start is then stopped or played to match.
				if(PlayerPrefs.GetInt("MUZICA") == 1){
				PlayerPrefs.SetInt("MUZICA",0);
				PlayerPrefs.Save();
				hit.collider.gameObject.renderer.material.SetTexture("_MainTex",img_muzica_off);
				Ambianta.audio.Stop();}
				else{
				PlayerPrefs.SetInt("MUZICA",1);
				PlayerPrefs.Save();
				hit.collider.gameObject.renderer.material.SetTexture("_MainTex",img_muzica_on);
				Ambianta.audio.Play();}}
			if(hit.collider.name.Equals("Sunete")){
				if(PlayerPrefs.GetInt("SUNETE") == 1){
				PlayerPrefs.SetInt("SUNETE",0);
				PlayerPrefs.Save();
				hit.collider.gameObject.renderer.material.SetTexture("_MainTex",img_sunete_off);}
				else{
				PlayerPrefs.SetInt("SUNETE",1);
				PlayerPrefs.Save();
				hit.collider.gameObject.renderer.material.SetTexture("_MainTex",img_sunete_on);}}
			if(hit.collider.name.Equals("Like")){
				Application.OpenURL("https://social.example/pages/sample-studio");}
				
}}
	if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();}
}
}
