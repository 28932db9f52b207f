/*
 * Plays background audio on an object that stays loaded across scene changes.
 */
using UnityEngine;

public class PlayBGSound : CustomAction
{
    private void Awake()
    {
        // Keeps the object, and so the playing audio, alive when a new scene loads.
        DontDestroyOnLoad(gameObject);
    }

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        GetComponent<AudioSource>().Play();        
    }
}
