/*
 * Pushes a ball with a level-tuned force on each execute and counts the jumps until maxJumps is
 * reached.
 */
using UnityEngine;

public class JumpBall : CustomAction
{
    public AudioSource snd;
    /// <summary>
    /// Starts at -1, so no jump happens until Reset sets it to 0, which RechargeJumpBall does.
    /// </summary>
    private int numJumps = -1;
    private int maxJumps = 0;
    private float lastXSign = 0;
    private bool firstJump = true;
    private AppController.Level level;

    public void Reset()
    {
        numJumps = 0;
    }

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);
        level = AppController.Instance.GetCurrentLevel();
        maxJumps = level.maxJumps;

        if (numJumps >= 0 && numJumps < maxJumps)
        {
            Rigidbody2D rb = GetComponent<Rigidbody2D>();
            // Spin direction sets the horizontal push. When angular velocity is 0, the last
            // non-zero sign is reused, and that sign is 0 before any spin.
            float sign = Mathf.Sign(rb.angularVelocity);
            float xSignJump = Mathf.Sign(rb.velocity.x);
            if(rb.angularVelocity == 0)
            {
                sign = lastXSign;
            }
            else
            {
                lastXSign = sign;
            }
            // The ball is pushed against its spin, for example jumpX 100 with sign 1 gives -100
            // plus vx times jumpXAmp.
            float x = level.jumpX * -sign + (rb.velocity.x * level.jumpXAmp);
            // Multiplying by Sign(vx) makes the lift grow with absolute speed, so it is jumpY plus
            // |vx|·jumpYAmp.
            float y = level.jumpY + (rb.velocity.x * level.jumpYAmp * xSignJump);
            Vector2 force = new Vector2(x, y);
            // Each later jump is scaled by (1 − numJumps·nextJumpReducer), so with a reducer of
            // 0.2 the third jump (numJumps 2) keeps 60% of its force.
            force -= (force * numJumps) * level.nextJumpReducer;
            // The first jump ignores everything computed above and uses the level's fixed initial
            // force.
            if (firstJump)
            {
                force = new Vector2(level.initialXJump, level.initialYJump);
            }
                        
            if (snd != null)
            {
                snd.Play();
            }

            firstJump = false;
            rb.AddForce(force);
            numJumps++;
        }
    }
}
