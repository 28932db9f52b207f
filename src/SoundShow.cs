/*
 * Switches the sound button's sprite between on and off. Init reads the stored mute flag, and each
 * Execute flips a local copy and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundShow : CustomAction
{
	public GameObject btnSound;

	public Sprite sndOn;

	public Sprite sndOff;

	private Image img;

	private bool mute;

	public override void Init()
	{
		base.Init();
		mute = AppController.Instance.mute;
		img = btnSound.GetComponent<Image>();
		SetSound();
	}

	private void SetSound()
	{
		if (!mute)
		{
			img.sprite = sndOn;
		}
		else
		{
			img.sprite = sndOff;
		}
	}

	public override void Execute<T>(Controller sender, T data)
	{
		base.Execute(sender, data);
		// Only the local flag flips; AppController.Instance.mute is not changed here.
		mute = !mute;
		SetSound();
	}
}
