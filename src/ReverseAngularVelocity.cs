/*
 * Reverses and halves the spin of the GameObject passed as data.
 */
using UnityEngine;

public class ReverseAngularVelocity : CustomAction
{
    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        // The data must be a GameObject with a Rigidbody2D, for example 200 becomes -100.
        GameObject go = data as GameObject;

        Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
        rb.angularVelocity = -rb.angularVelocity * 0.5f;
    }
}
