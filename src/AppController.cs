/*
 * Holds the game's global state as a ScriptableObject asset: per-level tuning and progress, the
 * scene's Controllers, ad and sound state, and saving. Init runs on each scene load. It reads the
 * level number from the scene name, and does one-time setup (Firebase, mobile ads, level reset,
 * PlayerPrefs load) only while Instance is still null. It then registers and initializes every
 * Controller in the scene. Execute broadcasts a named trigger to the registered Controllers. A
 * failed interstitial load falls back to a Unity video ad. Progress is stored as JSON in
 * PlayerPrefs under key by Save and read back by Load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using Firebase;
using Firebase.Analytics;

[CreateAssetMenu(fileName = "AppController")]
public class AppController : ScriptableObject
{
    /// <summary>
    /// Per-level progress (stars, time, locked) plus tuning values; only stars, time and locked are
    /// saved, and index is filled in by Init from the array position.
    /// </summary>
    [System.Serializable]
    public class Level
    {
        public int stars;
        public int time;
        public bool locked;
        public int index;

        public int maxJumps = 2;
        public float maxSpeed = 10f;
        public float initialXJump = 60f;
        public float initialYJump = 200f;
        public float jumpX = 40;
        public float jumpY = 230;
        public float jumpXAmp = -5;
        public float jumpYAmp = 25;
        public float nextJumpReducer = 0.6f;

        public float elevatorSpeed = 5;
        public float elevatorMaxHeight = 30;

        public float transporterSpeed = 5;
        public float transporterMaxDistance = 30;

        public float rotatorSpeed = 1;

        public int vaporizeHit = 1;

        public Color bgColor = new Color(0, 0, 0, 255);
    }



    public enum Controllers
    {
        None,
        DeadZoneController,
        EndZoneController,
        BallController,
        PlayerBallController
    }

    /// <summary>
    /// Execute receives these names as strings through ToString() and looks up components by that
    /// name, so each member's name has to match a CustomAction component type name; renaming a
    /// member breaks the lookup.
    /// </summary>
    public enum Triggers
    {
        None,
        GameScene,
        JumpBall,
        JumpPlayerBall,
        GameOver,
        LevelComplete,
        ReverseAngularVelocity,
        Magnetize,
        LevelSelect,
        ChooseLevel,
        ShowLevel,
        ShowStars,
        ShowTimes,
        CountTime,
        StarTaken,
        SetSound,
        ShowSettings,
        CloseSettings,
        LevelStarted,
        AnimateStar,
        RestartLevel,
        WatchVideo,
        SoundShow,
        UpdateArrow,
        PlayBGSound,
        PlayClick,
        NewGame,
        LockUnlock,
        CheckLevels,
        GoToCover,
    }

    /// <summary>
    /// Stays null until the first Init finishes, and Init uses that null check to run its one-time
    /// setup only once per run of the app.
    /// </summary>
    public static AppController Instance = null;

    
    [HideInInspector]
    public List<Controller> controllers = new List<Controller>();
    [HideInInspector]
    public int currentLevel = -1;
    public float bannerEvery = 0;

    public float lastLevelTimeStarted = 0;
    public bool clear;
    public string key = "White Ball";
    public string url = "http://www.google.ro";
    public string unityGameID = string.Empty;
    public string androidBannerID = string.Empty;
    public float delayTime = 1f;
    public bool mute;
    public float starAnimShowAfter = .3f;
    public float starAnimDuration = 1f;

    [HideInInspector]
    public bool firstTime = true;

    public int currentLSPage;
    [HideInInspector]
    public int lsItemsPerPage;


    public Color starDisable;
    public int currentStars;
    public int currentTime;

    public bool paused;

    public Color arrowDisable;

    public AudioSource audioSource;

    public Level[] levels;

    [HideInInspector]
    public Vector3[] nextBallPos = new Vector3[3];
    public bool[] takenStars = new bool[3];


    /// <summary>
    /// Keeps UnavailableOther until the asynchronous dependency check completes and overwrites it.
    /// </summary>
    private Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

    private void InitFirebase()
    {
        // The continuation runs after the check completes, possibly after Init has already
        // returned, so Firebase may not be ready during the first scene's setup.
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
                InitializeFirebase();
            }
            else
            {
                Debug.LogError(
                  "Could not resolve all Firebase dependencies: " + dependencyStatus);
                // Firebase Unity SDK is not safe to use here.
            }
        });
    }

    private void InitializeFirebase()
    {
        Debug.Log("firebase started");
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
    }

    /// <summary>
    /// Relocks every level and zeroes its stars and time, resets the level-select page, then
    /// persists the result immediately.
    /// </summary>
    public void NewGame()
    {

        for (int i = 0; i < levels.Length; i++)
        {
            Level level = levels[i];
            level.locked = true;
            level.stars = 0;
            level.time = 0;
        }

        currentLSPage = 0;

        Save();
    }

    public void SendRepeatingNotifications()
    {

    }

    public void CancelRepeteadNotifications()
    {

    }

    [HideInInspector]
    public InterstitialAd interstitial;
    [HideInInspector]
    public bool canShowInterstitial;
    [HideInInspector]
    public bool isLoadingAd;

    /// <summary>
    /// Has the EventHandler signature so it can be subscribed to ad events directly; it does
    /// nothing unless an ad exists and has finished loading.
    /// </summary>
    public void ShowInterstitial(object sender = null, EventArgs args = null)
    {
        if (interstitial != null && AppController.Instance.interstitial.IsLoaded())
        {
            AppController.Instance.interstitial.Show();
            AppController.Instance.lastLevelTimeStarted = 0f;
        }        
    }

    /// <summary>
    /// Builds a new request only when no ad object exists and no Unity video is playing
    /// (isLoadingAd). canShow is stored so AdLoaded shows the ad as soon as it arrives. show only
    /// applies when an ad object already exists, so a call that starts a new load displays nothing
    /// unless canShow is true.
    /// </summary>
    public void LoadInterstitial(bool show = false, bool canShow = false)
    {
        if (interstitial == null && !isLoadingAd)
        {
            FirebaseAnalytics.LogEvent("IntestitialLoad");
            canShowInterstitial = canShow;
            interstitial = new InterstitialAd(androidBannerID);
            AdRequest request = new AdRequest.Builder().Build();
            interstitial.OnAdFailedToLoad += AdFailed;
            interstitial.OnAdLoaded += AdLoaded;
            interstitial.OnAdClosed += CloseInterstitial;
            interstitial.LoadAd(request);
        }
        else if(show)
        {
            ShowInterstitial();
        }
    }

    /// <summary>
    /// Displays the ad only if the LoadInterstitial call that started this load passed canShow.
    /// </summary>
    void AdLoaded(object sender = null, EventArgs args = null)
    {
        FirebaseAnalytics.LogEvent("IntestitialLoaded");
        if (canShowInterstitial)
        {
            ShowInterstitial();
        }
        
    }

    /// <summary>
    /// Destroys and drops the closed ad so the next LoadInterstitial builds a fresh request,
    /// because its guard skips loading while an ad object exists.
    /// </summary>
    void CloseInterstitial(object sender, EventArgs args)
    {
        FirebaseAnalytics.LogEvent("IntestitialClosed");
        interstitial.Destroy();
        interstitial = null;
    }

    /// <summary>
    /// Setting isLoadingAd blocks new interstitial requests until HandleShowResult clears it.
    /// </summary>
    void LoadUnityVideo()
    {
        
        FirebaseAnalytics.LogEvent("UnityVideoLoad");
        isLoadingAd = true;
        ShowOptions o = new ShowOptions();
        o.resultCallback = HandleShowResult;
        Advertisement.Show("video", o);
    }

    /// <summary>
    /// Every outcome clears isLoadingAd. Finished and Skipped also reset lastLevelTimeStarted, as
    /// showing an interstitial does, but Failed leaves it unchanged.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            isLoadingAd = false;
            AppController.Instance.lastLevelTimeStarted = 0f;
        }
        else if (result == ShowResult.Skipped)
        {
            AppController.Instance.lastLevelTimeStarted = 0f;
            isLoadingAd = false;
        }
        else if (result == ShowResult.Failed)
        {
            isLoadingAd = false;
        }
    }

    /// <summary>
    /// Clears the failed ad so later loads can start again, and fills the slot with a Unity video
    /// instead.
    /// </summary>
    void AdFailed(object sender, EventArgs args)
    {
        FirebaseAnalytics.LogEvent("IntestitialFailed");
        interstitial.Destroy();
        interstitial = null;
        LoadUnityVideo();
    }

    [HideInInspector]
    public bool returnFromSavedPoint = false;

    public void Init()
    {
        currentLevel = -1;
        paused = false;
        Time.timeScale = 1f;
        string sceneName = SceneManager.GetActiveScene().name;

        // Scene names need at least five characters. For example, "Scene12" leaves "12".
        string levelString = sceneName.Substring(5); // ignoring Scene
        // The pattern only asks for a digit somewhere in the remainder. A menu scene with no
        // digits leaves currentLevel at -1, while "Scene7" becomes level 7 because int.Parse needs
        // the whole remainder to be an integer.
        bool isLevel = Regex.IsMatch(levelString, @"\d");
        if (isLevel)
        {
            currentLevel = int.Parse(levelString);
        }
        // Set back to true only inside the one-time block below, so PlayBGSound is triggered on
        // the first Init alone.
        firstTime = false;

        if (Instance == null)
        {
            
            takenStars = new bool[3] { false, false, false };
            nextBallPos = new Vector3[3] { new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0) };
            returnFromSavedPoint = false;

            InitFirebase();

            MobileAds.Initialize(androidBannerID);
            CancelRepeteadNotifications();
            SendRepeatingNotifications();
            firstTime = true;
            // Starts the timer negative. For example, with bannerEvery 120 it starts at -120.
            lastLevelTimeStarted = -bannerEvery;
            mute = false;
            currentLSPage = 0;

            // GetLevel is 1-based, so i + 1 maps to levels[i]; these defaults remain for any level
            // that Load finds no saved data for.
            for (int i = 0; i < levels.Length; i++)
            {
                Level lvl = GetLevel(i + 1);
                lvl.time = 0;
                lvl.stars = 0;
                lvl.locked = true;
                lvl.index = i;
            }

            // Clear checks the same flag again, so saved data is deleted only when clear is set;
            // Load then finds nothing and keeps the defaults.
            if (clear)
            {
                Clear();
            }
            Load();
        }

        // Assigned after the setup block, so every later Init skips that block.
        Instance = this;

        controllers.Clear();

        // Two passes are used so every controller is registered before any Init runs; a
        // controller's Init can then Execute triggers that reach controllers found after it.
        Controller[] newControllerList = GameObject.FindObjectsOfType<Controller>();
        for (int i = 0; i < newControllerList.Length; i++)
        {
            controllers.Add(newControllerList[i]);
        }

        for (int i = 0; i < newControllerList.Length; i++)
        {
            newControllerList[i].Init();
        }

        if (firstTime)
        {
            Execute(null, Triggers.PlayBGSound.ToString(), string.Empty);
        }

        TriggerSoundVolume();
    }

    /// <summary>
    /// For controllers created after Init; registers and initializes a single one.
    /// </summary>
    public void AddController(Controller controller)
    {
        controllers.Add(controller);
        controller.Init();
    }

    public void RemoveController(Controller controller)
    {
        controllers.Remove(controller);
    }

    /// <summary>
    /// Looks up a component by its type name on each registered controller, and every match
    /// receives the same sender and data, in registration order.
    /// </summary>
    public void Execute<T>(Controller sender, string actionType, T data)
    {
        for (int i = 0; i < controllers.Count; i++)
        {
            Controller c = controllers[i];
            CustomAction ca = c.GetComponent(actionType) as CustomAction;
            if (ca != null)
            {
                ca.Execute(sender, data);
            }
        }
    }

    /// <summary>
    /// Level numbers are 1-based. Anything outside 1..levels.Length returns null, so
    /// GetCurrentLevel is null on non-level scenes (currentLevel -1) and GetNextLevel is null after
    /// the last level.
    /// </summary>
    public Level GetLevel(int i)
    {
        if(i < 1)
        {
            return null;
        }

        if(i > levels.Length)
        {
            return null;
        }

        return levels[i - 1];
    }

    public Level GetCurrentLevel()
    {
        return GetLevel(currentLevel);
    }

    public Level GetNextLevel()
    {
        return GetLevel(currentLevel + 1);
    }

    public int GetNumLevels()
    {
        return levels.Length;
    }

    /// <summary>
    /// AudioListener.volume is global, so muting silences every audio source in the game.
    /// </summary>
    void TriggerSoundVolume()
    {
        if (mute)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    public void ToggleSound()
    {
        mute = !mute;

        TriggerSoundVolume();


        Save();
    }

    [System.Serializable]
    class SaveLevel
    {
        public int stars;
        public int time;
        public bool locked;
    }

    [System.Serializable]
    class DataToSave
    {
        public bool mute;
        public int currentLSPage;
        public SaveLevel[] levels;
    }

    /// <summary>
    /// Deletes the whole save entry under key, but only while the clear flag is set.
    /// </summary>
    public void Clear()
    {
        if (clear)
        {
            PlayerPrefs.DeleteKey(key);
        }

    }

    /// <summary>
    /// PlayerPrefs.GetString returns an empty string for a missing key, which leaves the current
    /// values untouched. If the save holds fewer levels than the asset, the extra levels keep their
    /// values. For example, with 10 saved and 12 defined, levels 11 and 12 stay as Init set them.
    /// </summary>
    public void Load()
    {
        string jsonData = PlayerPrefs.GetString(key);

        if (jsonData.Length > 0)
        {
            DataToSave loadedData = JsonUtility.FromJson<DataToSave>(jsonData);

            mute = loadedData.mute;
            currentLSPage = loadedData.currentLSPage;
            if (loadedData.levels != null)
            {
                for (int i = 0; i < levels.Length; i++)
                {
                    if (i < loadedData.levels.Length)
                    {
                        levels[i].stars = loadedData.levels[i].stars;
                        levels[i].time = loadedData.levels[i].time;
                        levels[i].locked = loadedData.levels[i].locked;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The level array always has levels.Length entries, each copying only stars, time and locked.
    /// </summary>
    public void Save()
    {
        DataToSave data = new DataToSave();

        data.mute = mute;
        data.currentLSPage = currentLSPage;

        data.levels = new SaveLevel[levels.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            Level lvl = levels[i];

            SaveLevel saveLvl = new SaveLevel();

            saveLvl.stars = lvl.stars;
            saveLvl.time = lvl.time;
            saveLvl.locked = lvl.locked;

            data.levels[i] = saveLvl;
        }

        string jsonData = JsonUtility.ToJson(data);

        PlayerPrefs.SetString(key, jsonData);
    }

    /// <summary>
    /// Treats time as a count of delayTime-second ticks, since totalSec works out to time *
    /// delayTime. Seconds are rounded up, and the last field is the gap to that next whole second
    /// in milliseconds, padded to three digits. For example, with delayTime 0.1 and time 23 you get
    /// 2.3 s, which becomes "00:03:700". With delayTime 1 and time 75 you get "01:15:000".
    /// </summary>
    public string GetTime(int time)
    {
        float oneSecInMilli = 1f / delayTime;
        float totalSec = (1f * time) / oneSecInMilli;

        float sec = Mathf.Ceil(totalSec) % 60;
        float min = Mathf.Floor(Mathf.Ceil(totalSec) / 60);

        string secStr = sec.ToString();
        if (secStr.Length == 1)
        {
            secStr = "0" + secStr;
        }
        string millisStr = (Mathf.Round((Mathf.Ceil(totalSec) - totalSec) * 1000)).ToString();
        if (millisStr.Length == 1)
        {
            millisStr = "0" + millisStr;
        }
        if (millisStr.Length == 2)
        {
            millisStr = "0" + millisStr;
        }
        string minStr = min.ToString();
        if (minStr.Length == 1)
        {
            minStr = "0" + minStr;
        }


        return minStr + ":" + secStr + ":" + millisStr;
    }
}
