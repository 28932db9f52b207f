using UnityEngine;

public class Vaporize : CustomAction
{
	private int currentVaporize;

	private AppController.Level level;

	private Color32 iCol;

	private void Awake()
	{
		iCol = GetComponent<SpriteRenderer>().color;
	}

	public override void Execute<T>(Controller sender, T data)
	{
		base.Execute(sender, data);
		level = AppController.Instance.GetCurrentLevel();
		if (level != null)
		{
			currentVaporize--;
			// Each hit lowers the counter; after k of vaporizeHit hits, fraction = k/vaporizeHit and
			// alpha drops by that fraction.
			float fraction = 1f * currentVaporize / -level.vaporizeHit;
			iCol.a = (byte)(255f - 255f * fraction);
			GetComponent<SpriteRenderer>().color = iCol;
			// Once hits reach vaporizeHit the object is removed; vaporizeHit must be non-zero.
			if (currentVaporize <= -level.vaporizeHit)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
