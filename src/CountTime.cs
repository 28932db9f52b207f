/*
 * Shows the elapsed run time as text when the action is executed.
 */
using UnityEngine;
using TMPro;

public class CountTime : CustomAction
{
    public TextMeshProUGUI tx;

    private void Awake()
    {
        // The text is cleared on Awake so it stays blank until Execute fills it in.
        tx.text = string.Empty;
    }

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        tx.text = AppController.Instance.GetTime(AppController.Instance.currentTime);        
    }
}
