using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdmobAds : MonoBehaviour
{
    static string outputMessage = string.Empty;

    static BannerView bannerView;
    static InterstitialAd interstitial;
    static RewardBasedVideoAd rewardBasedVideo;

    public static int adsCount;
	public static bool BannerViewLoaded;
	static int count;
	static bool AdbmobLoadFailed = true;


    //Set the total watch count number
    const int totalWatchCount = 4;

    public static string OutputMessage
    {
        set
        {
            outputMessage = value;
        }
    }

    void Start()
    {
        if (interstitial == null)
        {
            RequestInterstitial();
        }
    }

    private static void RequestBanner()
    {
        #if UNITY_EDITOR
        string adUnitId = "unused";
        #elif UNITY_ANDROID
        string adUnitId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
        #elif UNITY_IPHONE
		string adUnitId = "YOUR_IOS_BANNER_AD_UNIT_ID";
		#else
		string adUnitId = "unexpected_platform";
		#endif
    
        // Create a smart banner at the top of the screen, Show the banner
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // List of events
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        bannerView.LoadAd (createAdRequest ());
    }

    public static void RequestInterstitial()
    {

        #if UNITY_EDITOR
            string adUnitId = "unused";
        #elif UNITY_ANDROID
		string adUnitId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
		#elif UNITY_IPHONE
			string adUnitId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
		#else
			string adUnitId = "unexpected_platform";
			#endif

		interstitial = new InterstitialAd(adUnitId);
        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

    }

    static AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
            .AddKeyword ("game")
            .SetGender (Gender.Male)
            .SetBirthday (new System.DateTime (1985, 12, 6))
            .TagForChildDirectedTreatment (false)
            .AddExtra ("color_bg", "9B30FF")
            .Build ();
    }

    private static void RequestRewardBasedVideo()
    {
        #if UNITY_EDITOR
            string adUnitId = "unused";
        #elif UNITY_ANDROID
			string adUnitId = "INSERT_ANDROID_REWARD_BASED_VIDEO_AD_UNIT_ID_HERE";
        #elif UNITY_IPHONE
			string adUnitId = "INSERT_IOS_REWARD_BASED_VIDEO_AD_UNIT_ID_HERE";
        #else
			string adUnitId = "unexpected_platform";
        #endif

        rewardBasedVideo.LoadAd (createAdRequest (), adUnitId);
    }

    public static void LoadAndShowInterstitialAds(bool loadAds)
    {
		if (interstitial == null) 
		{
			RequestInterstitial ();
			return;
		} 
		else if(interstitial != null && !interstitial.IsLoaded() && AdbmobLoadFailed)
		{
			interstitial.LoadAd (createAdRequest ());
		}
		
		adsCount++;
		if(adsCount % 2 == 0)
		{
		if(interstitial.IsLoaded() && !loadAds)
		{
			interstitial.Show();
			return;
		}
		else if(Advertisement.IsReady() && !loadAds)
		{
			Advertisement.Show();
			return;
		}
		}
		else
		{
		if(Advertisement.IsReady() && !loadAds)
		{
			Advertisement.Show();
			return;
		}
		else if(interstitial.IsLoaded() && !loadAds)
		{
			interstitial.Show();
			return;
		}		
		}
    }

    public static void ShowInterstitial()
    {
        if (interstitial.IsLoaded ())
        {
            interstitial.Show ();
        } 
        else
        {
            MonoBehaviour.print ("Interstitial is not ready yet.");
        }
    }
	public static void showAds()
	{
		
		if(PlayerPrefs.GetString("ProPurchaseFVSL","Test")=="SomSuccessPri")
		{
			return;
		}
		int limit = totalWatchCount;//default 4 ads will be shown
		try
		{
			string adStartDate = PlayerPrefs.GetString("AdStartDate",string.Empty);
			if(adStartDate == string.Empty)
			{
				limit =totalWatchCount;
				PlayerPrefs.SetString("AdStartDate",System.DateTime.Now.ToString());
			}
			else
			{
				System.DateTime startTime = System.DateTime.Parse(adStartDate);
				double numberOfDays = (System.DateTime.Now - startTime).TotalDays;
				if(numberOfDays <=1)
				{
					limit = totalWatchCount;//default 4 ads will be shown
				}
				else if(numberOfDays == 2)
				{
					limit = totalWatchCount;
				}
				else if(numberOfDays == 3)
				{
					limit = totalWatchCount;
				}
				else if(numberOfDays == 4)
				{
					limit = totalWatchCount;
				}
				else if(numberOfDays == 5)
				{
					limit = totalWatchCount;
				}
				else if(numberOfDays == 6)
				{
					limit = totalWatchCount;
				}
				else if(numberOfDays == 7)
				{
					limit = totalWatchCount;
				}
				else if(numberOfDays == 8)
				{
					limit = totalWatchCount;
				}
				else if(numberOfDays == 9)
				{
					limit = totalWatchCount;
				}
				else if(numberOfDays == 10)
				{
					limit = totalWatchCount;
				}
				else if(numberOfDays > 10)
				{
					limit = totalWatchCount;
				}
			}
		}
		catch{}

		count++;
		var puchased = PlayerPrefs.GetInt("Purchsed123",0);
		if(puchased != 11)
		{
		if(count+1 >= limit)
		{
			LoadAndShowInterstitialAds (false);
		}
		else
		{
			LoadAndShowInterstitialAds (true);
		}
		}
		if(count+1 >= limit)
		{
			count=0;
		}
	}

    static void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded ())
        {
            rewardBasedVideo.Show ();
        }
        else
        {
            MonoBehaviour.print ("Reward based video ad is not ready yet.");
        }
    }



    #region Banner callback handlers

    public static void HandleAdLoaded (object sender, System.EventArgs args)
    {
        MonoBehaviour.print ("HandleAdLoaded event received.");
    }

    public static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print ("HandleFailedToReceiveAd event received with message: " + args.Message);    
    }

    public static void HandleAdOpened (object sender, System.EventArgs args)
    {
        MonoBehaviour.print ("HandleAdOpened event received");
    }

    static void HandleAdClosing (object sender, System.EventArgs args)
    {
        MonoBehaviour.print ("HandleAdClosing event received");
    }

    public static void HandleAdClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print ("HandleAdClosed event received");
    }

    public static void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print ("HandleAdLeftApplication event received");
    }

    #endregion	
	#region Interstitial callback handlers

	public static void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		AdbmobLoadFailed = true;
	}
	
	public static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		AdbmobLoadFailed = true;
	}
	
	public static void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleInterstitialOpened event received");
	}
	
	static void HandleInterstitialClosing(object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleInterstitialClosing event received");
	}
	
	public static void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleInterstitialClosed event received");
	}
	
	public static void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleInterstitialLeftApplication event received");
	}
    #endregion

    #region RewardBasedVideo callback handlers

    public static void HandleRewardBasedVideoLoaded (object sender, System.EventArgs args)
    {
        MonoBehaviour.print ("HandleRewardBasedVideoLoaded event received.");
    }

    public static void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print ("HandleRewardBasedVideoFailedToLoad event received with message: "
                            + args.Message);
    }

    public static void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print ("HandleRewardBasedVideoOpened event received");
    }

    public static void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        MonoBehaviour.print ("HandleRewardBasedVideoStarted event received");
    }

    public static void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print ("HandleRewardBasedVideoClosed event received");
    }

    public static void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print (
            "HandleRewardBasedVideoRewarded event received for " +
            amount.ToString () + " " + type);
    }

    public static void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print ("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
}
