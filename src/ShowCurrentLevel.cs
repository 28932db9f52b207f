/*
 * Writes the current level into the label as "LEVEL n", once on Init and again on every Execute.
 */
using TMPro;

public class ShowCurrentLevel : CustomAction
{
	public TextMeshProUGUI tx;

	public override void Init()
	{
		base.Init();
		Execute(null, string.Empty);
	}

	public override void Execute<T>(Controller sender, T data)
	{
		base.Execute(sender, data);
		tx.text = "LEVEL " + AppController.Instance.currentLevel;
	}
}
