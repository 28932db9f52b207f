using UnityEngine;

public class LevelCompleteController : Controller
{
	public Animator titleAnimator;

	private void Awake()
	{
		// Registers with AppController on Awake so it can be reached later.
		AppController.Instance.AddController(this);
	}

	public override void Init()
	{
		base.Init();
		titleAnimator.Play("scale");
	}

	/// <summary>
	/// Named Destroy rather than OnDestroy, so Unity does not call it on teardown.
	/// </summary>
	private void Destroy()
	{
		AppController.Instance.RemoveController(this);
	}
}
