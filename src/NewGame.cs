using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Resets game data and then raises the LevelSelect trigger through the app controller.
/// </summary>
public class NewGame : CustomAction
{
    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        AppController.Instance.NewGame();
        // The trigger is passed by name as a string, together with a null sender.
        AppController.Instance.Execute(null, AppController.Triggers.LevelSelect.ToString(), string.Empty);
    }
}
