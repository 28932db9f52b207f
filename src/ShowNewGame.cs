/*
 * Shows the ng object only on a first run while the first level is unlocked, and hides it
 * otherwise.
 */
using UnityEngine;

public class ShowNewGame : CustomAction
{
	public GameObject ng;

	public override void Init()
	{
		base.Init();
		Execute(null, string.Empty);
	}

	public override void Execute<T>(Controller sender, T data)
	{
		base.Execute(sender, data);
		if (ng != null)
		{
			// Hiding first means each Execute sets the state anew.
			ng.SetActive(false);
			if (AppController.Instance.firstTime && !AppController.Instance.levels[0].locked)
			{
				ng.SetActive(true);
			}
		}
	}
}
