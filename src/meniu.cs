/*
 * Scales the Quad object to the main camera's orthographic size on start.
 */
using UnityEngine;

public class meniu : MonoBehaviour {
	void Start () {
GameObject.Find("Quad").transform.localScale = new Vector3(Camera.main.orthographicSize, Camera.main.orthographicSize, 0);
	}
	void Update () {
	}
}
