using UnityEngine;

public class Show : CustomAction
{
	public float delay;

	public bool executeOnInit;

	public GameObject gm;

	public override void Init()
	{
		base.Init();
		// Only when there is no target or it starts hidden does this run; executeOnInit queues the
		// delayed show, then the target is hidden until it fires.
		if (gm == null || !gm.activeSelf)
		{
			if (executeOnInit)
			{
				Execute(null, string.Empty);
			}
			if (gm != null)
			{
				gm.SetActive(false);
			}
		}
	}

	public override void Execute<T>(Controller sender, T data)
	{
		base.Execute(sender, data);
		// With delay 0 the show still happens through Invoke, not synchronously.
		Invoke("DoShow", delay);
	}

	private void DoShow()
	{
		if (gm == null)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gm.SetActive(true);
		}
	}
}
