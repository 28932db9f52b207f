/*
 * Shows a start overlay in level scenes and removes it, unpausing the game, when the run begins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelStarted : CustomAction
{
    public GameObject tp;

    public override void Init()
    {
        base.Init();
        // A scene counts as a level when its name contains "Level".
        bool isLevel = (SceneManager.GetActiveScene().name.IndexOf("Level") >= 0);
        tp.SetActive(isLevel);
    }

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);
        // This clears the paused flag that InitLevel set during Init.
        AppController.Instance.paused = false;
        tp.SetActive(false);
    }
}
