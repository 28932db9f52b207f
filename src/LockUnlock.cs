/*
 * Shows or hides the lock overlay on a level-select button and turns the button's input off while
 * it is locked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LockUnlock : CustomAction
{
    public GameObject lc;
    public GameObject bgLock;

    public override void Init()
    {
        base.Init();
        Execute(null, string.Empty);
    }

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        lc.SetActive(false);
        bgLock.SetActive(false);
        int itemsPerPage = AppController.Instance.lsItemsPerPage;
        int currentPage = AppController.Instance.currentLSPage;
        // The global level index is page times items per page plus the button's sibling index, for
        // example page 1 with 8 per page and sibling 2 gives level 10.
        int index = currentPage * itemsPerPage + transform.GetSiblingIndex();
        AppController.Level lv = AppController.Instance.GetLevel(index);

        // Level 0 is never drawn as locked, while any other level stays locked unless it exists
        // and its locked flag is false.
        if(index > 0)
        {
            lc.SetActive(true);
            bgLock.SetActive(true);
            if (lv != null && !lv.locked)
            {
                lc.SetActive(false);
                bgLock.SetActive(false);
            }
        }



        // Both Button and UIController must be present on this object, and both follow the
        // overlay: they are disabled while it is visible.
        GetComponent<Button>().enabled = !lc.activeSelf;

        GetComponent<UIController>().enabled = !lc.activeSelf;
     }
}
