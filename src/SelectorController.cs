/*
 * Declares a Controller subclass that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectorController : Controller
{
}
