/*
 * Clears save-point progress and loads the level selection scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelect : CustomAction
{
    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        AppController.Instance.returnFromSavedPoint = false;
        // Clearing the star flags means the next level entered starts without carried-over stars.
        for (int i = 0; i < AppController.Instance.takenStars.Length; i++)
        {
            AppController.Instance.takenStars[i] = false;
        }

        SceneManager.LoadScene("LevsSelection");
    }
}
