/*
 * Logs an analytics event, then loads the level scene picked by a button on the paged level list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class ChooseLevel : CustomAction {

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);
        int itemsPerPage = AppController.Instance.lsItemsPerPage;
        int page = AppController.Instance.currentLSPage;
        int offset = page * itemsPerPage;
        // The page is zero-based and level numbers start at 1. For example, page 1 with 12 items
        // per page and sibling index 3 gives 12 + 3 + 1 = 16, which loads "Level16".
        int sceneNo = offset + sender.gameObject.transform.GetSiblingIndex() + 1;
    
        FirebaseAnalytics.LogEvent("ChooseLevel_" + sceneNo);        
        SceneManager.LoadScene("Level" + sceneNo);
    }
}
