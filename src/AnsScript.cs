/*
 * Lets the player drag a tagged object onto one of three fixed world positions. It raises OnMatch
 * when the object reaches the target chosen by AnsOfObject, and NotMatch when it reaches another
 * target or leaves the play area. Update reads the mouse in the Windows editor and the first touch
 * on every other platform. Both paths raycast to pick up a "Draggable" collider, move it under the
 * pointer and test the pointer against the three targets. Match and AnsOfObject are static, so all
 * instances share them. Match stays true after a correct drop until something sets it back to
 * false.
 */
using UnityEngine;

public class AnsScript : MonoBehaviour
{

    /// <summary>
    /// Set on a correct drop. While it is true, correct drops still snap into place but raise no
    /// further OnMatch, and the touch-release check skips the wrong-drop reset.
    /// </summary>
    public static bool Match; //= false;

    public delegate void OnMatchEvent();

    /// <summary>
    /// Raised once when a correct drop is made while Match is false.
    /// </summary>
    public event OnMatchEvent OnMatch;

    public delegate void NotMatchEvent();

    /// <summary>
    /// Raised when the object reaches a wrong target or leaves the bounds. On touch, it is also
    /// raised when the finger is released before a match.
    /// </summary>
    public event OnMatchEvent NotMatch;

    /// <summary>
    /// Depth from the camera to the grabbed object, captured at grab time and used as the z for
    /// ScreenToWorldPoint, so the object moves on its own plane.
    /// </summary>
    float dist = 0;
    bool dragging = false;
    bool dragFinished = true;
    /// <summary>
    /// Gap between the object and the pointer at grab time. It is added back each frame so the
    /// object does not jump to centre on the pointer.
    /// </summary>
    Vector3 offset;

    Transform toDrag;
    /// <summary>
    /// Selects the correct target: 1, 2 or 3 for answareVector1 to answareVector3. Any other value
    /// makes every target a wrong drop.
    /// </summary>
    public static int AnsOfObject = 1;
    /// <summary>
    /// The three target points, set in Start. They are compared with the pointer's world point
    /// while dragging.
    /// </summary>
    Vector3 answareVector1;
    Vector3 answareVector2;
    Vector3 answareVector3;

    private static AnsScript instance;
    
    private AnsScript() { }
    
    /// <summary>
    /// Finds the first AnsScript in the scene on first use and caches it. Returns null if none
    /// exists.
    /// </summary>
    public static AnsScript Instance {	get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(AnsScript)) as AnsScript;
			}
			return instance;
		}
    }
/// <summary>
/// Read once when the component is created. Only WindowsEditor takes the mouse path; every other
/// platform takes the touch path.
/// </summary>
RuntimePlatform platform = Application.platform;
    void Start()
    {
        answareVector1 = new Vector3(-0.86f, 2.15f, -1.0f);
        answareVector2 = new Vector3(4.92f, 1.47f, -1.0f);
        answareVector3 = new Vector3(0.92f, -1.88f, -1.0f);
    }

    void Update()
    {
        if (dragFinished)
        {
            if (platform == RuntimePlatform.WindowsEditor) 
            {
                if (Input.GetMouseButtonDown(0))
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.tag == "Draggable")
                        {
                            toDrag = hit.transform;
                            dist = hit.transform.position.z - Camera.main.transform.position.z;
                            Vector3 v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist);
                            v3 = Camera.main.ScreenToWorldPoint(v3);
                            offset = toDrag.position - v3;
                            dragging = true;
                        }
                    }

                }
                if (Input.GetMouseButton(0) && dragging)
                {

                    Vector3 v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist);
                    v3 = Camera.main.ScreenToWorldPoint(v3);
                    toDrag.position = v3 + offset;

                    // The test uses the pointer point v3, not the object, and all three axes
                    // count. SqrMagnitude below 1.8 means within about 1.34 units. For example,
                    // with equal z, a pointer at (0, 2.5) gives 0.74 + 0.12 = 0.86 from target 1
                    // and counts as a hit.
                    if (Vector3.SqrMagnitude(v3 - answareVector1) < 1.8f)
                    {
                        if (AnsOfObject == 1)
                        {
                            toDrag.position = answareVector1;
                            if(!Match)
                            {
                                Match = true;
                                // Match is set before OnMatch is raised, so later frames over the
                                // same target do not raise it again.
                                OnMatch ();

                                toDrag.position = new Vector3(-0.86f, 2.15f, -1.0f);
                                dragging = false;
                            }
                        }
                        else
                        {
                            // Sends the object to the shared return point used by every wrong or
                            // out-of-bounds drop, and ends the drag.
                            toDrag.position = new Vector3(-4.69f, -1.69f, -2.0f);
                            dragging = false;
                            NotMatch();
                        }

                    }

                    if (Vector3.SqrMagnitude(v3 - answareVector2) < 1.8f)
                    {
                        if (AnsOfObject == 2)
                        {
                            toDrag.position = answareVector2;
                            if(!Match)
                            {
                                Match = true;
                                OnMatch ();

                                toDrag.position = new Vector3(4.92f, 1.47f, -1.0f);
                                dragging = false;
                            }
                        }
                        else
                        {
                            toDrag.position = new Vector3(-4.69f, -1.69f, -2.0f);
                            dragging = false;
                            NotMatch();
                        }

                    }


                    // Only this third test carries the else-if bounds check. The out-of-bounds
                    // reset therefore runs only when the pointer is not near target 3, and it
                    // tests the object's position against x within ±7 and y within ±3.2.
                    if (Vector3.SqrMagnitude(v3 - answareVector3) < 1.8f)
                    {
                        if (AnsOfObject == 3)
                        {
                            toDrag.position = answareVector3;
                            if(!Match)
                            {
                                Match = true;
                                OnMatch ();

                                toDrag.position = new Vector3(0.92f, -1.88f, -1.0f);
                                dragging = false;
                            }
                        }
                        else
                        {
                            toDrag.position = new Vector3(-4.69f, -1.69f, -2.0f);
                            dragging = false;
                            NotMatch();
                        }

                    }
                    else if (toDrag.position.x < -7.0f || toDrag.position.x > 7.0f || toDrag.position.y < -3.20f || toDrag.position.y > 3.20f)
                    {
                        toDrag.position = new Vector3(-4.69f, -1.69f, -2.0f);
                        dragging = false;
                        NotMatch();
                    }
                }

                // Releasing the mouse only ends the drag and leaves the object where it is. Unlike
                // the touch path, it raises no NotMatch.
                if (Input.GetMouseButtonUp(0))
                {
                    dragging = false;
                }
            }
			else if (Input.touchCount > 0)
			{
				// Stationary also re-runs the raycast, so a finger held still re-grabs the object
				// and recomputes depth and offset each frame.
				if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary)
				{
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
					if (Physics.Raycast(ray, out hit))
					{
						if (hit.collider.tag == "Draggable")
						{
							toDrag = hit.transform;
							dist = hit.transform.position.z - Camera.main.transform.position.z;
							Vector3 v3 = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, dist);
							v3 = Camera.main.ScreenToWorldPoint(v3);
							offset = toDrag.position - v3;
							dragging = true;
						}
					}
				}
				if(dragging)
				{
					// The object follows the finger only on Moved frames. The target and bounds
					// tests run only then too.
					if (Input.GetTouch(0).phase == TouchPhase.Moved)
					{

						Vector3 v3 = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, dist);
						v3 = Camera.main.ScreenToWorldPoint(v3);
						toDrag.position = v3 + offset;

						if (Vector3.SqrMagnitude(v3 - answareVector1) < 1.8f)
						{
							if (AnsOfObject == 1)
							{
								toDrag.position = answareVector1;
								if(!Match)
								{
									Match = true;
									OnMatch ();

									toDrag.position = new Vector3(-0.86f, 2.15f, -1.0f);
									dragging = false;
								}
							}
							else
							{
								toDrag.position = new Vector3(-4.69f, -1.69f, -2.0f);
								dragFinished = true;
								dragging = false;
								NotMatch();
							}

						}

						if (Vector3.SqrMagnitude(v3 - answareVector2) < 1.8f)
						{
							if (AnsOfObject == 2)
							{
								toDrag.position = answareVector2;
								if(!Match)
								{
									Match = true;
									OnMatch ();

									toDrag.position = new Vector3(4.92f, 1.47f, -1.0f);
									dragging = false;
								}
							}
							else
							{
								toDrag.position = new Vector3(-4.69f, -1.69f, -2.0f);
								dragFinished = true;
								dragging = false;
								NotMatch();
							}

						}


						if (Vector3.SqrMagnitude(v3 - answareVector3) < 1.8f)
						{
							if (AnsOfObject == 3)
							{
								toDrag.position = answareVector3;
								if(!Match)
								{
									Match = true;
									OnMatch ();

									toDrag.position = new Vector3(0.92f, -1.88f, -1.0f);
									dragging = false;
								}
							}
							else
							{
								toDrag.position = new Vector3(-4.69f, -1.69f, -2.0f);
								dragFinished = true;
								dragging = false;
								NotMatch();
							}

						}
						else if (toDrag.position.x < -7.0f || toDrag.position.x > 7.0f || toDrag.position.y < -3.20f || toDrag.position.y > 3.20f)
						{
							toDrag.position = new Vector3(-4.69f, -1.69f, -2.0f);
							dragging = false;
							NotMatch();
						}
					}
				}
				if(dragging)
				{
					// If the finger is lifted or cancelled before any match, the object is sent
					// back and NotMatch is raised. After a match, the drag just ends.
					if (Input.GetTouch(0).phase == TouchPhase.Ended ||
						Input.GetTouch(0).phase == TouchPhase.Canceled)
					{
						if (!Match)
						{
							toDrag.position = new Vector3(-4.69f, -1.69f, -2.0f);
							dragging = false;
							NotMatch();
						}

						dragging = false;
					}
				}
			}
        }

    }
}
