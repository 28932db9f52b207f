/*
 * Runs a one-second countdown on a text field and picks which button is shown.
 */
using UnityEngine;
using TMPro;

public class Counter : CustomAction
{
    public int delay;
    public TextMeshProUGUI tx;
    public GameObject btn;
    public GameObject restart;

    public override void Init()
    {
        base.Init();
        // InvokeRepeating runs on scaled time, so the time scale is restored to 1 here; otherwise
        // a value of 0 left by a pause would stop the countdown.
        Time.timeScale = 1;
        InvokeRepeating("ShowTime", 0, 1.0f);
        btn.SetActive(false);
        restart.SetActive(true);
        // Once the first star has been taken, btn is shown instead of restart.
        if (AppController.Instance.takenStars[0])
        {
            btn.SetActive(true);
            restart.SetActive(false);
        }
    }

    void ShowTime()
    {
        // The current value is shown before it is decremented, so with delay 3 the text reads 3,
        // 2, 1, 0 and the invoke is cancelled on the call that reaches -1.
        tx.text = delay.ToString();
        delay--;
        if (delay < 0)
        {
            delay = 0;
            CancelInvoke();
        }
    }
}
