/*
 * Moves the object back and forth along x each frame. Its speed is the level's transporter speed
 * plus its own. The sign of localScale.x chooses the direction: positive goes right first, and
 * negative goes left first. It turns back on reaching its start x.
 */
using UnityEngine;

public class Transporter : CustomAction
{
	public float maxDistance;

	public float speed;

	private Vector3 cPos;

	private Vector3 iPos;

	private AppController.Level level;

	private float sign = 1f;

	private void Awake()
	{
		cPos = transform.position;
		iPos = transform.position;
		sign = Mathf.Sign(gameObject.transform.localScale.x);
	}

	private void Update()
	{
		if (AppController.Instance == null)
		{
			return;
		}
		// The level is fetched lazily and cached once found; until then the object does not move.
		if (level == null)
		{
			level = AppController.Instance.GetCurrentLevel();
		}
		if (level != null)
		{
			cPos.x += Time.deltaTime * (level.transporterSpeed + speed) * sign;
			if (gameObject.transform.localScale.x >= 0f)
			{
				// Turning points are absolute x values: with transporterMaxDistance 3 and
				// maxDistance 1, a right-facing object turns at x >= 4.
				if (cPos.x >= level.transporterMaxDistance + maxDistance)
				{
					sign = -1f;
				}
				if (cPos.x <= iPos.x)
				{
					sign = 1f;
				}
			}
			else
			{
				if (cPos.x <= -level.transporterMaxDistance + maxDistance)
				{
					sign = 1f;
				}
				if (cPos.x >= iPos.x)
				{
					sign = -1f;
				}
			}
			transform.position = cPos;
		}
	}
}
