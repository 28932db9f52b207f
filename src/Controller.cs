/*
 * Init runs Init on every CustomAction component attached to the same GameObject, in the order
 * GetComponents returns them.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
	public virtual void Init()
	{
		CustomAction[] components = GetComponents<CustomAction>();
		foreach (CustomAction customAction in components)
		{
			customAction.Init();
		}
	}
}
