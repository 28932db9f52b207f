/*
 * Pauses the game by setting the time scale to zero, then adds a new settings menu instance under
 * the canvas on each Execute.
 */
using UnityEngine;

public class ShowSettings : CustomAction
{
	public GameObject settingsMenu;

	public Canvas canvas;

	public override void Execute<T>(Controller sender, T data)
	{
		base.Execute(sender, data);
		AppController.Instance.paused = true;
		Time.timeScale = 0f;
		Instantiate(settingsMenu, canvas.transform);
	}
}
