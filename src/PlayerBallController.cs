/*
 * Places the player ball on return to a saved point, then behaves as a PhysController.
 */
using UnityEngine;

public class PlayerBallController : PhysController
{
    public override void Init()
    {
        base.Init();
        if (AppController.Instance.returnFromSavedPoint)
        {
            // Each taken star overwrites the position, so the last one wins. With takenStars
            // {true, false, true}, the ball ends at nextBallPos[2].
            for (int i = 0; i < AppController.Instance.takenStars.Length; i++)
            {
                if (AppController.Instance.takenStars[i])
                {
                    this.gameObject.transform.position = AppController.Instance.nextBallPos[i];
                }
            }
        }
    }
}
