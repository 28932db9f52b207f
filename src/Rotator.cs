using UnityEngine;

/// <summary>
/// Spins an object around z at the current level's rotatorSpeed.
/// </summary>
public class Rotator : CustomAction
{
    private float sign = 1;
    private AppController.Level level;
    private Vector3 cRot;

    private void Awake()
    {
        // A negative x scale makes a mirrored object spin the opposite way, and the scale's size
        // also multiplies the speed.
        sign = gameObject.transform.localScale.x;
        // The angle is built up in cRot instead of being read back from the transform, so the
        // increments stay exact between frames.
        cRot = gameObject.transform.eulerAngles;
        
    }

    private void Update()
    {
        if (AppController.Instance != null)
        {
            if (level == null)
            {
                level = AppController.Instance.GetCurrentLevel();
            }

            if(level != null)
            { 
                cRot.z += Time.deltaTime * level.rotatorSpeed * sign;
                transform.eulerAngles = cRot;
            }
        }
    }
}
