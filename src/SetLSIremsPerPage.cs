using UnityEngine;

/// <summary>
/// Sets items per page to this object's child count.
/// </summary>
public class SetLSIremsPerPage : CustomAction
{
    public override void Init()
    {
        base.Init();
        // LockUnlock uses this value to turn a button's sibling index into a level index.
        AppController.Instance.lsItemsPerPage = transform.childCount;
    }
}
