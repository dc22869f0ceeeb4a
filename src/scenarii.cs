/*
 * Runs a scenario-selection screen. Escape loads scene 1. Clicking a numbered collider stores that
 * number under SCENARIU and loads scene 3. The Next_scenario and Previous buttons slide between
 * the pages in Scenarii, and scenariu_selectat indexes the page shown. Both buttons are hidden
 * during a slide, and the coroutines restore them when it ends. Button sounds play only when
 * SUNETE is 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scenarii : MonoBehaviour {
	public AudioClip sunet_buton;
	public RaycastHit hit;
	public Ray ray;
	public GameObject Next_scenario;
	public int scenariu_selectat;
	public GameObject Previous;
	public GameObject[] Scenarii;

	public virtual void  Start (){
		if (PlayerPrefs.GetInt("S1N34")==2)
			Next_scenario.SetActive(true);
	}
	
	public virtual void  Update (){
		if(Input.GetKeyDown(KeyCode.Escape)){
			if (PlayerPrefs.GetInt("SUNETE")==1)
				AudioSource.PlayClipAtPoint(sunet_buton, new Vector3 (0,0,0));	
			Application.LoadLevel(1);
		}

		if (Input.GetMouseButtonDown(0)){
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
				if(!hit.collider.name.Equals("Next_scenario") && !hit.collider.name.Equals("Previous")){
					if (PlayerPrefs.GetInt("SUNETE")==1)
						AudioSource.PlayClipAtPoint(sunet_buton, new Vector3 (0,0,0));			
					// Any hit collider other than the two buttons has its name parsed as an
					// integer, so a non-numeric name throws.
					PlayerPrefs.SetInt("SCENARIU",int.Parse(hit.collider.name));
					PlayerPrefs.Save();
					Application.LoadLevel(3);
				}else if(hit.collider.name.Equals("Next_scenario")){
					Next_scenario.SetActive(false);
					Previous.SetActive(false);
					if (PlayerPrefs.GetInt("SUNETE")==1)
						AudioSource.PlayClipAtPoint(sunet_buton, new Vector3 (0,0,0));	
					Scenarii[scenariu_selectat+1].SetActive(true);
				
					// The pages are taken before the index changes, so obj1 is the outgoing page
					// and obj2 the incoming one.
					StartCoroutine(next(Scenarii[scenariu_selectat],Scenarii[scenariu_selectat+1]));
					scenariu_selectat++;
				}else if(hit.collider.name.Equals("Previous")){
					Previous.SetActive(false);
					Next_scenario.SetActive(false);
					if (PlayerPrefs.GetInt("SUNETE")==1)
						AudioSource.PlayClipAtPoint(sunet_buton, new Vector3 (0,0,0));	
					Scenarii[scenariu_selectat-1].SetActive(true);				
					StartCoroutine(previous(Scenarii[scenariu_selectat],Scenarii[scenariu_selectat-1]));
					scenariu_selectat--;
				}
		}
	}
	
	
	public virtual IEnumerator next ( GameObject obj1 ,   GameObject obj2  ){
		// Both pages shift 0.2 left every 0.01 seconds until the outgoing one reaches x -6 or
		// less. Starting from x 0, that takes about 30 steps.
		while(obj1.transform.position.x>-6){
			yield return new WaitForSeconds(0.01f);
			Vector3 position1 = obj1.transform.position;
			position1.x = obj1.transform.position.x-0.2f;
			obj1.transform.position= position1;
			Vector3 position2 = obj2.transform.position;
			position2.x = obj2.transform.position.x-0.2f;
			obj2.transform.position= position2;
		}
		Previous.SetActive(true);
		// The index was already incremented when this runs, so the key uses the new index plus 2.
		if(PlayerPrefs.HasKey("S"+(scenariu_selectat+2)+"N0")){
			Next_scenario.SetActive(true);
		}else{
			Next_scenario.SetActive(false);
		}
		obj1.SetActive(false);
	}
	
	public virtual IEnumerator previous ( GameObject obj1 ,   GameObject obj2  ){
		while(obj1.transform.position.x<6){
			yield return new WaitForSeconds(0.01f);
			Vector3 position1 = obj1.transform.position;
			position1.x = obj1.transform.position.x+0.2f;
			obj1.transform.position= position1;
			Vector3 position2 = obj2.transform.position;
			position2.x = obj2.transform.position.x+0.2f;
			obj2.transform.position= position2;
		}
		// Previous comes back only while a page exists before the new one, that is, when the index
		// is above 0.
		if(scenariu_selectat>0)
			Previous.SetActive(true);
		obj1.SetActive(false);
		Next_scenario.SetActive(true);
	}
	
}
