/*
 * Ends a level run: it pauses, logs the result, updates the level's best stars and time, saves,
 * and shows the complete or game-over prefab.
 */
using UnityEngine;
using Firebase.Analytics;

public class LevelComplete : CustomAction
{
    public GameObject levelComplete;
    public GameObject gameOver;
    public Canvas canvas;

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);
        
        AppController.Instance.paused = true;
        Time.timeScale = 0;
        FirebaseAnalytics.LogEvent("LevelCompleted_"+ AppController.Instance.currentLevel);
        AppController.Instance.LoadInterstitial(false, false);
        AppController.Level level = AppController.Instance.GetCurrentLevel();
        // Only a better star count is stored, so replaying with fewer stars keeps the old best.
        if (AppController.Instance.currentStars > level.stars)
        {
            level.stars = AppController.Instance.currentStars;
        }
        // Only a three-star finish clears the save-point progress, so a lower finish keeps it for
        // the next attempt.
        if (AppController.Instance.currentStars >= 3)
        {
            AppController.Instance.returnFromSavedPoint = false;
            for (int i = 0; i < AppController.Instance.takenStars.Length; i++)
            {
                AppController.Instance.takenStars[i] = false;
            }


            // A stored time of 0 means no time has been recorded yet, so the first three-star
            // finish always writes its time.
            if ((AppController.Instance.currentTime < level.time) || level.time == 0)
            {
                level.time = AppController.Instance.currentTime;
            }

        }

        if(AppController.Instance.currentStars >= 3)
        {
            // Unlocks the current level's own locked flag; LockUnlock uses that flag when drawing
            // the level-select buttons.
            level.locked = false;
        }

        // Saving happens before the result screen is created, so the updated stars, time and lock
        // state are stored at that point.
        AppController.Instance.Save();

        if(AppController.Instance.currentStars >= 3)
        {
            Instantiate(levelComplete, canvas.transform);
        }
        else
        {
            Instantiate(gameOver, canvas.transform);
        }
    }
}
