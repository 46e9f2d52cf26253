/*
 * Handles presses on the menu screens by finding the 2D collider under the pointer and acting on
 * that object's name: loading scenes, opening store links or saving the puzzle mode. Mouse clicks
 * are read only in the Windows editor, and the first frame of a touch elsewhere. The stored
 * SelectionMode decides which puzzle scene Play loads.
 */
using UnityEngine;

public class MainMenu :MonoBehaviour {

	RuntimePlatform platform = Application.platform;
	string appUrl = "market://details?id=com.example.birdpuzzle";
	string devUrl = "market://search?q=pub:Example%20Studio";

	void Start () {
		// Stops the device screen from sleeping.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update () {
		if(platform == RuntimePlatform.WindowsEditor){
			if (Input.GetMouseButtonDown (0)) {
				// While Rater.IsRaterDisplayed is true the click is ignored; each branch calls
				// checkTouch again until a name matches.
				if(Rater.IsRaterDisplayed) return;
				else if (checkTouch (Input.mousePosition) == "Play") {
					// A missing SelectionMode counts as 1; 1 loads PuzzleOne and any other value
					// loads PuzzleThree.
					int mode = PlayerPrefs.GetInt("SelectionMode",1);
					if(mode == 1){
						Application.LoadLevel ("PuzzleOne");
					}else{
						Application.LoadLevel("PuzzleThree");
					}
				} else if (checkTouch (Input.mousePosition) == "Rate") {
					Application.OpenURL(appUrl);
				}else if (checkTouch (Input.mousePosition) == "MoreGames") {
					Application.OpenURL(devUrl);
				}else if (checkTouch (Input.mousePosition) == "Home") {
					Application.LoadLevel ("Home");
				} else if (checkTouch (Input.mousePosition) == "Settings") {
					Application.LoadLevel ("Settings");
				} else if (checkTouch (Input.mousePosition) == "Birds") {
					Application.OpenURL ("market://details?id=com.example.animalpuzzle");
				} else if (checkTouch (Input.mousePosition) == "PuzzleOne") {
					// These buttons only store the mode, 1 or 3, for the next Play.
					PlayerPrefs.SetInt("SelectionMode",1);
				} else if (checkTouch (Input.mousePosition) == "PuzzleThree") {
					PlayerPrefs.SetInt("SelectionMode",3);
				}
			}
		}else if(Input.touchCount > 0){
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				if(Rater.IsRaterDisplayed) return; 
				else if (checkTouch (Input.GetTouch(0).position) == "Play") {
					int mode = PlayerPrefs.GetInt("SelectionMode",1);
					if(mode == 1){
						Application.LoadLevel ("PuzzleOne");
					}else{
						Application.LoadLevel("PuzzleThree");
					}
				} else if (checkTouch (Input.GetTouch(0).position) == "Rate") {
					Application.OpenURL(appUrl);
				}else if (checkTouch (Input.GetTouch(0).position) == "MoreGames") {
					Application.OpenURL(devUrl);
				} else if (checkTouch (Input.GetTouch(0).position) == "Home") {
                    // Only the touch path calls AdmobAds.showAds before going to Home or Settings.
                    AdmobAds.showAds();
                    Application.LoadLevel ("Home");
				} else if (checkTouch (Input.GetTouch(0).position) == "Settings") {
                    AdmobAds.showAds();
                    Application.LoadLevel ("Settings");
				} else if (checkTouch (Input.GetTouch(0).position) == "Birds") {
					Application.OpenURL ("market://details?id=com.example.animalpuzzle");
				} else if (checkTouch (Input.GetTouch(0).position) == "PuzzleOne") {
					PlayerPrefs.SetInt("SelectionMode",1);
				} else if (checkTouch (Input.GetTouch(0).position) == "PuzzleThree") {
					PlayerPrefs.SetInt("SelectionMode",3);
				}
			}
		}
	}

	/// <summary>
	/// Converts the screen point to world space, drops z, and returns the name of the GameObject of
	/// a 2D collider there, or an empty string when none is hit.
	/// </summary>
	private string checkTouch(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		Collider2D hitCollider = Physics2D.OverlapPoint(touchPos);
		if(hitCollider)
		{
			return hitCollider.transform.gameObject.name;
		}
		return string.Empty;
	}
	
}
