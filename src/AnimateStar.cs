/*
 * Moves the sender's star to the matching slot in `stars`, but only when the index passed as data
 * equals AppController's `currentStars` minus one. It then plays a sound. A coroutine then hides
 * the star halfway through the move and reports StarTaken with that index to AppController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimateStar : CustomAction {

    public GameObject stars;

    private GameObject star;
    private int currentStar;
    public AudioSource snd;
    
    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);
        // The data goes through its string form, so the int 2 and the string "2" both give 2; text
        // that isn't a number makes Convert throw.
        currentStar = Convert.ToInt32(data.ToString());
        star = sender.gameObject;
        // Slots are zero-based, so with `currentStars` at 3 only the star whose data is 2 moves,
        // and it goes to child 2 of `stars`.
        int starIndex = AppController.Instance.currentStars - 1;
        if (currentStar == starIndex) {
            GameObject destStar = stars.transform.GetChild(starIndex).gameObject;
            Vector3 destStarPos = destStar.transform.position;
            // move the star to the slot obtained
            iTween.MoveTo(star, destStarPos, AppController.Instance.starAnimDuration);
            snd.Play();
            StartCoroutine(AnimReady(star, currentStar));
        }
    }

    IEnumerator AnimReady(GameObject star, int currentStar) {
        // Halving the duration hides the star mid-flight, for example after 0.5 seconds of a
        // 1-second move.
        yield return new WaitForSeconds(AppController.Instance.starAnimDuration * 0.5f);
        
        star.SetActive(false);
        // Send a message to the AppController telling that this star has been taken
        AppController.Instance.Execute(null, AppController.Triggers.StarTaken.ToString(), currentStar);
    }

}
