/*
 * Sets the jump count of the JumpBall on the same object back to zero.
 */
using UnityEngine;

public class RechargeJumpBall : CustomAction
{
    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);

        JumpBall jb = GetComponent<JumpBall>();
        // This is what allows a JumpBall that starts at -1 to jump at all.
        jb.Reset();
    }
}
