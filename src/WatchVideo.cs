/*
 * Plays a rewarded video ad and, when it finishes, reloads the current level's scene. Execute logs
 * an analytics event and shows the loading overlay. _LoadVideo then runs through Invoke and passes
 * HandleShowResult as the ad callback. A skipped ad closes the overlay, and a failed ad shows the
 * failed panel.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class WatchVideo : CustomAction
{
	public GameObject loading;

	public GameObject failed;

	public override void Init()
	{
		base.Init();
		loading.SetActive(false);
		failed.SetActive(false);
	}

	public override void Execute<T>(Controller sender, T data)
	{
		base.Execute(sender, data);
		FirebaseAnalytics.LogEvent("Watchvideo_" + AppController.Instance.currentLevel);
		LoadVideo();
	}

	private void LoadVideo()
	{
		loading.SetActive(true);
		loading.transform.SetAsLastSibling();
		// Invoke looks the method up by name, so renaming _LoadVideo silently breaks this call.
		Invoke("_LoadVideo", 0.01f);
	}

	private void _LoadVideo()
	{
		AppController.Instance.lastLevelTimeStarted = Time.realtimeSinceStartup;
		ShowOptions showOptions = new ShowOptions();
		showOptions.resultCallback = HandleShowResult;
		Advertisement.Show("rewardedVideo", showOptions);
	}

	private void CloseLoading()
	{
		loading.SetActive(false);
		failed.SetActive(false);
	}

	private void CloseLoadingTimeOut()
	{
		CloseLoading();
		failed.SetActive(true);
		failed.transform.SetAsLastSibling();
	}

	private void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			gameObject.SetActive(false);
			AppController.Instance.currentStars = 0;
			AppController.Instance.lastLevelTimeStarted = 0f;
			// returnFromSavedPoint is set only if at least one star was taken, and StarInit and
			// StarTaken read it after the reload to hide those stars.
			for (int i = 0; i < AppController.Instance.takenStars.Length; i++)
			{
				if (AppController.Instance.takenStars[i])
				{
					AppController.Instance.returnFromSavedPoint = true;
				}
			}
			// The scene name is "Level" followed by the level number, for example Level7 for level
			// 7.
			SceneManager.LoadScene("Level" + AppController.Instance.currentLevel);
			CloseLoading();
		}
		else if (result == ShowResult.Skipped)
		{
			CloseLoading();
		}
		else if (result == ShowResult.Failed)
		{
			CloseLoadingTimeOut();
			failed.SetActive(true);
			failed.transform.SetAsLastSibling();
		}
	}
}
