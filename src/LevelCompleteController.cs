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
	/// Unity calls this on teardown, so AppController keeps no destroyed controller.
	/// </summary>
	private void OnDestroy()
	{
		AppController.Instance.RemoveController(this);
	}
}
