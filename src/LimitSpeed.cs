/*
 * Caps the body's speed each physics step at the current level's maxSpeed.
 */
using UnityEngine;

public class LimitSpeed : CustomAction
{
    private Rigidbody2D rb;
    private float maxSpeed = 0;
    private AppController.Level level;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        if (AppController.Instance != null)
        {
            // The level is cached after the first lookup, while maxSpeed is still read from it on
            // every step.
            if (level == null)
            {
                level = AppController.Instance.GetCurrentLevel();
            }
            maxSpeed = level.maxSpeed;
            if (rb.velocity.magnitude > maxSpeed)
            {
                // Direction is kept and only the length is reduced: (6,8) with a maximum of 5
                // becomes (3,4).
                rb.velocity = rb.velocity.normalized * maxSpeed;
            }
        }
    }
}
