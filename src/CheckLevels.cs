/*
 * Opens AppController's `url` through Application.OpenURL each time the action runs.
 */
using UnityEngine;

public class CheckLevels : CustomAction
{

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);
        Application.OpenURL(AppController.Instance.url);
    }
}
