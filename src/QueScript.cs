/*
 * Runs a matching round where three coloured pieces are dragged, one at a time, onto the grey slot
 * whose sprite has the same name. makeRefresh picks three distinct grey sprites for the slots,
 * shuffles their coloured twins onto the pieces and shows only QueOne. The OnMatch and NotMatch
 * handlers, subscribed to AnsScript's events, react to each result. A match snaps the active piece
 * onto its slot. Update then drives two countdowns in turn: the first plays the completion sound
 * and clip and shows the next piece, and the second, armed by the third match, shows the shield
 * and starts a new round. The fields active, currentAnswer and the timer flags carry this state
 * from frame to frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public partial class QueScript : MonoBehaviour
{

    
    /// <summary>
    /// Draggable pieces; each holds a coloured sprite named like exactly one slot's grey sprite.
    /// </summary>
    public GameObject QueOne, QueTwo, QueThree;
    /// <summary>
    /// Target slots, hidden one by one as pieces snap onto them and all shown again by makeRefresh.
    /// </summary>
    public GameObject AnsOne, AnsTwo, AnsThree;
    /// <summary>
    /// Shield and PS1 are visible only between playShield and the next makeRefresh.
    /// </summary>
    public GameObject Shield;
    public GameObject PS1;
    public AudioClip SmallClappingAudio;

    /// <summary>
    /// playAnimation attaches these under the names "1", "2" and "3" and picks one by the slot
    /// number the piece matched.
    /// </summary>
    public AnimationClip ansClip1;
 public AnimationClip ansClip2;
 public AnimationClip ansClip3;
    private Texture2D AGI1, AGI2, AGI3;

    private AudioSource audio;

    /// <summary>
    /// Slot number, 1 to 3, written by makeCorrectPos and read when the delayed animation plays.
    /// </summary>
    private int currentAnswer;

	/// <summary>
	/// Per-match sequence: startTimer keeps it running, and audioPlaying records that the sound and
	/// clip have played, so the next expiry advances to the following piece instead of playing
	/// again.
	/// </summary>
	private bool startTimer = false;
	private bool audioVar = false;
	private bool audioPlaying = false;

	private bool isItMatch = false;
	/// <summary>
	/// Round-end sequence, armed only by the third match; audioPlaying1 records that the shield is
	/// already showing.
	/// </summary>
	private bool startTimer1 = false;
		private bool audioPlaying1 = false;

	private string[] answareString;
	/// <summary>
	/// Which piece, 1 to 3, is in play; OnMatch, makeCorrectPos and playAnimation choose QueOne,
	/// QueTwo or QueThree from it, and setObjActive advances it.
	/// </summary>
	private int active = 1;

	/// <summary>
	/// Countdowns in seconds, reduced by Time.deltaTime; each phase overwrites them (0.1 then 1.3
	/// per match, 1.2 then 4 at round end), and the last phase restores the starting value.
	/// </summary>
	private float timeLimit = 0.1f;
	private float timeLimit1 = 1.2f;
               
    /// <summary>
    /// Static, so one count is shared by all instances and lasts across scene reloads.
    /// </summary>
    private static int adDisplayCount =0;

   

    private RuntimePlatform platform = Application.platform;

	/// <summary>
	/// Relies on AnsScript.Instance being available by the time this Awake runs.
	/// </summary>
	void Awake(){
	AnsScript.Instance.OnMatch += OnMatch;
    AnsScript.Instance.NotMatch += NotMatch;
    }

    void NotMatch()
    {
         // Wrong drops only play a sound; no state changes, so the same piece stays in play.
         playWrongSound("funny1");
    }    

	 void OnMatch()
	{
	 // Retags the matched piece from "Draggable" to "Player" and hands control to waitAndPlayAudio
	 // on the next Update; makeRefresh restores the tag.
	 if(active == 1){
           QueOne.tag = "Player";
		startTimer =true;
		  makeCorrectPos();
		}else if(active == 2){
		   QueTwo.tag = "Player";
		startTimer =true;
		  makeCorrectPos();
		}else if(active == 3){
		   QueThree.tag = "Player";
		startTimer =true;
					// Only the third match arms the round-end countdown; it waits, because Update
					// returns early while waitAndPlayAudio is still running.
					startTimer1 = true;
		  makeCorrectPos();
		}		
	}

	 /// <summary>
	 /// Called when the per-match animation ends. makeCorrectPos runs while active still names the
	 /// piece just matched, so it re-snaps that piece; AnsOfObject and visibility are set for the
	 /// next piece.
	 /// </summary>
	 private void setObjActive(){
	 if(active == 1){
	  SpriteRenderer s = QueTwo.GetComponent<SpriteRenderer>();
	    AnsScript.AnsOfObject = getAnsNumber(s.sprite);
	  QueTwo.SetActive(true);
	  makeCorrectPos();
	  active = 2;
	 }else if(active == 2){
	  SpriteRenderer s = QueThree.GetComponent<SpriteRenderer>();
	    AnsScript.AnsOfObject = getAnsNumber(s.sprite);
	  QueThree.SetActive(true);
	  makeCorrectPos();
	  active = 3;
	 }else if(active == 3){
	  // From 3 it re-reads QueThree and wraps active to 1, so the refresh that follows starts
	  // again with QueOne.
	  SpriteRenderer s = QueThree.GetComponent<SpriteRenderer>();
	    AnsScript.AnsOfObject = getAnsNumber(s.sprite);
	   QueThree.SetActive(true);
	  makeCorrectPos();
	    active = 1;
	 }
	 }

	 /// <summary>
	 /// Finds the slot whose grey sprite shares the active piece's sprite name, moves the piece
	 /// onto that slot at z -2, hides the slot and records its number. Example: with active 2 and
	 /// QueTwo's sprite named like AnsThree's, QueTwo goes to (0.92, -1.88, -2), AnsThree is hidden
	 /// and currentAnswer becomes 3.
	 /// </summary>
	 private void makeCorrectPos(){

	   switch (active) {
         case 1:
            SpriteRenderer s1 = QueOne.GetComponent<SpriteRenderer>();
            switch (getAnsNumber(s1.sprite))
            {
                case 1:
                   QueOne.transform.position = new Vector3(-0.86f, 2.15f, -2f);AnsOne.SetActive(false);
                   currentAnswer = 1;
                    break;
                case 2:
                   QueOne.transform.position = new Vector3(4.92f, 1.47f, -2f);AnsTwo.SetActive(false);
                   currentAnswer = 2;
                    break;
                case 3:
                   QueOne.transform.position = new Vector3(0.92f, -1.88f, -2f);AnsThree.SetActive(false);
                   currentAnswer = 3;
                    break;
            }
                    break;
           case 2:
            SpriteRenderer s2 = QueTwo.GetComponent<SpriteRenderer>();
            switch (getAnsNumber(s2.sprite))
            {
                case 1:
                    QueTwo.transform.position = new Vector3(-0.86f, 2.15f, -2f);AnsOne.SetActive(false);
                   currentAnswer = 1;
                    break;
                case 2:
                    QueTwo.transform.position = new Vector3(4.92f, 1.47f, -2f);AnsTwo.SetActive(false);
                   currentAnswer = 2;
                    break;
                case 3:
                    QueTwo.transform.position = new Vector3(0.92f, -1.88f, -2f);AnsThree.SetActive(false);
                   currentAnswer = 3;
                    break;
            }
                    break;
           case 3:
            SpriteRenderer s3 = QueThree.GetComponent<SpriteRenderer>();
            switch (getAnsNumber(s3.sprite))
            {
                case 1:
                    QueThree.transform.position = new Vector3(-0.86f, 2.15f, -2f);AnsOne.SetActive(false);
                    currentAnswer = 1;
                    break;
                case 2:
                    QueThree.transform.position = new Vector3(4.92f, 1.47f, -2f);AnsTwo.SetActive(false);
                    currentAnswer = 2;
                    break;
                case 3:
                    QueThree.transform.position = new Vector3(0.92f, -1.88f, -2f);AnsThree.SetActive(false);
                    currentAnswer = 3;
                    break;
            }

                    break;
    }
   
  
	}

	 /// <summary>
	 /// Takes the piece from active, attaches the clip chosen by caseid and plays it; active must
	 /// be 1 to 3, since g stays null otherwise, and a caseid outside 1 to 3 plays nothing.
	 /// </summary>
	 private void playAnimation(int caseid)
     {
            GameObject g = null;   
            switch (active) {
            
                case 1:
                    g = QueOne;
                    break;
                case 2:
                   g = QueTwo;
                    break;
                case 3:
                    g = QueThree;
                    break;
            }
            switch (caseid)
            {
                case 1:
                      Animation anim = g.GetComponent<Animation>();
			anim.AddClip(ansClip1, "1");
			anim.Play("1");
                    break;
                case 2:
                      Animation anim2 = g.GetComponent<Animation>();
			anim2.AddClip(ansClip2, "2");
			anim2.Play("2");
                    break;
                case 3:
                       Animation anim3 = g.GetComponent<Animation>();
			anim3.AddClip(ansClip3, "3");
			anim3.Play("3");
                    break;
            }
        }


    /// <summary>
    /// Per-match countdown, ticked once per frame; returning true makes Update skip everything
    /// else. After 0.1 s it plays the completion sound and the active piece's clip and waits 1.3 s
    /// more. At that expiry it calls setObjActive, clears AnsScript.Match and rearms at 0.1 s, so
    /// about 1.4 s pass between a match and the next piece.
    /// </summary>
    private bool waitAndPlayAudio()
    {
        if (startTimer)
        {
            // The timer may dip slightly below zero; any value at or under zero counts as expired.
            if (timeLimit > 0) timeLimit -= Time.deltaTime;
            else
            {
                if (audioPlaying)
                {
                    setObjActive();
                    AnsScript.Match = false;
            startTimer = false;
            timeLimit = 0.1f;
               audioPlaying = false;
                }
                else
                {
                     if (active == 1)
                    {
                        SpriteRenderer s = QueOne.GetComponent<SpriteRenderer>();
                          playWrongSound("Completion");
                       

                     
                       playAnimation(currentAnswer);
                    }
                    else if (active == 2)
                    {
                        SpriteRenderer s = QueTwo.GetComponent<SpriteRenderer>();
                          playWrongSound("Completion");
                       
                     
                       playAnimation(currentAnswer);
                    }
                    else if (active == 3)
                    {
                        SpriteRenderer s = QueThree.GetComponent<SpriteRenderer>();
                         playWrongSound("Completion");

                     
                         playAnimation(currentAnswer);
                    }
                    // The next expiry now takes the advancing branch instead of replaying.
                    audioPlaying = true;
                    timeLimit = 1.3f;
                }

            }

            return true;
        }else{
            return false;
        }

    }

    /// <summary>
    /// Round-end countdown, reached only after the per-match one has stopped. After 1.2 s,
    /// playShield clears the board; 4 s later the timer goes back to 1.2 and makeRefresh builds a
    /// new round. From the third match that is about 0.1 + 1.3 + 1.2 + 4 = 6.6 s.
    /// </summary>
    private bool waitAndPlayAudio1()
    {
        if (startTimer1)
        {
            if (timeLimit1 > 0) timeLimit1 -= Time.deltaTime;
            else
            {
                if (audioPlaying1)
                {
                        startTimer1 = false;
						audioPlaying1 = false;
						timeLimit1 = 1.2f;						
                        makeRefresh(); 
                 
                } else {
                    
                    playShield();
                    timeLimit1 = 4;
						 audioPlaying1 = true;
                }

            }
            return true;
        }else{
            return false;
        }

    }

    

	// Use this for initialization
void Start()
{
    // Fetched first because playWrongSound and playSound play through this field.
    audio = GetComponent<AudioSource>();
    makeRefresh();
}
/// <summary>
/// Sends every piece back to (-4.69, -1.69, -2), hidden and tagged "Draggable", picks new sprites
/// and shows QueOne with all three slots. active is not reset here; the third setObjActive has
/// already set it to 1.
/// </summary>
private void makeRefresh()
{
    QueOne.tag = "Draggable";QueTwo.tag = "Draggable"; QueThree.tag = "Draggable";

    QueOne.transform.position = new Vector3(-4.69f, -1.69f, -2f);
    QueTwo.transform.position = new Vector3(-4.69f, -1.69f, -2f); QueThree.transform.position = new Vector3(-4.69f, -1.69f, -2f);

     QueOne.SetActive(false);
     QueTwo.SetActive(false); QueThree.SetActive(false);
    Shield.SetActive(false); PS1.SetActive(false);

    setSprite();
    SpriteRenderer s = QueOne.GetComponent<SpriteRenderer>();
    AnsScript.AnsOfObject = getAnsNumber(s.sprite);
    QueOne.SetActive(true);
   AnsOne.SetActive(true);
    AnsTwo.SetActive(true); AnsThree.SetActive(true);

	  // The check comes before the increment, so ads show on the third call and then on every
	  // second one: 0→1, 1→2, then 2 triggers, resets to 0 and becomes 1.
	  if(adDisplayCount >= 2)
	{
	    AdmobAds.showAds();
		adDisplayCount = 0;
	}
	adDisplayCount++;
}
/// <summary>
/// Hides all pieces and slots, shows Shield and PS1, restarts the first state of the Animator in
/// Shield's children and plays the clapping clip once.
/// </summary>
private void playShield()
{
    QueOne.SetActive(false); QueTwo.SetActive(false); QueThree.SetActive(false);
AnsOne.SetActive(false);
    AnsTwo.SetActive(false); AnsThree.SetActive(false);

     Shield.SetActive(true); PS1.SetActive(true);

     Animator shieldAnimator = Shield.GetComponentInChildren<Animator>();
     shieldAnimator.Play(0);
     AudioSource audio = GetComponent<AudioSource>();
            audio.PlayOneShot(SmallClappingAudio, 1.0F);
}

	// Update is called once per frame
	void Update ()
	{
        // The order matters: the round-end countdown cannot start until the per-match one is done.
        if(waitAndPlayAudio()) return;
	
		if(waitAndPlayAudio1()) return;

		
		 if (platform == RuntimePlatform.WindowsEditor)
        {

        }

	}

	void applyTexture(GameObject gImage, Sprite tetSprite)
	{
		SpriteRenderer sr =gImage.GetComponent<SpriteRenderer>();
		sr.sprite = tetSprite;
	}

	/// <summary>
	/// Gives slot i the grey sprite of the i-th chosen name, and gives the coloured sprite of that
	/// name to one piece chosen by randomNObejct. The six values cover the six orderings, so each
	/// piece gets exactly one colour; for example, 3 gives QueThree slot 1's colour, QueOne slot
	/// 2's and QueTwo slot 3's.
	/// </summary>
	private void setSprite()
    {
       Dictionary<string,string> ansNQue = getOtherTypeNameArray();
       // With the integer overload, the upper bound is exclusive, so the value is 1 to 6.
       int randomNObejct = UnityEngine.Random.Range(1, 7);
        // Numbers the three entries 1 to 3 to pick the slot.
        int i = 1;
       foreach (KeyValuePair<string, string> pair in ansNQue)
        {
            Sprite ansSprite = getResource(pair.Key);
            Sprite QueSprite = getResourceColor(pair.Key);
            switch(i){
                case 1:
                applyTexture(AnsOne, ansSprite);
				applyImgTexture(ansSprite, ref AGI1);
                switch (randomNObejct)
                {
                    case 1:
                        applyTexture(QueOne, QueSprite);                      
                        break;
                    case 2:
                        applyTexture(QueTwo, QueSprite);                       
                        break;
                    case 3:
                        applyTexture(QueThree, QueSprite);                      
                        break;
                    case 4:
                        applyTexture(QueOne, QueSprite);                     
                        break;
                    case 5:
                        applyTexture(QueTwo, QueSprite);                        
                        break;
                    case 6:
                        applyTexture(QueThree, QueSprite);
                        break;
                         
                        
                }

                break;
            case 2:
             applyTexture(AnsTwo, ansSprite);
				applyImgTexture(ansSprite, ref AGI2);
                switch (randomNObejct)
                {
                    case 1:
                        applyTexture(QueTwo, QueSprite);
                        break;
                    case 2:
                        applyTexture(QueOne, QueSprite);
                        break;
                    case 3:
                        applyTexture(QueOne, QueSprite);
                        break;
                    case 4:
                        applyTexture(QueThree, QueSprite);
                        break;
                    case 5:
                        applyTexture(QueThree, QueSprite);
                        break;
                    case 6:
                        applyTexture(QueTwo, QueSprite);
                        break;


                }
                break;
            case 3:
             applyTexture(AnsThree, ansSprite);
				applyImgTexture(ansSprite, ref AGI3);
                switch (randomNObejct)
                {
                    case 1:
                        applyTexture(QueThree, QueSprite);
                        break;
                    case 2:
                        applyTexture(QueThree, QueSprite);
                        break;
                    case 3:
                        applyTexture(QueTwo, QueSprite);
                        break;
                    case 4:
                        applyTexture(QueTwo, QueSprite);
                        break;
                    case 5:
                        applyTexture(QueOne, QueSprite);
                        break;
                    case 6:
                        applyTexture(QueOne, QueSprite);
                        break;


                }
                break;


            }
         i++;
        }
        // QueOne is the first piece in play, so AnsScript is told which slot it belongs to.
        SpriteRenderer s = QueOne.GetComponent<SpriteRenderer>();
        AnsScript.AnsOfObject = getAnsNumber(s.sprite);
        QueOne.SetActive(true);
    }



    /// <summary>
    /// Matches by sprite name, which works because grey and coloured sprites are loaded under the
    /// same name from parallel folders; slots are tried in the order 1, 2, 3, and 1 is returned
    /// when none matches.
    /// </summary>
    private int getAnsNumber(Sprite QueSprite)
    {
        SpriteRenderer s = AnsOne.GetComponent<SpriteRenderer>();
        if (s.sprite.name == QueSprite.name)
        {
            return 1;
        }

        SpriteRenderer s1 = AnsTwo.GetComponent<SpriteRenderer>();
        if (s1.sprite.name == QueSprite.name)
        {
            return 2;
        }

        SpriteRenderer s2 = AnsThree.GetComponent<SpriteRenderer>();
        if (s2.sprite.name == QueSprite.name)
        {
            return 3;
        }

        return 1;
    }

    
    /// <summary>
    /// Keys are the three distinct names, also kept in answareString; setSprite reads only the
    /// keys, and distinct names keep Dictionary.Add from throwing on a duplicate.
    /// </summary>
    private Dictionary<string, string> getOtherTypeNameArray()
    {
        Dictionary<string, string> dictt = new Dictionary<string, string>();
        string[] stringArray = getRandomStringArray();
        answareString = stringArray;
        dictt.Add(stringArray[0], "Air");
        dictt.Add(stringArray[1], "Air");
        dictt.Add(stringArray[2], "Air");
        return dictt;

    }

    /// <summary>
    /// Draws three distinct indices, redrawing on any collision; the int overload of Random.Range
    /// excludes the upper bound, so indices run from 0 to Length-1. Textures/Gray must hold at
    /// least three sprites, or the redraw loops never end.
    /// </summary>
    string[] getRandomStringArray()
    {
        Sprite[] sp = getAllResource();
        int first = UnityEngine.Random.Range(0, sp.Length), second = UnityEngine.Random.Range(0, sp.Length);
        // ensure we don't get the same number twice
        while (first == second)
        {
            second = UnityEngine.Random.Range(0, sp.Length);
        }
        int third = UnityEngine.Random.Range(0, sp.Length);

        while (first == third || second == third)
        {
            third = UnityEngine.Random.Range(0, sp.Length);
        }

        string[] stringArray = new string[] { sp[first].name, sp[second].name, sp[third].name };
        return stringArray;
    }

    /// <summary>
    /// The pool of grey sprites each round draws its three names from.
    /// </summary>
    private Sprite[] getAllResource()
    {
        string path = "Textures/Gray";
        Sprite[] tex;

        tex = Resources.LoadAll<Sprite>(path);

        return tex;
    }

    /// <summary>
    /// Grey and coloured versions are looked up by the same name in sibling folders.
    /// </summary>
    private Sprite getResource(string name)
    {
        string path = "Textures/Gray/" + name;
        Sprite tex;

        tex = Resources.Load<Sprite>(path);
        return tex;
    }

    private Sprite getResourceColor(string name)
    {
        string path = "Textures/Color/" + name;
        Sprite tex;

        tex = Resources.Load<Sprite>(path);
        return tex;
    }

    private void playSound(string name)
    {
        string path = "Textures/Sounds/Vehicles/" + name;

        var aClip = Resources.Load<AudioClip>(path);
        audio.PlayOneShot(aClip, 1F);
    }


    /// <summary>
    /// Used both for the "funny1" wrong-drop sound and the "Completion" sound; plays once at full
    /// volume.
    /// </summary>
    private void playWrongSound(string name)
    {
        string path = "Textures/Sounds/CommonSounds/" + name;

        var aClip = Resources.Load<AudioClip>(path);
        audio.PlayOneShot(aClip, 1F);
    }
}
