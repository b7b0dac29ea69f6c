/*
 * Sets up AdMob ads once at scene start when the saved data allows them, keeping a bottom banner
 * and a full-screen interstitial alive across scene loads. Start reads the showAds flag from the
 * GameDataManager in the scene, and only if it is set does it initialize the SDK, load the banner
 * and prepare the interstitial. The interstitial runs in a cycle: create it and hook its close
 * handler, load a request, show it once loaded, then on close destroy and rebuild it so a fresh ad
 * is ready. RemoveAds clears the flag and saves it.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class AdManager : MonoBehaviour
{

    private GameDataManager gameDataManager;
    private BannerView bannerView;
    private InterstitialAd interstitial;


    // Use this for initialization
    void Start()
    {

        

        // Keeps this object, with its ad views and close handler, alive when another scene loads.
        DontDestroyOnLoad(gameObject);

        gameDataManager = FindObjectOfType<GameDataManager>();

        if (this.gameDataManager.showAds)
        {
            MobileAds.Initialize("YOUR_ADMOB_APP_ID");
            ShowBanner();
            LoadInterstitial();
            RequestInterstitial();
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowBanner()
    {
        this.bannerView = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);

       
        AdRequest request = new AdRequest.Builder()
                .Build();

        this.bannerView.LoadAd(request);
    }

    public void RemoveAds() {
        this.bannerView.Destroy();
        gameDataManager.showAds = false;
        gameDataManager.SaveUserData();
    }

    private void LoadInterstitial()
    {
        // A shown interstitial is not reused; the old one is destroyed before a new one is built.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        this.interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");

        // Called when the ad is closed.
        this.interstitial.OnAdClosed += HandleInterstitialClosed;
    }

    private void RequestInterstitial()
    {
        AdRequest request = new AdRequest.Builder()
                                                        .Build();
        this.interstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        if (!gameDataManager.showAds)
        {
            return;
        }
        if (this.interstitial.IsLoaded())
        {
            // The show is delayed a quarter second through Invoke, which finds
            // ShowInterstitialShow by name, so renaming that method breaks this call.
            Invoke("ShowInterstitialShow", 0.25f);
        }
        else {
            // When no ad is loaded yet, nothing is shown now; a new request is sent so a later
            // call may find one ready.
            RequestInterstitial();
        }
        
    }

    void ShowInterstitialShow()
    {
        this.interstitial.Show();
    }



    /// <summary>
    /// Runs after the user closes the ad and rebuilds before reloading, since the request needs the
    /// new object.
    /// </summary>
    private void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        LoadInterstitial();
        RequestInterstitial();
    }

}
