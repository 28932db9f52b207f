/*
 * Moves an object up and down each frame between its start height and a turning height, with speed
 * and limit taken from the current level.
 */
using UnityEngine;

public class Elevator : CustomAction
{
    /// <summary>
    /// Incremented once per frame, so a negative value is the number of frames to wait before
    /// moving.
    /// </summary>
    public int delay;
    private float sign = 1;
    private Vector3 cPos;
    private Vector3 iPos;
    private AppController.Level level;

    private void Awake()
    {
        cPos = transform.position;
        iPos = transform.position;
        // Speed is multiplied by the y scale until the first turn sets sign to ±1, and a negative
        // y scale makes the object move down first.
        sign = gameObject.transform.localScale.y;
    }

    private void Update()
    {
        delay++;
        if (delay >= 0 && AppController.Instance != null)
        {
            // The level is fetched lazily and cached, and movement is skipped on frames where it
            // is still null.
            if(level == null)
            {
                level = AppController.Instance.GetCurrentLevel();
            }

            if (level != null)
            {
                cPos.y += Time.deltaTime * level.elevatorSpeed * sign;
                // An upright object bounces between its start y and elevatorMaxHeight, while a
                // flipped one bounces between -elevatorMaxHeight and its start y.
                if (gameObject.transform.localScale.y >= 0)
                {
                    if (cPos.y >= level.elevatorMaxHeight)
                    {
                        sign = -1;
                    }
                    if (cPos.y <= iPos.y)
                    {
                        sign = 1;
                    }
                }
                else
                {
                    if (cPos.y <= -level.elevatorMaxHeight)
                    {
                        sign = 1;
                    }
                    if (cPos.y >= iPos.y)
                    {
                        sign = -1;
                    }
                }
                // cPos holds the position separately from the transform, so the next frame
                // continues from it rather than from the transform.
                transform.position = cPos;
            }
        }
    }
}
