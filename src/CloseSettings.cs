/*
 * Registers its Controller with AppController on Awake. Running it unpauses the game, restores the
 * time scale, unregisters the controller and destroys its object.
 */
using UnityEngine;

public class CloseSettings : CustomAction {

    void Awake() {
        AppController.Instance.AddController(GetComponent<Controller>());
    }

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);
        AppController.Instance.paused = false;
        // A time scale of 1 restores normal time, so scaled updates and scaled waits run again
        // after the pause.
        Time.timeScale = 1f;
        AppController.Instance.RemoveController(GetComponent<Controller>());
        Destroy(this.gameObject);
    }

}
