/*
 * Shows a queued popup for unlock events such as a level up, new maps, new cars, a league change
 * or the end of the tutorial, one at a time. Static Show methods build a CaptionInfo and pass it
 * to the scene's single instance, which calls ShowItem. ShowItem either starts the show animation
 * or appends the info to waitNext. HideItem fades the popup out, runs onClose, clears isShowing
 * and shows the next queued entry. Popups without a timer stay open until Close or a successful
 * Share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;


public class MENewItemUnlockedWindow : MonoBehaviourExt
{
	/// <summary>
	/// Describes one popup: its texts, icon, optional bonus panels, share data and close behaviour.
	/// </summary>
	public class CaptionInfo
	{
		public string caption;

		public string text;

		public string icon;

		public bool showLevelUpBonus;

		public bool showNewCarBonus;

		public string shareCaption;

		public string shareText;

		public string shareLink;

		public string sharePictureLink;

		/// <summary>
		/// Passed through to FBUtil.Share together with the share texts.
		/// </summary>
		public Action<string> shareEvent;

		/// <summary>
		/// Invoked by HideItem after the fade-out, before the next queued popup is shown.
		/// </summary>
		public Action onClose;

		/// <summary>
		/// When true, the popup hides itself after showingDuration. When false, the share panel and
		/// background lock are shown and the popup waits for Close.
		/// </summary>
		public bool closeTimed = true;

		public DataModel.DataSpace.CarId carId = DataModel.DataSpace.CarId.None;
	}

	public UIStretch stretch;

	/// <summary>
	/// Layouts assigned to stretch.widgetContainers, one for each popup kind; ShowItem picks one.
	/// </summary>
	public UIWidget[] standartStretch;

	public UIWidget[] levelupStretch;

	public UIWidget[] newCarStretch;

	public UIWidget[] shareStretch;

	public UIPanel panel;

	public UILabel caption;

	public UILabel text;

	public UISprite icon;

	public UIAlpha alpha;

	public ParticleSystem particles;

	public GameObject levelUpBonus;

	public UILabel levelUpBonusGold;

	public GameObject newCarContainer;

	public UILabel newCarLabel;

	public UITexture carIcon;

	public GameObject shareContainer;

	public GameObject backgroundLock;

	/// <summary>
	/// Total fade time, split evenly between the panel tween and the content tween, both when
	/// showing and when hiding.
	/// </summary>
	public float duration = 2f;

	/// <summary>
	/// How long a timed popup stays fully visible before HideItem runs.
	/// </summary>
	public float showingDuration = 1f;

	public ME.Tweener tweener;

	/// <summary>
	/// True from the start of ShowItem's animation until HideItem's last tween completes; while
	/// true, new items are queued.
	/// </summary>
	private bool isShowing;

	/// <summary>
	/// FIFO queue of pending popups; entries are always taken from index 0.
	/// </summary>
	private List<MENewItemUnlockedWindow.CaptionInfo> waitNext;

	/// <summary>
	/// Set in Awake; every static Show method returns silently while it is null.
	/// </summary>
	private static MENewItemUnlockedWindow instance;

	/// <summary>
	/// The popup on screen, read by Share for its share data and by HideItem for onClose.
	/// </summary>
	private MENewItemUnlockedWindow.CaptionInfo currentInfo;

	/// <summary>
	/// While true, ShowItem drops incoming popups entirely instead of queuing them.
	/// </summary>
	public static bool notVisible;

	public void Awake()
	{
		instance = this;
		waitNext = new List<MENewItemUnlockedWindow.CaptionInfo>();
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means level changes produce popups only
	/// while this object is enabled.
	/// </summary>
	public void OnEnable()
	{
		DataOwnerSample.DataModel.Account.LevelChangedEvent += OnChangeLevelEvent;
	}

	public void OnDisable()
	{
		DataOwnerSample.DataModel.Account.LevelChangedEvent -= OnChangeLevelEvent;
	}

	/// <summary>
	/// Queues popups in order: the level popup, then one popup per map unlocked at that level, then
	/// a single new-cars popup if the shop has any car for that level.
	/// </summary>
	private void OnChangeLevelEvent(ObscuredInt newLevel)
	{
		ShowNewLevel((int)newLevel);
		MEMapsInfo mapsInfo = MEMissions.GetMapsInfo();
		if (mapsInfo != null)
		{
			MEMapInfo[] mapsForLevel = mapsInfo.GetMapsForLevel((int)newLevel);
			if (mapsForLevel != null)
			{
				foreach (MEMapInfo mapInfo in mapsForLevel)
				{
					ShowNewMap(mapInfo.mapId);
				}
			}
		}
		DataModel.ICar[] carsByLevel = DataOwnerSample.DataModel.CarShop.GetCarsByLevel((int)newLevel);
		if (carsByLevel != null && carsByLevel.Length > 0)
		{
			ShowNewCars();
		}
	}

	/// <summary>
	/// Untimed popup with share data; the default icon is set explicitly.
	/// </summary>
	public static void ShowEndTutorial()
	{
		if (!(instance == null))
		{
			MENewItemUnlockedWindow.CaptionInfo captionInfo = new MENewItemUnlockedWindow.CaptionInfo();
			captionInfo.caption = Localization.Localize("EndTutorialCaption");
			captionInfo.text = Localization.Localize("EndTutorialText");
			captionInfo.icon = "gg_level_check_selected_default";
			captionInfo.closeTimed = false;
			captionInfo.shareCaption = Localization.Localize("ShareEndTutorialCaption");
			captionInfo.shareText = Localization.Localize("ShareEndTutorialText");
			captionInfo.shareLink = "http://studio.example/rs/androidstorelink";
			captionInfo.sharePictureLink = "http://habrastorage.org/storage3/04e/6b1/acd/04e6b1acd7c97eb04b884d7a57d9d65c.jpg";
			captionInfo.shareEvent = MEStatistic.Social.ShareEndTutorialToFB;
			instance.ShowItem(captionInfo);
		}
	}

	/// <summary>
	/// moveToWorld selects the world captions, which ignore the league numbers; otherwise oldLeague
	/// and newLeague fill both the caption format and the share format. cash fills the body text in
	/// both cases.
	/// </summary>
	public static void ShowNewLeague(int oldLeague, int newLeague, bool moveToWorld, int cash)
	{
		if (!(instance == null))
		{
			string caption = string.Empty;
			if (moveToWorld)
			{
				caption = Localization.Localize("NewLeagueUnlockedWorld");
			}
			else
			{
				caption = string.Format(Localization.Localize("NewLeagueUnlockedCaption"), oldLeague, newLeague);
			}
			MENewItemUnlockedWindow.CaptionInfo captionInfo = new MENewItemUnlockedWindow.CaptionInfo();
			captionInfo.caption = caption;
			captionInfo.text = string.Format(Localization.Localize("NewLeagueUnlockedText"), cash);
			captionInfo.icon = "gg_money_cash_big";
			captionInfo.closeTimed = false;
			if (moveToWorld)
			{
				captionInfo.shareCaption = Localization.Localize("ShareNewLeagueCaptionWorld");
				captionInfo.shareText = Localization.Localize("ShareNewLeagueTextWorld");
			}
			else
			{
				captionInfo.shareCaption = string.Format(Localization.Localize("ShareNewLeagueCaption"), oldLeague, newLeague);
				captionInfo.shareText = string.Format(Localization.Localize("ShareNewLeagueText"), oldLeague, newLeague);
			}
			captionInfo.shareLink = "http://studio.example/rs/androidstorelink";
			captionInfo.sharePictureLink = "http://habrastorage.org/storage3/04e/6b1/acd/04e6b1acd7c97eb04b884d7a57d9d65c.jpg";
			captionInfo.shareEvent = MEStatistic.Social.ShareNewLeagueToFB;
			instance.ShowItem(captionInfo);
		}
	}

	/// <summary>
	/// Timed popup without share data, because ShowText leaves closeTimed at true.
	/// </summary>
	public static void ShowNewCars()
	{
		ShowText(Localization.Localize("NewCarUnlockedCaption"), Localization.Localize("NewCarUnlockedText"), "NewCarUnlockedIcon");
	}

	public static void ShowLevelReset(int oldLevel, int awardGold)
	{
		if (!(instance == null))
		{
			MENewItemUnlockedWindow.CaptionInfo captionInfo = new MENewItemUnlockedWindow.CaptionInfo();
			captionInfo.caption = string.Format(Localization.Localize("LevelResetCaption"), oldLevel);
			captionInfo.text = string.Format(Localization.Localize("LevelResetText"), oldLevel, awardGold);
			captionInfo.icon = "gg_money_gold_big";
			captionInfo.closeTimed = false;
			instance.ShowItem(captionInfo);
		}
	}

	/// <summary>
	/// The only public entry that yields a timed, auto-closing popup with an optional onClose
	/// callback.
	/// </summary>
	public static void ShowText(string caption, string text, string icon = "gg_level_check_selected_default", Action onClose = null)
	{
		if (!(instance == null))
		{
			MENewItemUnlockedWindow.CaptionInfo captionInfo = new MENewItemUnlockedWindow.CaptionInfo();
			captionInfo.caption = caption;
			captionInfo.text = text;
			captionInfo.icon = icon;
			captionInfo.onClose = onClose;
			instance.ShowItem(captionInfo);
		}
	}

	/// <summary>
	/// Turns on the car panel, which ShowItem fills from carId; the localized car name also goes
	/// into both share strings.
	/// </summary>
	public static void ShowNewCar(DataModel.DataSpace.CarId carId)
	{
		if (!(instance == null))
		{
			MENewItemUnlockedWindow.CaptionInfo captionInfo = new MENewItemUnlockedWindow.CaptionInfo();
			captionInfo.caption = Localization.Localize("NewCarBoughtCaption");
			captionInfo.text = Localization.Localize("NewCarBoughtText");
			captionInfo.icon = "NewCarUnlockedIcon";
			captionInfo.carId = carId;
			captionInfo.closeTimed = false;
			captionInfo.showNewCarBonus = true;
			captionInfo.shareCaption = string.Format(Localization.Localize("ShareNewCarCaption"), Localization.Localize(carId.ToString()));
			captionInfo.shareText = string.Format(Localization.Localize("ShareNewCarText"), Localization.Localize(carId.ToString()));
			captionInfo.shareLink = "http://studio.example/rs/androidstorelink";
			captionInfo.sharePictureLink = "http://habrastorage.org/storage3/04e/6b1/acd/04e6b1acd7c97eb04b884d7a57d9d65c.jpg";
			captionInfo.shareEvent = MEStatistic.Social.ShareNewCarToFB;
			instance.ShowItem(captionInfo);
		}
	}

	public static void ShowNewLevel(int newLevel)
	{
		if (!(instance == null))
		{
			MENewItemUnlockedWindow.CaptionInfo captionInfo = new MENewItemUnlockedWindow.CaptionInfo();
			captionInfo.caption = string.Format(Localization.Localize("LevelUpReachedCaption"), newLevel);
			captionInfo.text = string.Format(Localization.Localize("LevelUpReachedText"), newLevel);
			captionInfo.icon = "NewLevelIcon";
			captionInfo.closeTimed = false;
			captionInfo.showLevelUpBonus = true;
			captionInfo.shareCaption = Localization.Localize("ShareNewLevelCaption");
			captionInfo.shareText = string.Format(Localization.Localize("ShareNewLevelText"), newLevel);
			captionInfo.shareLink = "http://studio.example/rs/androidstorelink";
			captionInfo.sharePictureLink = "http://habrastorage.org/storage3/04e/6b1/acd/04e6b1acd7c97eb04b884d7a57d9d65c.jpg";
			captionInfo.shareEvent = MEStatistic.Social.ShareNewLevelToFB;
			instance.ShowItem(captionInfo);
		}
	}

	/// <summary>
	/// The map name is localized from a key built from the lowercased enum name plus "Name", and
	/// that name fills the caption, body and share formats.
	/// </summary>
	public static void ShowNewMap(DataModel.DataSpace.MapId mapId)
	{
		if (!(instance == null))
		{
			MENewItemUnlockedWindow.CaptionInfo captionInfo = new MENewItemUnlockedWindow.CaptionInfo();
			string arg = Localization.Localize(mapId.ToString().ToLower() + "Name");
			captionInfo.caption = string.Format(Localization.Localize("NewMapUnlockedCaption"), arg);
			captionInfo.text = string.Format(Localization.Localize("NewMapUnlockedText"), arg);
			captionInfo.icon = "NewMapUnlockedIcon";
			captionInfo.closeTimed = false;
			captionInfo.shareCaption = string.Format(Localization.Localize("ShareNewMapCaption"), arg);
			captionInfo.shareText = string.Format(Localization.Localize("ShareNewMapText"), arg);
			captionInfo.shareLink = "http://studio.example/rs/androidstorelink";
			captionInfo.sharePictureLink = "http://habrastorage.org/storage3/04e/6b1/acd/04e6b1acd7c97eb04b884d7a57d9d65c.jpg";
			captionInfo.shareEvent = MEStatistic.Social.ShareNewLevelToFB;
			instance.ShowItem(captionInfo);
		}
	}

	/// <summary>
	/// Restarting avoids stacking release coroutines; it also stops any running HideItemTimed on
	/// this behaviour.
	/// </summary>
	private void ReleaseNext()
	{
		StopAllCoroutines();
		StartCoroutine(ReleaseNext_INTERNAL());
	}

	private IEnumerator ReleaseNext_INTERNAL()
	{
		yield return new WaitForEndOfFrame();
		// Yielding a plain value waits one more frame after the end-of-frame wait.
		yield return false;
		if (waitNext != null && waitNext.Count > 0)
		{
			MENewItemUnlockedWindow.CaptionInfo info = waitNext[0];
			waitNext.RemoveAt(0);
			// If the level is still within its first 0.3 seconds, ShowItem re-queues the item and
			// schedules another release.
			ShowItem(info);
		}
	}

	private void ShowItem(MENewItemUnlockedWindow.CaptionInfo info)
	{
		// Dropped items are not queued, so they never appear later.
		if (notVisible)
		{
			return;
		}
		// Within 0.3 seconds of level load, the item goes to the back of the queue and the front
		// item is released after a short delay. Queue order is kept.
		if (Time.timeSinceLevelLoad <= 0.3f)
		{
			waitNext.Add(info);
			ReleaseNext();
		}
		else if (isShowing)
		{
			waitNext.Add(info);
		}
		else
		{
			isShowing = true;
			particles.Stop();
			particles.gameObject.SetActive(false);
			currentInfo = info;
			levelUpBonus.SetActive(info.showLevelUpBonus);
			newCarContainer.SetActive(info.showNewCarBonus);
			shareContainer.SetActive(!info.closeTimed);
			backgroundLock.SetActive(!info.closeTimed);
			// Later checks override earlier ones, so the share layout wins over the car layout,
			// which wins over the level layout. For example, ShowNewLevel sets showLevelUpBonus
			// and closeTimed false, so shareStretch ends up in use.
			stretch.widgetContainers = standartStretch;
			if (info.showLevelUpBonus)
			{
				// The level-up gold label always shows "+10".
				int num = 10;
				levelUpBonusGold.text = "+" + num.ToString();
				stretch.widgetContainers = levelupStretch;
			}
			if (info.showNewCarBonus)
			{
				newCarLabel.text = Localization.Localize(info.carId.ToString());
				string carIconResourcePath = CarClientOptions.GetCarIconResourcePath(info.carId);
				carIcon.mainTexture = (Resources.Load(carIconResourcePath) as Texture);
				stretch.widgetContainers = newCarStretch;
			}
			if (!info.closeTimed)
			{
				stretch.widgetContainers = shareStretch;
			}
			// With duration 2, the panel opens over 1 second and the content fades in over another
			// 1 second.
			float halfDuration = duration * 0.5f;
			tweener.removeTweens(this);
			tweener.addTween(panel, halfDuration, panel.alpha, 1f).tag(this).onUpdate(delegate(UIPanel obj, float value)
			{
				obj.alpha = value;
				// Scaling only x by the tween value makes the panel widen horizontally as it fades
				// in.
				obj.transform.localScale = new Vector3(value, 1f, 1f);
			}).onComplete(delegate(UIPanel _)
			{
				particles.gameObject.SetActive(true);
				particles.Play();
				// Texts and icon are assigned only once the panel is fully open. An empty icon
				// name hides the icon sprite.
				this.caption.text = info.caption;
				this.text.text = info.text;
				if (string.IsNullOrEmpty(info.icon))
				{
					this.icon.gameObject.SetActive(false);
				}
				else
				{
					this.icon.gameObject.SetActive(true);
					this.icon.spriteName = info.icon;
				}
				this.tweener.addTween(this.alpha, halfDuration, this.alpha.alpha, 1f).tag(this).onUpdate(delegate(UIAlpha obj, float value)
				{
					this.alpha.alpha = value;
				}).onComplete(delegate
				{
					// Only timed popups schedule their own hide; the others wait for Close or
					// Share.
					if (info.closeTimed)
					{
						StartCoroutine(this.HideItemTimed(this.showingDuration));
					}
				});
			});
		}
	}

	public void Close()
	{
		HideItem();
	}

	/// <summary>
	/// When not logged in, it forces a login and calls itself again from the login callback.
	/// </summary>
	public void Share()
	{
		if (!FB.IsLoggedIn)
		{
			FacebookController.Instance.ForceLogin(false, delegate
			{
				Share();
			});
		}
		else
		{
			// Captured at call time, so the share uses the popup that was showing when Share ran.
			MENewItemUnlockedWindow.CaptionInfo captionInfo = currentInfo;
			FBUtil.Share(captionInfo.shareCaption, captionInfo.shareText, captionInfo.shareLink, captionInfo.sharePictureLink, delegate(FBResult result)
			{
				// Gold is added and the window closes only when the result carries no error.
				if (string.IsNullOrEmpty(result.Error))
				{
					DataOwnerSample.DataModel.Account.AddGold(1);
					Close();
				}
			}, captionInfo.shareEvent);
		}
	}

	private IEnumerator HideItemTimed(float time)
	{
		yield return StartCoroutine(WaitForSecondsFixed(time));
		HideItem();
	}

	/// <summary>
	/// Runs the show sequence in reverse: the content alpha fades first, then the panel shrinks
	/// horizontally. removeTweens cancels any show tween still running.
	/// </summary>
	private void HideItem()
	{
		particles.Stop();
		particles.gameObject.SetActive(false);
		tweener.removeTweens(this);
		float halfDuration = duration * 0.5f;
		tweener.addTween(alpha, halfDuration, alpha.alpha, 0f).tag(this).onUpdate(delegate(UIAlpha obj, float value)
		{
			alpha.alpha = value;
		}).onComplete(delegate(UIAlpha _)
		{
			this.tweener.addTween(this.panel, halfDuration, this.panel.alpha, 0f).tag(this).onUpdate(delegate(UIPanel obj, float value)
			{
				obj.alpha = value;
				obj.transform.localScale = new Vector3(value, 1f, 1f);
			}).onComplete(delegate
			{
				// The queue is advanced only after onClose has run and isShowing is cleared, so
				// the next ShowItem starts a fresh show.
				this.levelUpBonus.SetActive(false);
				if (this.currentInfo != null && !(this.currentInfo.onClose == null))
				{
					this.currentInfo.onClose();
				}
				this.isShowing = false;
				if (this.waitNext != null && this.waitNext.Count > 0)
				{
					MENewItemUnlockedWindow.CaptionInfo captionInfo = this.waitNext[0];
					this.waitNext.RemoveAt(0);
					this.ShowItem(captionInfo);
				}
			});
		});
	}
}
