/*
 * Clears save-point progress and reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel : CustomAction
{
    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        AppController.Instance.returnFromSavedPoint = false;
        // Clearing the flags makes InitLevel recount zero stars on the reload.
        for (int i = 0; i < AppController.Instance.takenStars.Length; i++)
        {
            AppController.Instance.takenStars[i] = false;
        }

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
