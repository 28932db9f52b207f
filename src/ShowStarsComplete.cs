/*
 * Hides the first currentStars children of the stars group, once on Init and again on each
 * Execute.
 */
using UnityEngine;

public class ShowStarsComplete : CustomAction
{
	public GameObject stars;

	public override void Init()
	{
		base.Init();
		Execute(null, string.Empty);
	}

	public override void Execute<T>(Controller sender, T data)
	{
		base.Execute(sender, data);
		int currentStars = AppController.Instance.currentStars;
		// currentStars must not exceed the child count, or GetChild throws.
		for (int i = 0; i < currentStars; i++)
		{
			GameObject star = stars.transform.GetChild(i).gameObject;
			star.SetActive(false);
		}
	}
}
