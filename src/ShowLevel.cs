/*
 * Labels a level-select entry with its level number, worked out from the current page and the
 * entry's position among its siblings.
 */
using TMPro;

public class ShowLevel : CustomAction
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
		// Page 2 at 9 per page and sibling index 3 gives 2*9+3+1 = 22; the +1 makes numbering
		// start at 1.
		int levelNumber = currentLSPage * lsItemsPerPage + transform.GetSiblingIndex() + 1;
		tx.text = levelNumber.ToString();
	}
}
