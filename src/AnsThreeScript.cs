/*
 * Lets the player drag one of three tagged pieces onto one of three answer slots in a row at y 2,
 * and reports whether the drop matched. When a piece is picked, getAnsNumber finds which answer
 * sprite shares its sprite name, which gives the slot column in AnsOfObject, and dragable records
 * which piece was picked. On each frame of the drag, Update moves the piece with the pointer. It
 * snaps the piece into its slot and raises OnMatch once when the pointer comes close enough, or
 * sends it back to its start row when it leaves the play area. Mouse input is read only in the
 * Windows editor, and touch input everywhere else.
 */
using UnityEngine;

public class AnsThreeScript : MonoBehaviour {

	public delegate void OnMatchEvent();
	public event OnMatchEvent OnMatch;

	/// <summary>
	/// NotMatch is raised when the mouse button is released, or a touch drag ends, while Match is
	/// false.
	/// </summary>
	public delegate void NotMatchEvent();
	public event NotMatchEvent NotMatch;

	public GameObject AnsOne;
	public GameObject AnsTwo;
	public GameObject AnsThree;

	public GameObject QueOne;
	public GameObject QueTwo;
	public GameObject QueThree;

	//Not used, but required if Singleton is to be used
	AnsThreeScript()
	{
	}

	/// <summary>
	/// Static, so one flag is shared by every instance and any other code; while it is true no
	/// further OnMatch is raised and a lifted touch does not send the piece back.
	/// </summary>
	public static bool Match;

	private float dist;
	private bool dragging = false;
	private bool dragFinished=true;
	private Vector3 offset;
	private Transform toDrag;
	
	/// <summary>
	/// Centres of the three answer slots, set in Start; slots 1 to 3 sit at x -4.9, 0 and 4.9, the
	/// same columns makeCorrectPos and the start row use.
	/// </summary>
	private Vector3 answareVector1;
	private Vector3 answareVector2;
	private Vector3 answareVector3;
	/// <summary>
	/// AnsOfObject is the slot column (1 to 3) the picked piece belongs in; dragable is which piece
	/// (1 to 3, from its tag) is being dragged. Both are static and keep their last values between
	/// drags.
	/// </summary>
	public static int AnsOfObject=1;
	public static int dragable=1;
	
	
	private static AnsThreeScript instance;
	/// <summary>
	/// Finds the AnsThreeScript in the scene on first access and caches it; if none exists it stays
	/// null and the search repeats on the next access.
	/// </summary>
	public static AnsThreeScript Instance
	{
		get
		{
			if (instance == null){
				instance =  FindObjectOfType(typeof(AnsThreeScript)) as AnsThreeScript;
			}
			return instance;
		}
	}

	void Start(){
		answareVector1 = new Vector3 (-4.9f, 2.0f, -1.0f);
		answareVector2 = new Vector3 (0.0f, 2.0f, -1.0f);
		answareVector3 = new Vector3 (4.9f, 2.0f, -1.0f);
	}

	/// <summary>
	/// Read once when the component is created; chooses mouse handling in the Windows editor and
	/// touch handling elsewhere.
	/// </summary>
	RuntimePlatform platform = Application.platform;

	/// <summary>
	/// Places the piece named by dragable at the column named by AnsOfObject, at z -2 rather than
	/// the slot's z -1. For example, dragable 2 with AnsOfObject 3 moves QueTwo to (4.9, 2, -2);
	/// values outside 1 to 3 move nothing.
	/// </summary>
	void makeCorrectPos(){
		switch (dragable) {
		case 1:
			switch(AnsOfObject)
			{
			case 1:
				QueOne.transform.position = new Vector3(-4.9f,2.0f,-2.0f);
				break;
			case 2:
				QueOne.transform.position = new Vector3(0.0f,2.0f,-2.0f);
				break;
			case 3:
				QueOne.transform.position = new Vector3(4.9f,2.0f,-2.0f);
				break;
			}
			break;
		case 2:
			switch(AnsOfObject)
			{
			case 1:
				QueTwo.transform.position = new Vector3(-4.9f,2.0f, -2.0f);
				break;
			case 2:
				QueTwo.transform.position = new Vector3(0.0f,2.0f, -2.0f);
				break;
			case 3:
				QueTwo.transform.position = new Vector3(4.9f,2.0f, -2.0f);
				break;
			}
			break;
		case 3:
			switch(AnsOfObject)
			{
			case 1:
				QueThree.transform.position = new Vector3(-4.9f,2.0f, -2.0f);
				break;
			case 2:
				QueThree.transform.position = new Vector3(0.0f,2.0f, -2.0f);
				break;
			case 3:
				QueThree.transform.position = new Vector3(4.9f,2.0f, -2.0f);
				break;
			}
			break;
		default:
			break;
		}

	}

	/// <summary>
	/// Compares the picked piece's sprite name with the sprites of AnsOne, AnsTwo and AnsThree in
	/// that order and returns the number of the first that matches. When none matches it returns 1,
	/// so the piece is treated as belonging in slot 1.
	/// </summary>
	int getAnsNumber (Sprite QueSprite) {
		SpriteRenderer ansOne = AnsOne.GetComponent<SpriteRenderer>() as SpriteRenderer;
		if (ansOne.sprite.name == QueSprite.name) {
			return 1;
		} else {
			SpriteRenderer ansTwo = AnsTwo.GetComponent<SpriteRenderer> () as SpriteRenderer;
			if (ansTwo.sprite.name == QueSprite.name) {
				return 2;
			} else {
				SpriteRenderer ansThree = AnsThree.GetComponent<SpriteRenderer> () as SpriteRenderer;
				if (ansThree.sprite.name == QueSprite.name) {
					return 3;
				}
			}
		}
		return 1;
	}

	void Update () {
		if (dragFinished == true) {
			if (platform == RuntimePlatform.WindowsEditor) {
				//For Mouse Input//
				//---------------//
				if (Input.GetMouseButtonDown (0)) {
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					if (Physics.Raycast (ray, out hit)) {
						if (hit.collider.tag == "Draggable1" || hit.collider.tag=="Draggable2" || hit.collider.tag=="Draggable3") {
							toDrag = hit.transform;
							// dist is the depth from the camera to the piece, so
							// ScreenToWorldPoint lands on the piece's own plane; offset keeps the
							// grab point under the pointer instead of jumping the piece's centre
							// to it.
							dist = hit.transform.position.z - Camera.main.transform.position.z;
							Vector3 v3 = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, dist);
							v3 = Camera.main.ScreenToWorldPoint (v3);
							offset = toDrag.position - v3;
							dragging = true;
							if (hit.collider.tag == "Draggable1") {
								AnsOfObject = getAnsNumber(hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite);
								dragable = 1;
							} else if (hit.collider.tag == "Draggable2") {
								AnsOfObject = getAnsNumber(hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite);
								dragable = 2;
							} else if (hit.collider.tag == "Draggable3") {
								AnsOfObject = getAnsNumber(hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite);
								dragable = 3;
							}
						}
					}
				}
				if (Input.GetMouseButton (0) && dragging == true) {
					Vector3 v3 = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, dist);
					v3 = Camera.main.ScreenToWorldPoint (v3);
					toDrag.position = v3 + offset;
					
					// Squared distance below 1.8 means the pointer is within about 1.34 units of
					// the slot. For example, a pointer at (-4.0, 2.5) with the slot's z gives 0.81
					// + 0.25 = 1.06, so a piece with AnsOfObject 1 snaps there; clearing dragging
					// stops later moves.
					if ((Vector3.SqrMagnitude (v3 - answareVector1) < 1.8f)&&(AnsOfObject==1)) {
						toDrag.position = answareVector1;
						if (!Match) {				
							Match = true;
							OnMatch ();
							makeCorrectPos();
							dragging = false;
						}
					}
					if ((Vector3.SqrMagnitude (v3 - answareVector2) < 1.8f)&&(AnsOfObject==2)) {
						toDrag.position = answareVector2;
						if (!Match) {				
							Match = true;
							OnMatch ();
							makeCorrectPos();
							dragging = false;
						}
					}
					// The play-area test sits in this else, so it runs only when the pointer is
					// not near slot 3. A piece beyond x ±7 or y ±3.2 goes back to y -2.2 in its
					// own column, but the mouse drag goes on.
					if((Vector3.SqrMagnitude (v3 - answareVector3) < 1.8f) ){
						if((AnsOfObject==3)){
							toDrag.position = answareVector3;
							if (!Match) {				
								Match = true;
								OnMatch ();
								makeCorrectPos();
								dragging = false;
							}
						}
					}else{
						if(toDrag.position.x<-7.0f||toDrag.position.x >7.0f || toDrag.position.y<-3.2f||toDrag.position.y>3.2f){
							if(dragable==1){
								toDrag.position = new Vector3(-4.9f, -2.2f, -1.0f);
							}else if(dragable==2){
								toDrag.position = new Vector3(0.0f, -2.2f, -1.0f);
							}else if(dragable==3){
								toDrag.position = new Vector3(4.9f, -2.2f, -1.0f);
							}
						}
					}
				}
				// Any release ends the drag, and NotMatch fires on every release while Match is
				// false, even when nothing was picked.
				if (Input.GetMouseButtonUp (0)) {
					dragging = false;
					if (!Match && NotMatch != null) {
						NotMatch ();
					}
				}
			} else if (Input.touchCount > 0) {
				// A finger held still also repeats the pick, which refreshes offset, AnsOfObject
				// and dragable from the piece under it.
				if(Input.GetTouch(0).phase==TouchPhase.Began || Input.GetTouch(0).phase==TouchPhase.Stationary){
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch (0).position);
					if(Physics.Raycast(ray,out hit)){
						if(hit.collider.tag == "Draggable1" || hit.collider.tag == "Draggable2" || hit.collider.tag == "Draggable3"){
							toDrag=hit.transform;
							dist = hit.transform.position.z-Camera.main.transform.position.z;
							Vector3 v3 = new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,dist);
							v3 = Camera.main.ScreenToWorldPoint(v3);
							offset = toDrag.position - v3;
							dragging = true;
							if(hit.collider.tag == "Draggable1"){
								AnsOfObject = getAnsNumber(hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite);
								dragable = 1;
							}else if(hit.collider.tag == "Draggable2"){
								AnsOfObject = getAnsNumber(hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite);
								dragable = 2;
							}else if(hit.collider.tag == "Draggable3"){
								AnsOfObject = getAnsNumber(hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite);
								dragable = 3;
							}
						}
					}
				}
				
				if(dragging){
					// Only Moved frames move the piece; the snap rules are the same as on the
					// mouse path.
					if(Input.GetTouch(0).phase==TouchPhase.Moved){
						Vector3 v3 = new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,dist);
						v3 = Camera.main.ScreenToWorldPoint(v3);
						toDrag.position=v3+offset;
						
						if((Vector3.SqrMagnitude(v3-answareVector1)<1.8f)&&(AnsOfObject==1)){
							toDrag.position=answareVector1;
							if(!Match){
								Match=true;
								OnMatch();
								makeCorrectPos();
								dragging = false;
							}
						}
						if((Vector3.SqrMagnitude(v3-answareVector2)<1.8f)&&(AnsOfObject==2)){
							toDrag.position=answareVector2;
							if(!Match){
								Match=true;
								OnMatch();
								makeCorrectPos();
								dragging = false;
							}
						}
						if((Vector3.SqrMagnitude(v3-answareVector3)<1.8f)){
							if((AnsOfObject==3)){
								toDrag.position=answareVector3;
								if(!Match){
									Match=true;
									OnMatch();
									makeCorrectPos();
									dragging = false;
								}
							}
                        }
                        else{
							// Unlike the mouse path, leaving the play area by touch also ends the
							// drag and raises NotMatch when no match was made.
							if(toDrag.position.x< -7.0f || toDrag.position.x>7.0f || toDrag.position.y< -3.2f||toDrag.position.y >3.2f){
								if(dragable==1){
									toDrag.position = new Vector3(-4.9f, -2.2f, -1.0f);
								}else if(dragable==2){
									toDrag.position = new Vector3(0.0f, -2.2f, -1.0f);
								}else if(dragable==3){
									toDrag.position = new Vector3(4.9f, -2.2f, -1.0f);
								}
								dragging = false;
								if(!Match && NotMatch!=null){
									NotMatch();
								}
							}
						}
					}
				}
				if(dragging){
					// When the touch lifts or is cancelled without a match, the piece returns to
					// its start spot in its column and NotMatch is raised.
					if(Input.GetTouch(0).phase==TouchPhase.Canceled || Input.GetTouch (0).phase==TouchPhase.Ended){
						
						if(!Match){
							if(dragable==1){
								toDrag.position = new Vector3(-4.9f, -2.2f, -1.0f);
							}else if(dragable==2){
								toDrag.position = new Vector3(0.0f, -2.2f, -1.0f);
							}else if(dragable==3){
								toDrag.position = new Vector3(4.9f, -2.2f, -1.0f);
							}
						}
						dragging = false;
						if(!Match && NotMatch!=null){
							NotMatch();
						}
					}
				}
			}
		}
	}
}
