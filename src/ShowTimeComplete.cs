/*
 * Shows the finishing time, formatted by GetTime, only when the level ended with exactly three
 * stars.
 */
using TMPro;

public class ShowTimeComplete : CustomAction
{
	public TextMeshProUGUI tx;

	public override void Init()
	{
		base.Init();
		Execute(null, string.Empty);
	}

	public override void Execute<T>(Controller sender, T data)
	{
		base.Execute(sender, data);
		int currentTime = AppController.Instance.currentTime;
		int currentStars = AppController.Instance.currentStars;
		tx.text = AppController.Instance.GetTime(currentTime);
		// The text is set first and then cleared, so any star count other than 3 leaves the label
		// empty.
		if (currentStars != 3)
		{
			tx.text = string.Empty;
		}
	}
}
