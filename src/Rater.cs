using UnityEngine;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds.Api;

public class Rater : MonoBehaviour
{
    static GameObject raterObj;
    
    // Initial count. Number of launches before app shows for the first time
    int initialLaunchCount = 2;
    // Count value which is set when user clicks on remind me later
    int remindLaterLaunchCount = 2;
    // Bool value which is used to avoid showing rater multiple times
    public static bool IsRaterDisplayed = false;


    // Use this for initialization
    void Start()
    {
        showAPIRaterFinalX();
    }
    //Rate API code
    string getRateURL()
    {
        string packageName = "com.example.puzzlegame";

        //use below url for android applications
        string url = "market://details?id=" + packageName;
        return url;
    }
    void rateAppShow()
    {
        raterObj.SetActive(true);
    }
    
    public void btnRatingRateIt()
    {
        IsRaterDisplayed = false;
        // Storing a very large count means the launch countdown in canShowRateIt takes that many
        // launches to reach zero, so the rater stays hidden after the user has rated.
        PlayerPrefs.SetString("CounterRater", "100000");
        Application.OpenURL(getRateURL());
        raterObj.SetActive(false);
    }
    
    public void btnRatingRemindMeLater()
    {
        IsRaterDisplayed = false;
        //Set data for remind me time intervals
        PlayerPrefs.SetString("CounterRater", "" + remindLaterLaunchCount);
        raterObj.SetActive(false);
    }
    
    /// <summary>
    /// Every call decrements the stored counter once, so this must run only once per launch. On the
    /// first run it seeds the counter and returns false. With a count of 2, launch 2 stores 1 and
    /// launch 3 reaches 0 and shows.
    /// </summary>
    bool canShowRateIt()
    {
        bool rateIt = false;
        string first = string.Empty;
        try
        {
            first = PlayerPrefs.GetString("FirstTimeRater");
        }
        catch (System.Exception)
        {
            PlayerPrefs.SetString("FirstTimeRater", "no");
            PlayerPrefs.SetString("CounterRater", "" + initialLaunchCount);
        }
        if (first == "no")
        {
            string counter = PlayerPrefs.GetString("CounterRater");
            // Throws if the stored counter is not an integer. The caller swallows the exception,
            // so the rater then never shows.
            int x = int.Parse(counter);
            x--;
            if (x <= 0)
            {
                rateIt = true;
            }
            else
            {
                // The counter is not saved when it reaches zero, so the rater keeps showing on
                // every launch until a button stores a new count.
                PlayerPrefs.SetString("CounterRater", "" + x);
            }
        }
        else
        {
            PlayerPrefs.SetString("FirstTimeRater", "no");
            PlayerPrefs.SetString("CounterRater", "" + initialLaunchCount);
        }
        IsRaterDisplayed = rateIt;
        return rateIt;
    }
    
    void showAPIRateFinal()
    {
        try
        {
            // The counter is decremented even when the network is down, so an offline launch still
            // uses up a launch.
            if (canShowRateIt() && checkNetworkAvailability())
            {
                rateAppShow();
            }
            else
            {
                // Offline the rater stays hidden, so the menu must not keep ignoring taps for it.
                IsRaterDisplayed = false;
            }
        }
        catch (System.Exception)
        {
        }
    }
    void showAPIRaterFinalX()
    {
        // The rater must be found and hidden before it is checked. If the path is missing, the
        // next line throws out of Start.
        raterObj = GameObject.Find("Canvas/Rater");
        raterObj.SetActive(false);
        showAPIRateFinal();
    }
    
    bool checkNetworkAvailability()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        { //if network is available
            return true;
        }
        else
        {
            return false;
        }
    }
}
