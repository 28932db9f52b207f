/*
 * Handles a lost run by pausing the game, loading an ad, logging an analytics event tagged with
 * the level, and showing the game-over prefab.
 */
using UnityEngine;
using Firebase.Analytics;

public class GameOver : CustomAction
{
    public GameObject gameOver;
    public Canvas canvas;

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        AppController.Instance.paused = true;
        // A time scale of 0 halts physics and any scaled-time Invoke calls while the game-over
        // screen is up.
        Time.timeScale = 0;
        AppController.Instance.LoadInterstitial();
        FirebaseAnalytics.LogEvent("GameOver_" + AppController.Instance.currentLevel);
        Instantiate(gameOver, canvas.transform);
    }
}
