using UnityEngine;

public class CheckNextLevel : CustomAction {
    
    public GameObject btnVideo;
    public GameObject btnNewLevels;

    public override void Init()
    {
        base.Init();
        // Runs the action once on init, with no sender and empty data.
        Execute(null, "");
    }

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);
    }

}
