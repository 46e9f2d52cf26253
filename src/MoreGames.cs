/*
 * Opens a store page when the player presses one of four named objects on this screen. In the
 * Windows editor a mouse click opens an https link; on other platforms the first frame of a touch
 * opens the matching market link instead.
 */
using UnityEngine;

public class MoreGames :MonoBehaviour {
	
	void Start () {
	}

	RuntimePlatform platform = Application.platform;

	void Update () {
		if(platform == RuntimePlatform.WindowsEditor){
			if (Input.GetMouseButtonDown (0)) {
				// checkTouch runs again for each branch until one name matches; an empty name
				// matches none.
				if(checkTouch (Input.mousePosition) == "KidsMaths"){
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.mathgame");
				}else if(checkTouch (Input.mousePosition) == "LearnVehiclesForKids"){
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.vehicles");
				}else if(checkTouch (Input.mousePosition) == "123Numbers"){
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.numbers");
				}else if(checkTouch (Input.mousePosition) == "Fruits"){
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fruitsvegetables");
				}
			}
		}else if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				if(checkTouch(Input.GetTouch(0).position) == "KidsMaths"){
					Application.OpenURL("market://details?id=com.example.mathgame");
				}else if(checkTouch(Input.GetTouch(0).position) == "LearnVehiclesForKids"){
					Application.OpenURL("market://details?id=com.example.vehicles");
				}else if(checkTouch(Input.GetTouch(0).position) == "123Numbers"){
					Application.OpenURL("market://details?id=com.example.numbers");
				}else if(checkTouch (Input.GetTouch(0).position) == "Fruits"){
					Application.OpenURL("market://details?id=com.example.fruitsvegetables");
				}
			}
		}
	}
	/// <summary>
	/// Returns the name of the GameObject of a 2D collider at the pointer's world x and y, or an
	/// empty string when nothing is there.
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
