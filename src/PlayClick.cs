/*
 * Plays the assigned audio source when executed.
 */
using UnityEngine;

public class PlayClick : CustomAction
{
    public AudioSource auS;

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        auS.Play();
    }
}
