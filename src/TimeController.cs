/*
 * Runs a repeating tick. Init starts _Time, which reschedules itself every delayTime seconds. On
 * each tick while AppController is not paused, it increments the shared currentTime and raises
 * OnTime. OnTime checks the items against this timer's own GameObject. A matching item's
 * ifController filter therefore tests components on this object, and the item runs its actions,
 * then its triggers. OnValidate relabels the items in the editor.
 */
using UnityEngine;

public class TimeController : Controller
{
    [System.Serializable]
    public class Item
    {
        [HideInInspector]
        public string name;
        public Events listenEvent;
        public AppController.Controllers ifController;
        public CustomAction[] actions;
        public AppController.Triggers[] triggers;
    }

    public enum Events
    {
        None, OnTime
    }

    public Item[] items;

    #region Mtds
    /// <summary>
    /// Here data is always this object's GameObject. The ifController enum name is looked up as a
    /// component type name on that object.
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
                                item.actions[a].Execute(this, data);
                            }
                        }
                    }
                    if (item.triggers != null && item.listenEvent == type)
                    {
                        for (int t = 0; t < item.triggers.Length; t++)
                        {
                            AppController.Triggers tr = item.triggers[t];
                            AppController.Instance.Execute(this, tr.ToString(), data);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Init starts the loop once through _Time. Each further tick comes only from _Time's own
    /// Invoke.
    /// </summary>
    public override void Init()
    {
        base.Init();

        // If not paused, OnTime fires inside _Time; if paused, only here.
        _Time();
        if (AppController.Instance.paused)
        {
            OnTime();
        }
    }

    /// <summary>
    /// Invoke finds this method by its string name, so renaming it stops the loop. It reschedules
    /// even while paused. Pausing halts the counting and firing but not the loop, so ticking
    /// resumes on unpause without a restart. delayTime is read on each tick, so a change takes
    /// effect from the next cycle.
    /// </summary>
    void _Time()
    {
        if (!AppController.Instance.paused)
        {
            // currentTime counts ticks, not seconds. With delayTime at 0.5 it rises by about 2 per
            // second.
            AppController.Instance.currentTime++;
            OnTime();
        }
        Invoke("_Time", AppController.Instance.delayTime);
    }

    /// <summary>
    /// Public, so it can be called directly to fire the OnTime items without advancing currentTime.
    /// </summary>
    public void OnTime()
    {
        CheckItems(Events.OnTime, this.gameObject);
    }

    /// <summary>
    /// Keeps each inspector label equal to its listenEvent name.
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
