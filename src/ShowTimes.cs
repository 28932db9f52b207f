/*
 * Shows the recorded time for a level-select entry's level, found from the page and the sibling
 * index as in ShowLevel.
 */
using TMPro;

public class ShowTimes : CustomAction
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
		int lsItemsPerPage = AppController.Instance.lsItemsPerPage;
		int currentLSPage = AppController.Instance.currentLSPage;
		int levelNumber = currentLSPage * lsItemsPerPage + transform.GetSiblingIndex() + 1;
		AppController.Level level = AppController.Instance.GetLevel(levelNumber);
		// GetLevel gives null past the last level, which then shows no time.
		int time = level == null ? 0 : level.time;
		tx.text = AppController.Instance.GetTime(time);
		// A time of 0, including the null-level case, clears the label instead of showing
		// GetTime's text for 0.
		if (time == 0)
		{
			tx.text = string.Empty;
		}
	}
}
