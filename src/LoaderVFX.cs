/*
 * Shows a loading screen that waits a static delay of at least one second, then loads SceneToLoad
 * asynchronously. During loading it fills the progress sprite to one half. After a per-scene wait
 * it fills the second half while fading the panel out, then destroys itself. It survives the scene
 * change via DontDestroyOnLoad. A new loader destroys any earlier one still alive, keeping
 * lastLoader to one instance. SceneToLoad and delay are static, so they must be set before Start
 * runs.
 */
using System.Collections;
using UnityEngine;

public class LoaderVFX : MonoBehaviour
{
	private float timer;

	public UIAlphaPanels alpha;

	public UISprite fillProgress;

	public SceneInfo[] scenes;

	public static float delay = 2f;

	private bool loading;

	public static string SceneToLoad;

	public float fadeOutTime = 1f;

	public static LoaderVFX lastLoader;

	[System.Serializable]
	public class SceneInfo
	{
		public string scene;

		public float delayBeforeShow;

		public float fadeOutTime = 1f;
	}

	private void Start()
	{
		if (lastLoader != null)
		{
			Object.Destroy(lastLoader.gameObject);
			lastLoader = null;
		}
		lastLoader = this;
		timer = 0f;
		// Being static, the clamp persists: a delay of 0.2 becomes 1 for all later loaders.
		if (delay < 1f)
		{
			delay = 1f;
		}
		Object.DontDestroyOnLoad(this);
	}

	private void Update()
	{
		if (!loading)
		{
			if (timer < delay)
			{
				timer += Time.deltaTime;
				return;
			}
			loading = true;
			StartCoroutine(StartLoad());
		}
	}

	private IEnumerator StartLoad()
	{
		AsyncOperation progress = Application.LoadLevelAsync(SceneToLoad);
		while (!progress.isDone)
		{
			// Load progress maps to fill 0–0.5. A progress of 0.9 gives 0.45.
			fillProgress.fillAmount = progress.progress * 0.5f;
			yield return false;
		}
		float fadeOutTime = GetFadeOutTime();
		float delayBeforeShow = GetDelay();
		float timer = 0f;
		while (timer < 1f)
		{
			// With delayBeforeShow 0, dividing by zero makes timer infinite, so the wait ends
			// after one frame.
			timer += Time.deltaTime / delayBeforeShow;
			yield return false;
		}
		timer = 0f;
		while (timer < 1f)
		{
			timer += Time.deltaTime / fadeOutTime;
			// Fill rises from 0.5 to 1 as alpha falls from 1 to 0. With fadeOutTime 1 at 0.5 s,
			// fill is 0.75 and alpha 0.5.
			fillProgress.fillAmount = 0.5f + timer * 0.5f;
			alpha.alpha = 1f - timer;
			yield return false;
		}
		Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// The first matching entry wins. Unlisted scenes get no extra wait and the component's default
	/// fadeOutTime.
	/// </summary>
	private float GetDelay()
	{
		SceneInfo[] array = scenes;
		foreach (SceneInfo sceneInfo in array)
		{
			if (sceneInfo.scene == SceneToLoad)
			{
				return sceneInfo.delayBeforeShow;
			}
		}
		return 0f;
	}

	private float GetFadeOutTime()
	{
		SceneInfo[] array = scenes;
		foreach (SceneInfo sceneInfo in array)
		{
			if (sceneInfo.scene == SceneToLoad)
			{
				return sceneInfo.fadeOutTime;
			}
		}
		return fadeOutTime;
	}
}
