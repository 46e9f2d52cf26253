/*
 * Escape loads the Home scene; Escape while Home is the loaded scene quits the application.
 */
using UnityEngine;

public class ExitScript :MonoBehaviour {
	
	void Start () {
	}
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("Home");

		}
		if(Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevelName == "Home"){
			Application.Quit();
		}
	}
}
