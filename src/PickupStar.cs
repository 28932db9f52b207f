/*
 * Records a picked-up star, plays its animation and, after a delay, raises the AnimateStar
 * trigger.
 */
using UnityEngine;

public class PickupStar : CustomAction
{
    /// <summary>
    /// Holds the star count from before this pickup, which is later passed as the trigger's data.
    /// </summary>
    private int currentStar;

    public override void Init()
    {
        base.Init();
        GetComponent<Animator>().enabled = false;
    }

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        currentStar = AppController.Instance.currentStars;
        int index = transform.GetSiblingIndex();
        // A star's flag is set only if it is the first star or the star before it is already
        // flagged, while currentStars is incremented in every case.
        if(index == 0)
        {
            AppController.Instance.takenStars[index] = true;
        }
        else if(AppController.Instance.takenStars[index-1])
        {
            AppController.Instance.takenStars[index] = true;
        }
        AppController.Instance.currentStars++;
        GetComponent<Animator>().enabled = true;
        // Turning off the collider stops the same star from being collected again.
        GetComponent<Collider2D>().enabled = false;        

        // Called by name after starAnimShowAfter seconds of scaled time.
        Invoke("AnimReady", AppController.Instance.starAnimShowAfter);
    }

    void AnimReady()
    {
        AppController.Instance.Execute(GetComponent<Controller>(), AppController.Triggers.AnimateStar.ToString(), currentStar);
    }
}
