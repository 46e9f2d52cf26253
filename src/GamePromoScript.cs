/*
 * Copies four link strings from text assets under Resources/GamePromo into PlayerPrefs at start.
 * It then opens the matching link when the player clicks or taps a 2D collider named Game1 to
 * Game4. Update uses the mouse in the Windows editor and the first touch's Began phase elsewhere.
 * checkTouch turns the screen point into the name of the collider under it.
 */
using UnityEngine;

public class GamePromoScript : MonoBehaviour 
{
    RuntimePlatform platform = Application.platform;

    // Use this for initialization
    void Start () 
    {
        // Each asset must exist as a TextAsset, or reading .text below throws. The keys Game1URL
        // to Game4URL are rewritten on every start.
        TextAsset game1 = Resources.Load("GamePromo/Game1") as TextAsset;
        TextAsset game2 = Resources.Load("GamePromo/Game2") as TextAsset;
        TextAsset game3 = Resources.Load("GamePromo/Game3") as TextAsset;
        TextAsset game4 = Resources.Load("GamePromo/Game4") as TextAsset;
        PlayerPrefs.SetString("Game1URL",game1.text);
        PlayerPrefs.SetString("Game2URL",game2.text);
        PlayerPrefs.SetString("Game3URL",game3.text);
        PlayerPrefs.SetString("Game4URL",game4.text);
    }

    // Update is called once per frame
    void Update () {
        if (platform == RuntimePlatform.WindowsEditor) 
        {
            if (Input.GetMouseButtonDown(0))
            {
                // checkTouch runs again for each branch. A miss returns an empty name, which
                // matches none of the four and opens nothing.
                if(checkTouch(Input.mousePosition)=="Game1")
                {
                    Application.OpenURL (PlayerPrefs.GetString ("Game1URL", string.Empty));
                }
                else if(checkTouch(Input.mousePosition)=="Game2")
                {
                    Application.OpenURL (PlayerPrefs.GetString ("Game2URL", string.Empty));
                }
                else if(checkTouch(Input.mousePosition)=="Game3")
                {
                    Application.OpenURL (PlayerPrefs.GetString ("Game3URL", string.Empty));
                }
                else if(checkTouch(Input.mousePosition)=="Game4")
                {
                    Application.OpenURL (PlayerPrefs.GetString ("Game4URL", string.Empty));
                }

            }

        }
        else if (Input.touchCount > 0)
        {
            // Only the Began phase counts, so a held or moving finger opens a link at most once
            // per touch.
            if (Input.GetTouch (0).phase == TouchPhase.Began)
            {
                if(checkTouch(Input.GetTouch(0).position)=="Game1")
                {
                    Application.OpenURL (PlayerPrefs.GetString ("Game1URL", string.Empty));
                }
                else if(checkTouch(Input.GetTouch(0).position)=="Game2")
                {
                    Application.OpenURL (PlayerPrefs.GetString ("Game2URL", string.Empty));
                }
                else if(checkTouch(Input.GetTouch(0).position)=="Game3")
                {
                    Application.OpenURL (PlayerPrefs.GetString ("Game3URL", string.Empty));
                }
                else if(checkTouch(Input.GetTouch(0).position)=="Game4")
                {
                    Application.OpenURL (PlayerPrefs.GetString ("Game4URL", string.Empty));
                }
            }
        }
    }

    /// <summary>
    /// Only the x and y of the world point are used, so the camera's depth has no effect on the hit
    /// test.
    /// </summary>
    string checkTouch(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        // OverlapPoint sees only 2D colliders and returns a single one, so where buttons overlap
        // just one name comes back.
        Collider2D hit = Physics2D.OverlapPoint(touchPos);
        if (hit)
        {
            return hit.transform.gameObject.name;
        }
        return string.Empty;
    }
}
