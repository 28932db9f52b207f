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
        // While a next level exists, the button that goes on shows; after the last level, the one
        // that asks for new levels.
        bool hasNextLevel = AppController.Instance.GetNextLevel() != null;
        btnVideo.SetActive(hasNextLevel);
        btnNewLevels.SetActive(!hasNextLevel);
    }

}
