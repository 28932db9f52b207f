/*
 * Runs inspector-configured reactions when this object's 2D colliders touch something. Each of the
 * five collision and trigger callbacks passes the other object's GameObject to CheckItems.
 * CheckItems walks the items in array order. An item fires when its listenEvent matches the
 * callback and its ifController is None or names a component found on the other object. A firing
 * item first runs its non-null actions, then forwards its triggers to AppController. OnValidate
 * relabels the items in the editor.
 */
using UnityEngine;

public class PhysController : Controller
{
    /// <summary>
    /// One rule: which physics event to wait for, an optional component filter on the other object,
    /// and what to run.
    /// </summary>
    [System.Serializable]
    public class Item
    {
        /// <summary>
        /// OnValidate overwrites this with the event name, so it serves only as the inspector
        /// element label.
        /// </summary>
        [HideInInspector]
        public string name;
        public Events listenEvent;
        public AppController.Controllers ifController;
        public CustomAction[] actions;
        public AppController.Triggers[] triggers;
    }

    public enum Events
    {
        None,
        OnCollisionEnter2D,
        OnCollisionExit2D,
        OnTriggerEnter2D,
        OnTriggerExit2D,
        OnCollisionStay2D,
    }

    public Item[] items;

    #region Mtds
    /// <summary>
    /// Here data is always the other object's GameObject. ct.ToString() is looked up as a component
    /// type name, so each Controllers enum name must match a component class name. The component
    /// lookup is done for every item, even those whose event does not match.
    /// </summary>
    void CheckItems<T>(Events type, T data)
    {
        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                Item item = items[i];
                AppController.Controllers ct = items[i].ifController;
                GameObject target = data as GameObject;
                Component comp = target.GetComponent(ct.ToString());
                if (ct == AppController.Controllers.None || comp != null)
                {

                    if (item.actions != null && item.listenEvent == type)
                    {
                        for (int a = 0; a < item.actions.Length; a++)
                        {
                            if (item.actions[a] != null)
                            {
                                // Each action receives this controller and the other GameObject.
                                item.actions[a].Execute(this, data);
                            }
                        }
                    }
                    if (item.triggers != null && item.listenEvent == type)
                    {
                        for (int t = 0; t < item.triggers.Length; t++)
                        {
                            AppController.Triggers tr = item.triggers[t];
                            // Triggers are dispatched by their enum name as a string, with the
                            // same GameObject as payload.
                            AppController.Instance.Execute(this, tr.ToString(), data);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// The callbacks pass the colliding GameObject rather than the Collision2D or Collider2D, so
    /// actions never see contact points.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D data)
    {
        CheckItems(Events.OnCollisionEnter2D, data.gameObject);
    }
    public void OnCollisionExit2D(Collision2D data)
    {
        CheckItems(Events.OnCollisionExit2D, data.gameObject);
    }

    public void OnTriggerEnter2D(Collider2D data)
    {
        CheckItems(Events.OnTriggerEnter2D, data.gameObject);
    }

    public void OnTriggerExit2D(Collider2D data)
    {
        CheckItems(Events.OnTriggerExit2D, data.gameObject);
    }

    public void OnCollisionStay2D(Collision2D data)
    {
        CheckItems(Events.OnCollisionStay2D, data.gameObject);
    }

    /// <summary>
    /// Runs in the editor when values change, keeping each label in step with its listenEvent.
    /// </summary>
    private void OnValidate()
    {
        for (int i = 0; i < items.Length; i++)
        {
            var item = items[i];
            item.name = item.listenEvent.ToString();
        }
    }

    #endregion
}
