/*
 * Colours a level-select entry's star icons. The level number comes from the page and the sibling
 * index, as in ShowLevel. Every icon is dimmed to starDisable, and then the first n icons are
 * brightened, where n is the level's earned stars. The star group is activated only when n is
 * positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowStars : CustomAction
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
		int lsItemsPerPage = AppController.Instance.lsItemsPerPage;
		int currentLSPage = AppController.Instance.currentLSPage;
		int levelNumber = currentLSPage * lsItemsPerPage + transform.GetSiblingIndex() + 1;
		int childCount = stars.transform.childCount;
		AppController.Level level = AppController.Instance.GetLevel(levelNumber);
		// When GetLevel returns null, the icons and the group are left untouched.
		if (level == null)
		{
			return;
		}
		for (int i = 0; i < childCount; i++)
		{
			Image star = stars.transform.GetChild(i).GetComponent<Image>();
			star.color = AppController.Instance.starDisable;
		}
		if (level.stars > 0)
		{
			stars.SetActive(true);
		}
		// level.stars must not exceed the number of icons, or GetChild throws.
		for (int j = 0; j < level.stars; j++)
		{
			Image star = stars.transform.GetChild(j).GetComponent<Image>();
			star.color = new Color(255f, 255f, 255f);
		}
	}
}
