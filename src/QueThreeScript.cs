/*
 * Runs a matching round where all three coloured pieces are shown together, and each can be
 * dropped in any order onto the grey slot with the same sprite name. makeRefresh lays out the
 * pieces, gives three distinct grey sprites to the slots and shuffles their coloured twins onto
 * the pieces. Handlers subscribed to AnsThreeScript's events read AnsThreeScript.dragable for
 * which piece was dropped and AnsOfObject for the slot it matched. A match snaps that piece onto
 * the slot and starts a short countdown that plays its clip. Once all three pieces are tagged
 * "Player", Update also runs the round-end countdown, which shows the shield and then refreshes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public partial class QueThreeScript : MonoBehaviour
{

    
    /// <summary>
    /// The pieces start side by side below the slots, each with its own tag from "Draggable1" to
    /// "Draggable3".
    /// </summary>
    public GameObject QueOne, QueTwo, QueThree;
    public GameObject AnsOne, AnsTwo, AnsThree;
    public GameObject Shield;
    public GameObject PS1;
    public AudioClip SmallClappingAudio;

    public AnimationClip ansClip1;
 public AnimationClip ansClip2;
 public AnimationClip ansClip3;
    private Texture2D AGI1, AGI2, AGI3;
    /// <summary>
    /// Static, so one ad count is shared by all instances and lasts across scene reloads.
    /// </summary>
    private static int adDisplayCount =0;

    private AudioSource audio;

    private int currentAnswer;

	/// <summary>
	/// Per-match sequence: startTimer keeps it running, and audioPlaying records that the clip has
	/// already played.
	/// </summary>
	private bool startTimer = false;
	private bool audioVar = false;
	private bool audioPlaying = false;

	private bool isItMatch = false;
	/// <summary>
	/// Round-end sequence, armed once all three pieces are tagged "Player"; audioPlaying1 records
	/// that the shield is showing.
	/// </summary>
	private bool startTimer1 = false;
		private bool audioPlaying1 = false;

	private string[] answareString;

	/// <summary>
	/// Countdowns in seconds: 0.1 then 1.3 per match, 1.2 then 4 at round end, each restored to its
	/// first value when its sequence ends.
	/// </summary>
	private float timeLimit = 0.1f;
	private float timeLimit1 = 1.2f;

   

    private RuntimePlatform platform = Application.platform;

	/// <summary>
	/// Relies on AnsThreeScript.Instance being available by the time this Awake runs.
	/// </summary>
	void Awake(){
	AnsThreeScript.Instance.OnMatch += OnMatch;
    AnsThreeScript.Instance.NotMatch += NotMatch;
    }

    void NotMatch()
    {
         // Wrong drops only play a sound and change no state.
         playWrongSound("funny1");
    }    

	 void OnMatch()
	{
	 // The completion sound plays at once here; only the clip waits for the 0.1 s countdown.
	 if( AnsThreeScript.dragable == 1){
           QueOne.tag = "Player";
		startTimer =true;
		  makeCorrectPos();
          SpriteRenderer s2 = QueOne.GetComponent<SpriteRenderer>(); playWrongSound("Completion");
		  // Starts the round end only when this drop completes the set, which works because each
		  // piece keeps its "Player" tag until makeRefresh.
		  if(QueOne.tag == "Player" && QueTwo.tag == "Player" && QueThree.tag == "Player"){
					startTimer1 = true;
				}
		}else if(AnsThreeScript.dragable == 2){
		   QueTwo.tag = "Player";
		startTimer =true;
		  makeCorrectPos();
        SpriteRenderer s2 = QueTwo.GetComponent<SpriteRenderer>(); playWrongSound("Completion");
		if(QueOne.tag == "Player" && QueTwo.tag == "Player" && QueThree.tag == "Player"){
					startTimer1 = true;
				}
		}else if(AnsThreeScript.dragable == 3){
		   QueThree.tag = "Player";
		startTimer =true;
		makeCorrectPos();
         SpriteRenderer s2 = QueThree.GetComponent<SpriteRenderer>(); playWrongSound("Completion");
		if(QueOne.tag == "Player" && QueTwo.tag == "Player" && QueThree.tag == "Player"){
					startTimer1 = true;
				}
		}		
	}

	 

	 /// <summary>
	 /// Moves the dropped piece onto the slot AnsThreeScript.AnsOfObject names, hides that slot and
	 /// records its number; the slots sit at x -4.9, 0 and 4.9, y 2. Example: dragable 2 and
	 /// AnsOfObject 1 put QueTwo at (-4.9, 2, -2), hide AnsOne and set currentAnswer to 1.
	 /// </summary>
	 private void makeCorrectPos(){

  switch (AnsThreeScript.dragable) {
            case 1:
                switch (AnsThreeScript.AnsOfObject)
                {
                    case 1:
                        QueOne.transform.position = new Vector3(-4.9f, 2f, -2f);
                        AnsOne.SetActive(false);
                        currentAnswer = 1;
                        break;
                    case 2:
                        QueOne.transform.position = new Vector3(0, 2f, -2f);
                        AnsTwo.SetActive(false);
                        currentAnswer = 2;
                        break;
                    case 3:
                        QueOne.transform.position = new Vector3(4.9f, 2f, -2f);
                        AnsThree.SetActive(false);
                        currentAnswer = 3;
                        break;
                }
                break;
            case 2:
                switch (AnsThreeScript.AnsOfObject)
                {
                    case 1:
                        QueTwo.transform.position = new Vector3(-4.9f, 2f, -2f);
                        AnsOne.SetActive(false);
                        currentAnswer = 1;
                        break;
                    case 2:
                        QueTwo.transform.position = new Vector3(0, 2f, -2f);
                        AnsTwo.SetActive(false);
                        currentAnswer = 2;
                        break;
                    case 3:
                        QueTwo.transform.position = new Vector3(4.9f, 2f, -2f);
                        AnsThree.SetActive(false);
                        currentAnswer = 3;
                        break;
                }
                break;
            case 3:
                switch (AnsThreeScript.AnsOfObject)
                {
                    case 1:
                        QueThree.transform.position = new Vector3(-4.9f, 2f, -2f);
                        AnsOne.SetActive(false);
                        currentAnswer = 1;
                        break;
                    case 2:
                        QueThree.transform.position = new Vector3(0, 2f, -2f);
                        AnsTwo.SetActive(false);
                        currentAnswer = 2;
                        break;
                    case 3:
                        QueThree.transform.position = new Vector3(4.9f, 2f, -2f);
                        AnsThree.SetActive(false);
                        currentAnswer = 3;
                        break;
                }
                break;
        }
   
  
	}
 /// <summary>
 /// Reads dragable again when the 0.1 s delay ends, so it uses whatever value AnsThreeScript holds
 /// then, and attaches and plays the clip chosen by caseid.
 /// </summary>
 private void playAnimation(int caseid)
     {
            GameObject g = null;   
            switch (AnsThreeScript.dragable) {
            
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
    /// After 0.1 s it plays the dropped piece's clip; after 1.3 s more it clears
    /// AnsThreeScript.Match and rearms at 0.1 s. Nothing advances at the end, since every piece is
    /// already on screen. Returning true keeps Update from running the round-end countdown
    /// meanwhile.
    /// </summary>
    private bool waitAndPlayAudio()
    {
        if (startTimer)
        {
            if (timeLimit > 0) timeLimit -= Time.deltaTime;
            else
            {
                if (audioPlaying)
                {
                    AnsThreeScript.Match = false;
            startTimer = false;
            timeLimit = 0.1f;
               audioPlaying = false;
                }
                else
                {
                     if (AnsThreeScript.dragable == 1)
                    {
                        SpriteRenderer s = QueOne.GetComponent<SpriteRenderer>();
                       playAnimation(currentAnswer);
                    }
                    else if (AnsThreeScript.dragable == 2)
                    {
                        SpriteRenderer s = QueTwo.GetComponent<SpriteRenderer>();
                       playAnimation(currentAnswer);
                    }
                    else if (AnsThreeScript.dragable == 3)
                    {
                        SpriteRenderer s = QueThree.GetComponent<SpriteRenderer>();
                         playAnimation(currentAnswer);
                    }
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
	 /// Runs only after the per-match countdown stops: 1.2 s later playShield clears the board, and
	 /// 4 s after that the timer returns to 1.2 and makeRefresh starts a new round.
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


void Start()
{
    // Fetched first because the sound helpers play through this field.
    audio = GetComponent<AudioSource>();
    makeRefresh();
}
/// <summary>
/// Restoring the distinct "Draggable" tags makes the all-"Player" check in OnMatch false again. The
/// pieces return to y -2.2 under their columns, the shield is hidden, new sprites are chosen, and
/// all pieces and slots are shown.
/// </summary>
private void makeRefresh()
{
    QueOne.tag = "Draggable1";QueTwo.tag = "Draggable2"; QueThree.tag = "Draggable3";

    QueOne.transform.position = new Vector3(-4.9f, -2.2f, -2f);
    QueTwo.transform.position = new Vector3(0, -2.2f, -2f); QueThree.transform.position = new Vector3(4.9f, -2.2f, -2f);

    Shield.SetActive(false); PS1.SetActive(false);

    setSprite();
    QueOne.SetActive(true);
    QueTwo.SetActive(true); QueThree.SetActive(true);

   AnsOne.SetActive(true);
    AnsTwo.SetActive(true); AnsThree.SetActive(true);
	
	  // The check comes before the increment, so showAds fires on the third call and then on every
	  // second call after it.
	  if(adDisplayCount >= 2)
	{
	    AdmobAds.showAds();
		adDisplayCount = 0;
	}
	adDisplayCount++;
}
/// <summary>
/// Hides the pieces and slots, shows Shield and PS1, restarts the first state of the child Animator
/// and plays the clapping clip once.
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
        // The round-end countdown waits until the per-match one has finished.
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
	/// Gives slot i the grey sprite of the i-th name and gives its coloured twin to one piece; each
	/// of the six randomNObejct values is a different ordering, so every piece gets one colour.
	/// This version leaves AnsThreeScript.AnsOfObject untouched.
	/// </summary>
	private void setSprite()
    {
       Dictionary<string,string> ansNQue = getOtherTypeNameArray();
       // With the integer overload, the upper bound is exclusive, so the value is 1 to 6.
       int randomNObejct = UnityEngine.Random.Range(1, 7);
        // Numbers the entries 1 to 3 to pick the slot.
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
    }



    
    /// <summary>
    /// Keys are three distinct names, also kept in answareString; setSprite uses only the keys, and
    /// distinct names keep Add from throwing.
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
    /// Redraws on collision until the three indices differ; Textures/Gray needs at least three
    /// sprites, or the loops never end.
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

    private Sprite[] getAllResource()
    {
        string path = "Textures/Gray";
        Sprite[] tex;

        tex = Resources.LoadAll<Sprite>(path);

        return tex;
    }

    /// <summary>
    /// Grey and coloured sprites share names, so one key finds both.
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
    /// Used for the "funny1" and "Completion" sounds; plays once at full volume.
    /// </summary>
    private void playWrongSound(string name)
    {
        string path = "Textures/Sounds/CommonSounds/" + name;

        var aClip = Resources.Load<AudioClip>(path);
        audio.PlayOneShot(aClip, 1F);
    }
}
