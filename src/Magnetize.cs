/*
 * Snaps this object's x position next to the sender's x.
 */
using UnityEngine;

public class Magnetize : CustomAction
{

    private void Awake()
    {
    }

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        Vector3 pos = transform.position;
        // The offset is half the sender's x scale, so a sender at x 4 with scale 2 puts this
        // object at 5, and a negative scale puts it on the left.
        pos.x = sender.transform.position.x + (0.5f * sender.transform.localScale.x);
        transform.position = pos;
    }
}
