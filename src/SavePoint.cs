/*
 * Stores this save point's position in the controller under its sibling index.
 */
using UnityEngine;

public class SavePoint : CustomAction
{
    public override void Init()
    {
        base.Init();
        int index = transform.GetSiblingIndex();
        // nextBallPos must have an entry for every save point sibling under the parent.
        AppController.Instance.nextBallPos[index] = gameObject.transform.position;
        
    }

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);
    }
}
