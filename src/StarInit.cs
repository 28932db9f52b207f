/// <summary>
/// On return from a saved point, hides this star if takenStars is set at its sibling index.
/// </summary>
public class StarInit : CustomAction
{
	public override void Init()
	{
		base.Init();
		if (AppController.Instance.returnFromSavedPoint)
		{
			gameObject.SetActive(!AppController.Instance.takenStars[transform.GetSiblingIndex()]);
		}
	}
}
