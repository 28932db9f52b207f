/*
 * Base component for actions: both hooks do nothing until a subclass overrides them.
 */
using UnityEngine;

public class CustomAction : MonoBehaviour
{
    public virtual void Init() { }
    public virtual void Execute<T>(Controller sender, T data) { }
}
