using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// Toggles sound and logs the new mute state to analytics.
/// </summary>
public class SetSound : CustomAction
{
    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        AppController.Instance.ToggleSound();
        // The mute value is read after the toggle, so the event records the new state.
        FirebaseAnalytics.LogEvent("SetSoundMute_" + AppController.Instance.mute);
    }
}
