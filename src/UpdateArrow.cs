/*
 * Greys a level-select page arrow when it cannot be used, with the direction taken from the
 * LSPageController on the same object. The back arrow (sign -1) is greyed on page 0. The forward
 * arrow (sign 1) is greyed on the last page, or when the level that opens the next page is locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateArrow : CustomAction
{
	private LSPageController pageController;

	private Image img;

	private Color iCol;

	public override void Init()
	{
		base.Init();
		pageController = GetComponent<LSPageController>();
		img = GetComponent<Image>();
		iCol = img.color;
		Execute(null, string.Empty);
	}

	public override void Execute<T>(Controller sender, T data)
	{
		base.Execute(sender, data);
		// Restoring the original colour first stops an earlier dimming from persisting across page
		// changes.
		img.color = iCol;
		if (pageController.sign == -1 && AppController.Instance.currentLSPage == 0)
		{
			img.color = AppController.Instance.arrowDisable;
		}
		// Rounds the page count up: 20 levels at 9 per page gives ceil(2.22) - 1 = 2.
		int lastPage = (int)Mathf.Ceil(1f * AppController.Instance.levels.Length / AppController.Instance.lsItemsPerPage) - 1;
		// Any sign other than 1 stops here, keeping the colour from the page-0 check.
		if (pageController.sign != 1)
		{
			return;
		}
		if (AppController.Instance.currentLSPage >= lastPage)
		{
			img.color = AppController.Instance.arrowDisable;
			return;
		}
		// Dim by default; brighten only when the last level of this page, which opens the next page,
		// is unlocked.
		img.color = AppController.Instance.arrowDisable;
		// On page 0 at 9 per page, this looks up level 9.
		AppController.Level level = AppController.Instance.GetLevel((AppController.Instance.currentLSPage + 1) * AppController.Instance.lsItemsPerPage);
		if (!level.locked)
		{
			img.color = iCol;
		}
	}
}
