/*
 * Prepares run state when a scene starts and decides when to show interstitial ads. Awake
 * initialises the referenced AppController. Init resets time, stars and pause, and shows the top
 * bar only in scenes whose name contains "Level". When returning from a save point, Init recounts
 * the stars already taken. In level scenes both Init and Start pass through ShowInterstitial,
 * which shows an ad only after enough real time has gone by; in other scenes a first session loads
 * an ad after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class InitLevel : CustomAction
{
    public AppController appController;
    public GameObject topBar;

    private void Awake()
    {
        // Awake runs before this object's Start, so the controller is already initialised when
        // Start reads AppController.Instance.
        appController.Init();
    }


    public override void Init()
    {
        base.Init();

        AppController.Instance.currentTime = 0;
        AppController.Instance.currentStars = 0;
        AppController.Instance.paused = true;
        topBar.SetActive(false);
        bool isLevel = (SceneManager.GetActiveScene().name.IndexOf("Level") >= 0);
        topBar.SetActive(isLevel);

        if (isLevel)
        {
            if (AppController.Instance.returnFromSavedPoint)
            {
                // After a save point, currentStars is rebuilt from the takenStars flags, so a run
                // that had two flags set starts with 2.
                for (int i = 0; i < AppController.Instance.takenStars.Length; i++)
                {
                    if (AppController.Instance.takenStars[i])
                    {
                        AppController.Instance.currentStars++;
                    }
                }
            }

            ShowInterstitial();
        }
        
    }

    private void Start()
    {
        bool isLevel = (SceneManager.GetActiveScene().name.IndexOf("Level") >= 0);

        if (isLevel)
        {
            ShowInterstitial();
        }
        else if(AppController.Instance.firstTime)
        {
            // Called by name through Invoke, so the method name must match this string.
            Invoke("DelayLoadInterstial", 1.5f);
        }
    }

    void DelayLoadInterstial()
    {
        AppController.Instance.LoadInterstitial();
    }

    void OnDestroy()
    {
    }

    public void ShowInterstitial()
    {
        // Real time is used so that a time scale of 0 does not freeze the gap; with bannerEvery
        // 120, a last start at 100 and a current time of 230, the 130 seconds pass the check and
        // the stamp moves to 230.
        float time = Time.realtimeSinceStartup - AppController.Instance.lastLevelTimeStarted;
        if (time >= AppController.Instance.bannerEvery)
        {
            // Updating the stamp before showing the ad means a second call right after finds
            // almost no elapsed time and skips the ad, as long as bannerEvery is above zero.
            AppController.Instance.lastLevelTimeStarted = Time.realtimeSinceStartup;
            AppController.Instance.ShowInterstitial();
        }
    }
}
