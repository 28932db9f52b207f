/*
 * Hides a star when it is taken. On a saved-point return, Init restores its hidden state from
 * takenStars, and Execute hides it when the data names its sibling index.
 */
using System;

public class StarTaken : CustomAction
{
	private int currentStar;

	public override void Init()
	{
		base.Init();
		if (AppController.Instance.returnFromSavedPoint)
		{
			int siblingIndex = transform.GetSiblingIndex();
			gameObject.SetActive(!AppController.Instance.takenStars[siblingIndex]);
		}
	}

	public override void Execute<T>(Controller sender, T data)
	{
		base.Execute(sender, data);
		int siblingIndex = transform.GetSiblingIndex();
		// The data is parsed through ToString, so an int 2 and a string "2" both match;
		// non-numeric text throws.
		currentStar = Convert.ToInt32(data.ToString());
		if (currentStar == siblingIndex)
		{
			gameObject.SetActive(false);
		}
	}
}
