/*
 * Deactivates an object after a delay, either when executed or straight away during Init.
 */
using UnityEngine;

public class Hide : CustomAction
{
    public float delay;
    public bool executeOnInit;
    public GameObject gm;

    public override void Init()
    {
        base.Init();
        if (executeOnInit)
        {
            // Runs with a null sender and an empty data value, because the execute path reads
            // neither of them.
            Execute(null, string.Empty);
        }
    }

    public override void Execute<T>(Controller sender, T data)
    {
        base.Execute(sender, data);
        // Invoke counts in scaled time, so the hide is held back while the time scale is 0.
        Invoke("DoHide", delay);
    }

    void DoHide()
    {
        // If no target is assigned, the component hides its own GameObject.
        if (gm == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
           gm.SetActive(false);
        }
    }
}
