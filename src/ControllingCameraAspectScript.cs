/*
 * Centres a 16:9 viewport in the window once at Start, with bars top and bottom on narrower
 * screens and at the sides on wider ones.
 */
using UnityEngine;

public class ControllingCameraAspectScript :MonoBehaviour {

	void Start () {
		float targetAspect = 16.0f / 9.0f;
		float windowAspect = (float)Screen.width / (float)Screen.height;
		// A 4:3 window gives 0.75: height 0.75 and y 0.125.
		float scaleHeight = windowAspect / targetAspect;
		Camera camera = GetComponent<Camera>();
		
		if (scaleHeight < 1.0f)  
		{  
			Rect rect = camera.rect;
			
			rect.width = 1.0f;
			rect.height = scaleHeight;
			rect.x = 0;
			rect.y = (1.0f - scaleHeight) / 2.0f;
			
			camera.rect = rect;
		}
		else
		{
			float scalewidth = 1.0f / scaleHeight;
			
			Rect rect = camera.rect;
			
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;
			
			camera.rect = rect;
		}
	}
}
