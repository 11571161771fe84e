/*
 * A single persistent object runs the interstitial flow behind the watch-ad offers.
 * AdMobInterstitial shows the loader and starts AdTimer, which asks UM_AdManager for an ad. If
 * that ad loads, it is shown; if it fails to load, a Chartboost interstitial at chartBoostlocation
 * is cached and then shown. _adPhase is shared by every handler: once it is Shown or TimeOut, late
 * load events do nothing, and after 8 seconds without an ad shown the timer forces TimeOut. Each
 * outcome ends in CheckIfVideoAd, which reads adShown and the WatchAdForLives ad type to grant
 * lives or a restart, or to tell GameScreen the ad closed.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;

public class AdManager : MonoBehaviour 
{
    /// <summary>
    /// The first instance claims this in Awake, and any later copy destroys its own game object.
    /// </summary>
    private static AdManager _instance;
    GameScreen _gameScreen;
    WatchAdForLives _watchAdForLives;
    /// <summary>
    /// Set only when an interstitial opens or displays. CheckIfVideoAd grants rewards only while it
    /// is true, then clears it.
    /// </summary>
    bool adShown; 

     PlayerBehaviour _playerBehaviour;

     public ChartboostSDK.CBLocation chartBoostlocation;

     /// <summary>
     /// Read by the timer and by every load callback. NoneLoaded lets a load show an ad; Shown or
     /// TimeOut blocks that.
     /// </summary>
     AdPhase _adPhase;

     /* Created an AdPhase to manage which AD is currently presented on the device*/
     enum AdPhase
     {
         NoneLoaded = 0,
         Shown = 1,
         TimeOut = 2
     }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

	// Use this for initialization
	void Start () 
	{
        UM_AdManager.Init();
        AddChartBoostEvents();
        AddUM_Events();

        DontDestroyOnLoad(_instance); // Persisiting the ad gameobject
        _adPhase = AdPhase.NoneLoaded; // Setting the phase to None as no ad has been loaded

        // This launch ad also raises the Chartboost display and fail callbacks. CheckIfVideoAd
        // ignores them outside the InGame scene.
        ChartboostSDK.Chartboost.showInterstitial(CBLocation.HomeScreen); // Showing the first chartboost ad for Home screen.
	}
	
	// Update is called once per frame
	void Update () {
        // If the scene is in game and the gameScreen is null finding the gameobject of the gamescreen and getting the script
        if (Application.loadedLevelName == "InGame")
        {
            // Each reference is looked up by object name until it is found. A destroyed object
            // compares equal to null, so the lookup runs again after InGame reloads.
            if (_gameScreen == null)
            {
                _gameScreen = GameObject.Find("GameController").GetComponent<GameScreen>();
            }
        }

        // If the scene is in game and the WatchAdforLives is null finding the gameobject of the watch ad and getting the script
        if (Application.loadedLevelName == "InGame")
        {
            if (_watchAdForLives == null)
            {
                // When a new WatchAdForLives is found, it starts with no shown ad recorded.
                adShown = false;
                // Needs the instantiated WatchAds4Lives prefab active in InGame, because
                // GetComponent is called directly on the result of Find.
                _watchAdForLives = GameObject.Find("WatchAds4Lives(Clone)").GetComponent<WatchAdForLives>();
            }
        }

        // If the scene is in game and the PlayerBehaviour is null finding the gameobject of the player and getting the script
        if (Application.loadedLevelName == "InGame")
        {
            if(_playerBehaviour == null)
            {
                _playerBehaviour = GameObject.Find("Player(Clone)").GetComponent<PlayerBehaviour>();
            }
        }
	}

    #region UM_Events
    /*This method will add all Ultimate Mobile events to the manager so that we get events in the particular functions that we want*/
    void AddUM_Events()
    {
        UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
        UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
        UM_AdManager.OnInterstitialOpen += HandleOnInterstitialOpen;

    }
    #endregion

    #region ChartBoostEvents
    /* This method will add all the events fetched from chartboost to the manager */
    void AddChartBoostEvents()
    {
        ChartboostSDK.Chartboost.didFailToLoadInterstitial += CBDidFailToLoadInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial += CBOnInterstisialsDismissed;
        ChartboostSDK.Chartboost.didCloseInterstitial += CBOnInterstisialsClosed;
        ChartboostSDK.Chartboost.didCacheInterstitial += CBDidCacheInterstitial;
        ChartboostSDK.Chartboost.didDisplayInterstitial += CBDidDisplayInterstitial;
    }
    #endregion

    /* Triggered from GameScreen class when the user dies and wants to see an ad to continue the level*/
    public void AdMobInterstitial()
    {
        // This uses _gameScreen as soon as it is called, so it depends on Update having found
        // GameController in InGame.
        StartCoroutine(AdTimer());
        _gameScreen.loader.SetActive(true);
    }

    /* Resposible to load and show the AD from the Ultimate Mobile plugin. There is an 8 second timer if it succesful then the ad is shown else 
     * if there is failure chartboost will be used to show the ad from the chartboost side */
    IEnumerator AdTimer()
    {
        // Resetting the phase lets the load handlers act for this new request.
        _adPhase = AdPhase.NoneLoaded;
        UM_AdManager.LoadInterstitialAd(); // Loading an AD from the UM_Level for admob
        // Example: if the UM ad opens at 3 s, _adPhase is Shown and nothing happens at 8 s. If
        // nothing has displayed by then, even a Chartboost ad that is still caching, this path
        // runs CheckIfVideoAd with adShown false.
        yield return new WaitForSeconds(8); // The 8 second timer to check for the AD
        if(_adPhase != AdPhase.Shown) // If the AD wasn't shown during the 8 seconds leting us know that the google ad is a fail
        {
            adShown = false;
            _adPhase = AdPhase.TimeOut; // Setting the AdPhase to timeout since admob was unsucessful
            CheckIfVideoAd(); // Triggering the CheckIfVideoAd
        }
    }

    /* If the interstitial ad from UM level loads then we get an event inside this method and we will call an interstitial ad */
    void HandleOnInterstitialLoaded()
    {
        // This guard stops a load that arrives after the timeout, or after an ad was already
        // shown, from showing a second ad.
        if (_adPhase != AdPhase.TimeOut && _adPhase != AdPhase.Shown)
        {
            UM_AdManager.ShowInterstitialAd();
        }
    }

    // Once the ad is displayed we get an event in this function
    void HandleOnInterstitialOpen()
    {
        // Opening is the reward point, because CheckIfVideoAd checks adShown.
        adShown = true;
        _adPhase = AdPhase.Shown; // Once the ad is good then we set the adPhase to Shown
        CheckIfVideoAd(); // Triggering the CheckIfVideoAd
    }

    // If the UM level ad loading fails then we will be calling chartboost interstitial ad
    void HandleOnInterstitialLoadFail()
    {
        // Only a request that is still pending hands over to Chartboost when it fails to load.
        if (_adPhase != AdPhase.TimeOut && _adPhase != AdPhase.Shown)
        {
            StartChartBoostInterstitial();
        }
    }

    void HandleOnInterstitialClosed()
    {

    }

    public void StartChartBoostInterstitial()
    {
        // This only downloads the ad. CBDidCacheInterstitial shows it if the request is still
        // pending.
        Chartboost.cacheInterstitial(chartBoostlocation); // Triggering the clip to be downloaded before it is displayed
    }

    //When the Charboost interstitial ad is cached then we trigger the interstitial event
    void CBDidCacheInterstitial(CBLocation location)
    {
        if (_adPhase != AdPhase.TimeOut && _adPhase != AdPhase.Shown)
        {
            ChartboostSDK.Chartboost.showInterstitial(chartBoostlocation);
        }
    }

    // Once the Ad has been displayed then this will trigger
    void CBDidDisplayInterstitial(CBLocation location)
    {
        adShown = true;
        _adPhase = AdPhase.Shown; // Once the ad is good then we set the adPhase to Shown
        CheckIfVideoAd(); // Triggering the CheckIfVideoAd
    }

    // If the loading of the chartboost ad fails then controls will be sent back to the gamescreen to perform the activities
    void CBDidFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        // CheckIfVideoAd runs with adShown false, so no lives or restart are granted. Setting
        // Shown afterwards makes the pending AdTimer skip its timeout call.
        if (_adPhase != AdPhase.Shown && _adPhase != AdPhase.TimeOut)
        {
            adShown = false;
            CheckIfVideoAd(); // Triggering the CheckIfVideoAd
            _adPhase = AdPhase.Shown;
        }
    }

    void CBOnInterstisialsDismissed(CBLocation location)
    {


    }

    void CBOnInterstisialsClosed(CBLocation location)
    {

    }

    // Once the Ad is either shown/timeout the control will be passed inside this method for to trigger the next steps
    public void CheckIfVideoAd()
    {
        // Outside InGame this does nothing, so ads on other screens change no game state.
        if (Application.loadedLevelName == "InGame")
        {
            _gameScreen.loader.SetActive(false);
            // If the ad playing was triggered from the Next Stage button then handling is done here
            if (_gameScreen.videoAdOn == false && _watchAdForLives.typeofAds == WatchAdForLives.TypeOfAd.NextLevel)
            {
                if (adShown == true) // If the ad was shown to the player lets add lives
                {
                    // Example: 1 life becomes 3. The ad type is then reset to None, so a later
                    // callback lands in the else branch and adds no more.
                    _playerBehaviour.lives += 2;

                    _watchAdForLives.lifeLine = false; // Telling the game that this is not a lifeline

                    _gameScreen.IsLifeLineAvailable();

                    adShown = false;
                    _watchAdForLives.typeofAds = WatchAdForLives.TypeOfAd.None;
                }
            }
            else if (_gameScreen.videoAdOn == false && _watchAdForLives.typeofAds == WatchAdForLives.TypeOfAd.Restart) // If the ad playing was triggered the Restart button the handling is done here
            {
                if (adShown == true) // To check if the ad is shown to the player
                {
                    PlayerPrefs.SetInt("AddMoreLives", 1); // Setting this to trur for giving the player 4 lifelines

                    GameObject.Find("GameController").GetComponent<GameScreen>().AdWatchedRestart4Lives();

                    _watchAdForLives.lifeLine = false;
                    adShown = false;
                    _watchAdForLives.typeofAds = WatchAdForLives.TypeOfAd.None;
                }
            }
            else
            {
                // Both close handlers run whichever button started the ad. Then the time scale
                // goes back to 1 so the game runs at normal speed again.
                GameObject.Find("GameController").GetComponent<GameScreen>().RestartButtonAdClosed();

                GameObject.Find("GameController").GetComponent<GameScreen>().NextStageButtonAdClosed();

                Time.timeScale = 1;
            }
            
        }
    }

    // If the admob adids are set based on the bool of androidVidAd we change the admob Ids
    public void AndroidChangeADType(bool androidVidAd)
    {
        // Chooses between two fixed pairs of interstitial unit IDs. The third argument is empty in
        // both cases.
        if (androidVidAd == true)
        {
            GoogleMobileAd.SetInterstisialsUnitID("ca-app-pub-0000000000000000/0000000001", "ca-app-pub-0000000000000000/0000000002", string.Empty);
        }
        else
        {
            GoogleMobileAd.SetInterstisialsUnitID("ca-app-pub-0000000000000000/0000000003", "ca-app-pub-0000000000000000/0000000004", string.Empty);
        }
    }
}
