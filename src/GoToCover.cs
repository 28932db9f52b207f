/*
 * Loads the scene named Lobby when the action is executed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToCover : CustomAction
{
    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        SceneManager.LoadScene("Lobby");
    }
}
