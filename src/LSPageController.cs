using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves the level-select screen by sign pages per executed item entry, clamping the result to the
/// valid page range.
/// </summary>
public class LSPageController : UIController
{
    public int sign;
    #region Mtds

    protected override void ExecuteItem()
    {
        // If the last level before the page that sign moves to is locked (kept between the first
        // page's last level and the last level), the base hook is skipped and the page stays
        // unchanged.
        AppController.Level level = AppController.Instance.GetLevel(Mathf.Clamp((AppController.Instance.currentLSPage + sign) * AppController.Instance.lsItemsPerPage, AppController.Instance.lsItemsPerPage, AppController.Instance.levels.Length));
        if (level.locked)
        {
            return;
        }
        base.ExecuteItem();
        int page = AppController.Instance.currentLSPage;
        page += sign;
        if (page <= 0)
            page = 0;
        // Example: 25 levels at 12 per page gives ceil(25/12) = 3 pages, so page stays within
        // 0..2.
        int numOfPages = Mathf.CeilToInt((1f * AppController.Instance.levels.Length) / AppController.Instance.lsItemsPerPage);
        if (page >= numOfPages - 1)
            page = numOfPages - 1;
        AppController.Instance.currentLSPage = page;
        AppController.Instance.Save();
    }
    #endregion
}
