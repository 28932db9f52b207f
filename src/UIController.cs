/*
 * Reacts to pointer down and click events from Unity's EventSystem by running the configured
 * items. Each handler passes the PointerEventData to CheckItems, which visits the items in array
 * order. For every item whose listenEvent matches, it runs the non-null actions, then the
 * triggers. Before each one it calls the virtual ExecuteItem hook, which subclasses override to
 * add their own step.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIController : Controller, IPointerClickHandler, IPointerDownHandler
{
    [System.Serializable]
    public class Item
    {
        [HideInInspector]
        public string name;
        public Events listenEvent;
        public CustomAction[] actions;
        public AppController.Triggers[] triggers;
    }

    public enum Events
    {
        None, OnClick, OnDown
    }

    public Item[] items;

    #region Mtds


    /// <summary>
    /// Empty here. CheckItems calls it once per non-null action and once per trigger, so an item
    /// with two actions and one trigger calls it three times.
    /// </summary>
    protected virtual void ExecuteItem()
    {

    }


    /// <summary>
    /// Unlike the physics and time controllers, there is no component filter here, and the payload
    /// is the PointerEventData.
    /// </summary>
    protected void CheckItems<T>(Events type, T data)
    {
        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                Item item = items[i];
                if (item.actions != null && item.listenEvent == type)
                {
                    for (int a = 0; a < item.actions.Length; a++)
                    {
                        if (item.actions[a] != null)
                        {
                            // The hook runs before the action, so subclass state changes are in
                            // place when the action executes.
                            ExecuteItem();
                            item.actions[a].Execute(this, data);
                        }
                    }
                }
                if (item.triggers != null && item.listenEvent == type)
                {
                    for (int t = 0; t < item.triggers.Length; t++)
                    {
                        ExecuteItem();
                        AppController.Triggers tr = item.triggers[t];
                        AppController.Instance.Execute(this, tr.ToString(), data);
                    }
                }
            }
        }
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

    public void OnPointerDown(PointerEventData data)
    {
        CheckItems(Events.OnDown, data);
    }

    /// <summary>
    /// Unity raises a click after a down and an up on the same object. Items for OnDown and OnClick
    /// both run during a single click.
    /// </summary>
    public void OnPointerClick(PointerEventData data)
    {
        CheckItems(Events.OnClick, data);
    }

    #endregion
}
