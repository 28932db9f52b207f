/*
 * Plays one of two completion sounds depending on how many stars the run earned.
 */
using UnityEngine;

public class CompleteSound : CustomAction
{
    public AudioSource sndStars;
    public AudioSource snd;

    public override void Init()
    {
        base.Init();
        
        int stars = AppController.Instance.currentStars;
        // Both sources are switched off first so that only one of them is left enabled: the star
        // sound at three or more stars, the other sound below that.
        sndStars.enabled = false;
        snd.enabled = false;
        if (stars >= 3)
        {
            sndStars.enabled = true;
        }
        else
        {
            snd.enabled = true;
        }
    }
}
