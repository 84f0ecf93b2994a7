/*
 * Keeps one game object alive across scene loads that owns the player's IDataModel, logs in to the
 * server and shows the game's popups. Awake keeps the first instance, starts server init with
 * device-id login and builds the data model at once from a locally saved profile or from a new
 * profile built from assets, raising DataModelChangedEvent each time the model changes. While
 * server save data exists and the Identification pref is unset, the player is asked whether it
 * should overwrite local progress, and the answer rewrites mission-completion prefs and rebuilds
 * the model. Update retries failed logins and saves changed static data. Popup.Show and Popup.Hide
 * set and clear the shared popupShown flag, and the award and offer coroutines wait on it to show
 * popups one after another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel;
using DataModel.DataSpace;
using ServerActions;
using UnityEngine;

public class DataOwnerSample : MonoBehaviour {
    /// <summary>
    /// Each Show overload sets the owner's popupShown, hides otherObjects, fills the labels, stores
    /// the callbacks and subscribes the fixed RaiseOnOk/RaiseOnCancel handlers to the NGUI click
    /// listeners, and Hide undoes all of it. Pair every Show with a Hide, or popupShown stays set
    /// and the award and offer coroutines wait on it.
    /// </summary>
    [Serializable]
    public class Popup {
        public bool shown;
        public GameObject go;
        public UILabel text;
        public UILabel value;
        public string localization;
        public TBTap ok;
        public TBTap cancel;
        public GameObject cancelContainer;
        public UILabel okButtonCaption;
        /// <summary>
        /// The callbacks are kept in fields and reached through RaiseOnOk/RaiseOnCancel, so Hide
        /// can detach the same delegate instances it attached and then drop the callbacks.
        /// </summary>
        private Action onOk;
        private Action onCancel;

        /// <summary>
        /// Call this after Show to take away the cancel choice; the two-callback Show overloads
        /// turn the container back on.
        /// </summary>
        public void HideCancel()
        {
            if (this.cancelContainer != null)
            {
                this.cancelContainer.SetActive(false);
            }
        }

        /// <summary>
        /// This OK-only overload turns the cancel container off and null-checks text and ok, so it
        /// also works for popups where those are not assigned.
        /// </summary>
        public void Show(Action onOk) {
            if (cancelContainer != null) {
                cancelContainer.SetActive(false);
            }
            DataOwnerSample.Instance.popupShown = true;
            if (DataOwnerSample.Instance.otherObjects != null) {
                DataOwnerSample.Instance.otherObjects.SetActive(false);
            }
            if (this.text != null) {
                this.text.text = Localization.Localize(this.localization);
            }
            this.onOk = onOk;
            if (this.ok != null) {
                UIEventListener.Get(this.ok.gameObject).onClick += RaiseOnOk;
            }
            this.go.SetActive(true);
            this.shown = true;
        }

        /// <summary>
        /// The value label gets the localized CarId name; text, value and ok are not null-checked
        /// here, so they must be assigned for popups shown this way.
        /// </summary>
        public void Show(ICar car, Action onOk)
        {
            if (this.cancelContainer != null)
            {
                this.cancelContainer.SetActive(true);
            }
            DataOwnerSample.Instance.popupShown = true;
            if (DataOwnerSample.Instance.otherObjects != null)
            {
                DataOwnerSample.Instance.otherObjects.SetActive(false);
            }
            this.text.text = Localization.Localize(this.localization);
            this.value.text = Localization.Localize(car.CarId.ToString());
            this.onOk = onOk;
            UIEventListener.Get(this.ok.gameObject).onClick += this.RaiseOnOk;
            this.go.SetActive(true);
            this.shown = true;
        }

        /// <summary>
        /// The number is written to the value label as plain digits and is not localized.
        /// </summary>
        public void Show(int value, Action onOk)
        {
            if (this.cancelContainer != null)
            {
                this.cancelContainer.SetActive(true);
            }
            DataOwnerSample.Instance.popupShown = true;
            if (DataOwnerSample.Instance.otherObjects != null)
            {
                DataOwnerSample.Instance.otherObjects.SetActive(false);
            }
            this.onOk = onOk;
            UIEventListener.Get(this.ok.gameObject).onClick += this.RaiseOnOk;
            if (this.text != null)
            {
                this.text.text = Localization.Localize(this.localization);
            }
            
            if (this.value != null)
            {
                this.value.text = value.ToString();
            }
            this.go.SetActive(true);
            this.shown = true;
        }

        /// <summary>
        /// The localized text is used as a format string: placeholder 0 gets the level, 1 the gold
        /// and 2 the number of cars in the given GameDatas, so a save at level 5 with 120 gold and
        /// 3 cars passes "5", "120" and "3".
        /// </summary>
        public void Show(GameDatas data, Action onOk, Action onCancel) {
            if (cancelContainer != null) {
                cancelContainer.SetActive(true);
            }
            DataOwnerSample.Instance.popupShown = true;
            if (DataOwnerSample.Instance.otherObjects != null) {
                DataOwnerSample.Instance.otherObjects.SetActive(false);
            }
            this.text.text = string.Format(Localization.Localize(this.localization), data.Level.ToString(), data.Gold.ToString(), data.CarParams.Cars.Length.ToString());
            this.onOk = onOk;
            UIEventListener.Get(this.ok.gameObject).onClick += this.RaiseOnOk;
            this.onCancel = onCancel;
            UIEventListener.Get(this.cancel.gameObject).onClick += this.RaiseOnCancel;
            this.go.SetActive(true);
            this.shown = true;
        }

        /// <summary>
        /// The value label key is the lowercased map id plus "Name", so a MapId named Forest looks
        /// up "forestName".
        /// </summary>
        public void Show(MapId mapId, Action onOk)
        {
            if (this.cancelContainer != null)
            {
                this.cancelContainer.SetActive(true);
            }
            DataOwnerSample.Instance.popupShown = true;
            if (DataOwnerSample.Instance.otherObjects != null)
            {
                DataOwnerSample.Instance.otherObjects.SetActive(false);
            }
            this.value.text = Localization.Localize(mapId.ToString().ToLower() + "Name");
            this.text.text = Localization.Localize(localization);
            this.onOk = onOk;
            UIEventListener.Get(this.ok.gameObject).onClick += this.RaiseOnOk;
            this.go.SetActive(true);
            this.shown =  true;
        }

        public void Show( Action onOk, Action onCancel ) {
            if (this.cancelContainer != null) {
                this.cancelContainer.SetActive(true);
            }
            DataOwnerSample.Instance.popupShown = true;
            if (DataOwnerSample.Instance.otherObjects != null) {
                DataOwnerSample.Instance.otherObjects.SetActive(false);
            }
            if (this.text != null) {
                this.text.text = Localization.Localize( this.localization );
            }
            this.onOk = onOk;
            UIEventListener.Get( this.ok.gameObject ).onClick += this.RaiseOnOk;
            this.onCancel = onCancel;
            UIEventListener.Get( this.cancel.gameObject ).onClick += this.RaiseOnCancel;
            this.go.SetActive( true );
            this.shown = true;
        }

        /// <summary>
        /// Every step is null-checked, so Hide can be called on a popup shown through any overload,
        /// or on one never shown.
        /// </summary>
        public void Hide() {
            DataOwnerSample.Instance.popupShown = false;
            if (DataOwnerSample.Instance.otherObjects != null) {
                DataOwnerSample.Instance.otherObjects.SetActive(true);
            }
            this.onOk = null;
            if (this.ok != null) {
                UIEventListener.Get(this.ok.gameObject).onClick -= this.RaiseOnOk;
            }
            this.onCancel = null;
            if (this.cancel != null) {
                UIEventListener.Get(this.cancel.gameObject).onClick -= this.RaiseOnCancel;
            }
            this.go.SetActive(false);
            this.shown = false;
        }

        /// <summary>
        /// The GameObject parameter is there only to match UIEventListener's click delegate and is
        /// ignored.
        /// </summary>
        private void RaiseOnOk(GameObject go) {
            if (this.onOk != null) {
                this.onOk.Invoke();
            }
        }

        private void RaiseOnCancel(GameObject go) {
            if (this.onCancel != null) {
                this.onCancel.Invoke();
            }
        }
    }

    /// <summary>
    /// PlayerPrefs key set once the player has answered the overwrite question; while it exists,
    /// server save data is neither loaded nor offered again.
    /// </summary>
    public const string IdentificationKey = "Identification";

    public GameObject[] showAfterInit;
    public GameObject otherObjects;
    public Popup popup;
    public Popup popupAwardCar;
    public Popup popupAwardCash;
    public Popup popupAwardGold;
    public Popup popupNeedUpdate;
    public Popup popupWeeklyTournament;
    public Popup popupNoConnection;
    public Popup continueRacePopup;
    public Popup shopGoldPopup;
        /// <summary>
        /// ShowShopPopup does nothing while this is null.
        /// </summary>
        public static MEMissionsWindow shopWindow = null;
    public MEMissionsWindow popupOfferCompleted;
    public OfferUI popupOfferUI;
        /// <summary>
        /// Set by Popup.Show and cleared by Popup.Hide; CheckOffers and ShowAwardInfo yield each
        /// frame while it is true.
        /// </summary>
        public bool popupShown;

        /// <summary>
        /// True from ShowShopPopup until the shop window's close callback runs.
        /// </summary>
        public static bool shopPopupShown = false;

    /// <summary>
    /// True while server save data sits in gd waiting for the overwrite answer;
    /// OverwriteAnswerReciever clears it.
    /// </summary>
    public bool isDataAvailable;
	// using for update needed popup to not show first time again and again
	public bool updNeededShowed;
	public bool updateNeeded;
	public bool isCritical;
	public int version;
	public Offers.Offer[] offers;
	public MENews.NewsItem[] news;
	public bool newsChanged;
        /// <summary>
        /// True from Awake until a call of InitDataModel that builds a model finishes; it decides
        /// whether that call checks popups in place or saves and reloads through the Loading scene.
        /// </summary>
        private bool isFirstLoad;
    public string url;
    private IDataModel _dataModel;
    private static DataOwnerSample _instance;

    /// <summary>
    /// Set by OnLoginFailed; Update then retries login once every Config.checkInternetTimeout
    /// seconds.
    /// </summary>
    private bool notLoggedIn;
    /// <summary>
    /// Seconds added up since the last retry check; reset to zero at each check.
    /// </summary>
    private float delay;

    public bool isNewUser;
    /// <summary>
    /// Holds the GameDatas read from server save data for the overwrite popup; set to null once the
    /// player answers.
    /// </summary>
    public GameDatas gd;
    
    /// <summary>
    /// Login parameters filled in Awake (UUD mode, device id) and reused for every login retry.
    /// </summary>
    private Login.LoginType lt = default(Login.LoginType);

    /// <summary>
    /// Raised whenever _dataModel is replaced, and with null when the owning instance is destroyed.
    /// </summary>
    public static event Action<IDataModel> DataModelChangedEvent;

    /// <summary>
    /// Returns quietly when there is no instance, so static callers need no checks.
    /// </summary>
    public static void SetActive()
    {
        if (Instance == null || Instance.gameObject == null)
        {
            return;
        }
        Instance.gameObject.SetActive(true);
    }

    public static void SetInactive()
    {
        if (Instance == null || Instance.gameObject == null)
        {
            return;
        }
        Instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// onClose runs after shopPopupShown has been reset, so the callback already sees the shop as
    /// closed.
    /// </summary>
    public static void ShowShopPopup(Action onClose = null)
    {
        shopPopupShown = true;
        var popup = shopWindow;
        if (popup != null)
        {
            popup.gameObject.SetActive(true);
            popup.ShowWindow(() => {
                shopPopupShown = false;
                if (onClose != null) onClose();
            });
        }
    }

    public static void ShowUnlockNowCar( int cost, CarId carId, Action onBuy ) {
        MEUnlockNowCar.Show( cost, carId, onBuy, null );
    }

    /// <summary>
    /// Activates the owner and shows MEContinueRace from continueRacePopup's object. Continuing
    /// restores Time.timeScale to 1 before calling onContinuePlaying; cancelling leaves timeScale
    /// as it is. Without the MEContinueRace component nothing is shown and neither callback runs.
    /// </summary>
    public static void ShowContinueRacePopup( Action onContinuePlaying, Action onCancel ) {
        SetActive();
        var popup = Instance.continueRacePopup;

        var window = popup.go.GetComponent<MEContinueRace>();
        if (window != null) {
            window.ShowWindow(() => {
                SetInactive();
              popup.Hide();
              Time.timeScale = 1.0f;
              onContinuePlaying();
            }, () => {
                SetInactive();
                popup.Hide();
              onCancel();
            });
        }
    }

    /// <summary>
    /// Single-button popup that hides itself on OK.
    /// </summary>
    public static void ShowNoConnectionPopup()
    {
        var popup = Instance.popupNoConnection;
        popup.Show(() => {
            popup.Hide();
        });
    }

    public static DataOwnerSample Instance {
        get { return _instance; }
    }

    /// <summary>
    /// Returns null once no instance is registered, such as after OnDestroy.
    /// </summary>
    public static IDataModel DataModel {
        get { return _instance != null ? _instance._dataModel : null; }
    }

    /// <summary>
    /// Also used, with "1" appended, as the PlayerPrefs key that stores the local profile id.
    /// </summary>
    public static string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    private void RaiseDataModelChangedEvent() {
        Action<IDataModel> action = DataOwnerSample.DataModelChangedEvent;
        if (action != null) {
            action( this._dataModel );
        }
    }

    /// <summary>
    /// The login callback's flag is passed on as InitDataModel's isNewUser; a failed login only
    /// sets notLoggedIn so that Update retries.
    /// </summary>
    private void OnSuccessServerInit()
    {
        ServerActions.ServerActions.TryToLogin(lt, (noLoginData) => {
          InitDataModel(noLoginData);
        }, OnLoginFailed);
    }

    private void OnLoginFailed(ErrorCodes.LoginError err) {
        notLoggedIn = true;
    }

	/// <summary>
	/// A pending static-data change is saved only when logged in and no server popup is showing,
	/// and that frame returns before the retry timer moves. Otherwise the timer grows by the frame
	/// time, and once it passes Config.checkInternetTimeout it resets and a failed login is
	/// retried; with a timeout of 5, retries come about every 5 seconds.
	/// </summary>
	void Update()
    {
	    if (ServerActions.ServerActions.isStaticChanged)
	    {
            if (!notLoggedIn && !ServerActions.ServerActions.popupShown)
            {
                ServerActions.ServerActions.isStaticChanged = false;
                ServerActions.ServerActions.SaveStaticNow();
                return;
            }
	    }

        delay += Time.deltaTime;
        if (delay > Config.checkInternetTimeout)
        {
            delay = 0;
            if (notLoggedIn)
            {
                notLoggedIn = false;
                OnSuccessServerInit();
            }
        }
	}

    private void OnFailedServerInit()
    {
    }

	/// <summary>
	/// updNeededShowed is set by ShowUpdatePopup before it shows, so the update popup opens at most
	/// once per run; a disabled component cannot start the coroutine.
	/// </summary>
	public void CheckForUpdatePopup()
	{
		if (_instance.updateNeeded && !_instance.updNeededShowed)
		{
			if(!this.enabled) return;

			StartCoroutine(ShowUpdatePopup());
		}
    }

    /// <summary>
    /// Offers the overwrite popup only when a model exists, no race is running, the component is
    /// enabled and server data is waiting in gd.
    /// </summary>
    public void CheckForPopups()
    {
        if (_dataModel == null)
        {
            return;
        }

        if (_dataModel.RaceManager.CurrentRace != null) {
            return;
        }

        if (!this.enabled) {
            return;
        }
        
        if (Instance.isDataAvailable)
        {
            Instance.StartCoroutine(Instance.ShowPopup(Instance.isNewUser, Instance.gd));
        }
    }

    /// <summary>
    /// Starts draining the award queue only outside a race; ShowAwardInfo removes each award as it
    /// handles it.
    /// </summary>
    public void CheckForAwardPopups()
    {
        if (!this.enabled) {
            return;
        }

        if (_dataModel == null) {
            return;
        }

        if (_dataModel.RaceManager.CurrentRace != null) {
            return;
        }

        if (ServerActions.ServerActions.awards.Count > 0)
        {
            _instance.StartCoroutine(_instance.ShowAwardInfo());
        }
    }

    /// <summary>
    /// Loads server save data into gd only while the overwrite question is unanswered; a null
    /// result from GameDatas.Load leaves isDataAvailable unchanged.
    /// </summary>
    void CheckForLoaded()
    {
        if (ServerActions.ServerActions.dataAvailable() && !PlayerPrefs.HasKey(DataOwnerSample.IdentificationKey))
		{
			var dataStream = new MemoryStream(ServerActions.ServerActions.LoadData());
			BinaryReader reader = new BinaryReader (dataStream);
            GameDatas gds = GameDatas.Load( reader );
			reader.Close();
			dataStream.Close();
			
			if ( gds != null )
			{
                Instance.gd = gds;
                Instance.isDataAvailable = true;
            }
        }
                }

	/// <summary>
	/// Nothing runs until the tutorial is completed. Loading comes first so that CheckForPopups
	/// sees isDataAvailable in the same pass.
	/// </summary>
	void CheckPopups()
	{
		if (!DataModel.isTutorialCompleted)
		{
			return;
		}
        CheckForLoaded();
		CheckForUpdatePopup();
	    CheckForPopups();
	    CheckForAwardPopups();
        CheckOffers();
	}

	/// <summary>
	/// Unity calls this on both focus gain and focus loss, so popups are checked in both cases.
	/// </summary>
	public void OnApplicationFocus(bool state)
	{
		if (_instance == null) return;
		Instance.CheckPopups();
    }

	/// <summary>
	/// A later copy (for example from reloading the starting scene) runs the popup checks on the
	/// live instance, saves CheatToolkit values and destroys itself, so only the first instance
	/// stays. For the first one, lt is filled before MainInit because OnSuccessServerInit logs in
	/// with it, and the model is built from local data at once instead of waiting for login.
	/// </summary>
	void Awake () {
        if (_instance != null )
        {
            Instance.CheckPopups();
            MENewItemUnlockedWindow.notVisible = false;
            CheatToolkit.Save();
            Destroy(this.gameObject);
            return;
        }
        _instance = this;
        isFirstLoad = true;
        lt.mode = Config.LoginMode.byUUD;
        lt.uid = GetDeviceId();
        ServerActions.ServerActions.MainInit(OnSuccessServerInit, OnFailedServerInit);
        InitDataModel();
        AdMobPluginDemoScript.CountryChangedEvent += ChangeCountry;

        if (_dataModel != null) {
            _dataModel.PersonalisationManager.Country = AdMobPluginDemoScript.CountryCode;
        }

        DontDestroyOnLoad(this);
        StartCoroutine(ShowAfterInit());
        // Counts app starts in ME.System.startCount, but only once the tutorial is completed.
        if (DataModel != null && DataModel.isTutorialCompleted) {
            PlayerPrefs.SetInt("ME.System.startCount", PlayerPrefs.GetInt("ME.System.startCount", 0) + 1);
        }
    }

    /// <summary>
    /// Waits one second after Awake before activating the showAfterInit objects.
    /// </summary>
    IEnumerator ShowAfterInit() {
        yield return new WaitForSeconds(1);
        foreach (var go in showAfterInit) {
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Writes straight to _dataModel, so the event must not fire while no model exists.
    /// </summary>
    private void ChangeCountry(string country) {
        _dataModel.PersonalisationManager.Country = country;
    }

    public void Switch2FacebookId(string facebookId, Callback<bool> callback) {
        if (string.IsNullOrEmpty(facebookId)) {
            Result<bool> result0 = new Result<bool>("Invalid facebook Id");
            callback(result0);
            return;
        }
    }

    /// <summary>
    /// Skipped during a race. The shown flag is set before showing so later checks do not reopen
    /// it; OK opens url and cancel hides, and a critical update removes cancel so that only the
    /// update button remains.
    /// </summary>
    IEnumerator ShowUpdatePopup()
    {
		if (DataModel.RaceManager.CurrentRace != null) {
			yield break;
		}

		if (popupNeedUpdate != null) {
	        _instance.updNeededShowed = true;
			popupNeedUpdate.Show(() => Application.OpenURL(url), () => popupNeedUpdate.Hide());
			
			if (isCritical) popupNeedUpdate.HideCancel();
	    }
	    
	    yield return false;
    }

	/// <summary>
	/// Waits for the end of the frame, then asks the overwrite question; both answers go to
	/// OverwriteAnswerReciever with the isNewUser value captured when the check ran.
	/// </summary>
	IEnumerator  ShowPopup(bool isNewUser, GameDatas datas)
	{
		yield return new WaitForEndOfFrame();
		if (popup != null)
		{
			popup.Show(datas, () => OverwriteAnswerReciever(isNewUser, Answer.Yes), 
				() => OverwriteAnswerReciever(isNewUser, Answer.No));
		}
        
         yield return 1;

    }

    /// <summary>
    /// Each answer first sets IdentificationKey so the question is never asked again, drops gd and
    /// hides the popup. Yes deletes the stored profile id so InitDataModel builds a new profile
    /// from assets, and first copies completion flags, experience, skills and skill points from the
    /// loaded static data. No resets server data availability, clears all completion flags when
    /// there is no local profile and marks static data changed so Update uploads local state.
    /// Undefined does only the first part.
    /// </summary>
    public void OverwriteAnswerReciever(bool isNewUser = false, Answer overwriteLocal = Answer.Undefined)
    {
            _instance.isDataAvailable = false;
            PlayerPrefs.SetInt(DataOwnerSample.IdentificationKey, 1); //prevent data owerwriting
            PlayerPrefs.Save();
            _instance.gd = null;
            if (popup != null)
				popup.Hide();
            MEMapInfo[] mapInfos = MEMissions.GetMapsInfo().GetMaps(MEMapsUITypeChoose.Category.None);
            if (overwriteLocal == Answer.Yes)
            {
                PlayerPrefs.DeleteKey(GetDeviceId() + "1");
                if (ServerActions.ServerActions.staticDataLoaded != null)
                {
                    // notVisible is held true while the flags and skills are written and set back
                    // to false afterwards.
                    MENewItemUnlockedWindow.notVisible = true;
                    foreach (var map in mapInfos) {
                        foreach (var mission in map.GetMissionsList()) {
                            // Each flag is 1 when the server's completedLevels list holds the key
                            // and 0 otherwise; map Forest, mission 3, Easy gives
                            // "MEMissions.Mission.forest.3.easy.Completed".
                            string key = "MEMissions.Mission." + map.mapId.ToString().ToLower() + "." + mission.id.ToString() + "." + MEMapInfo.ComplexityLevel.Easy.ToString().ToLower() + ".Completed";
                            if (ServerActions.ServerActions.staticDataLoaded.completedLevels.Contains(key)) CheatToolkit.SetInt(key, 1); else CheatToolkit.SetInt(key, 0);
                            key = "MEMissions.Mission." + map.mapId.ToString().ToLower() + "." + mission.id.ToString() + "." + MEMapInfo.ComplexityLevel.Normal.ToString().ToLower() + ".Completed";
                            if (ServerActions.ServerActions.staticDataLoaded.completedLevels.Contains(key)) CheatToolkit.SetInt(key, 1); else CheatToolkit.SetInt(key, 0);
                            key = "MEMissions.Mission." + map.mapId.ToString().ToLower() + "." + mission.id.ToString() + "." + MEMapInfo.ComplexityLevel.Hard.ToString().ToLower() + ".Completed";
                            if (ServerActions.ServerActions.staticDataLoaded.completedLevels.Contains(key)) CheatToolkit.SetInt(key, 1); else CheatToolkit.SetInt(key, 0);
                        }
                    }

                    _instance._dataModel.gamedatas._experience = ServerActions.ServerActions.staticDataLoaded.experience;
                    MESkills.SetItems(ServerActions.ServerActions.staticDataLoaded.skillItems);
                    _instance._dataModel.Account.SkillPoints = ServerActions.ServerActions.staticDataLoaded.SkillPoints;
                    MENewItemUnlockedWindow.notVisible = false;
                }

                // The stored profile id was deleted above, so this takes the new-profile path.
                InitDataModel(isNewUser);

                LocalPushNotifications.ResetNotifications();
            }
            if (overwriteLocal == Answer.No)
            {
                // With no local profile to keep, every completion flag is set to 0.
                ServerActions.ServerActions.dataAvailableReset();
                if (!PlayerPrefs.HasKey(GetDeviceId() + "1"))
                {
                    foreach (var map in mapInfos)
                    {
                        foreach (var mission in map.missions) {
                            string key = "MEMissions.Mission." + map.mapId.ToString().ToLower() + "." + mission.id.ToString() + "." + MEMapInfo.ComplexityLevel.Easy.ToString().ToLower() + ".Completed";
                            CheatToolkit.SetInt(key, 0);
                            key = "MEMissions.Mission." + map.mapId.ToString().ToLower() + "." + mission.id.ToString() + "." + MEMapInfo.ComplexityLevel.Normal.ToString().ToLower() + ".Completed";
                            CheatToolkit.SetInt(key, 0);
                            key = "MEMissions.Mission." + map.mapId.ToString().ToLower() + "." + mission.id.ToString() + "." + MEMapInfo.ComplexityLevel.Hard.ToString().ToLower() + ".Completed";
                            CheatToolkit.SetInt(key, 0);
                        }
                    }
                }
                // Update saves the local static data to the server on a later frame.
                ServerActions.ServerActions.isStaticChanged = true;
            }
    }

	/// <summary>
	/// Three paths. While the overwrite question is unanswered and server data exists, it only
	/// loads that data into gd, offers the popup and returns without building a model. With a
	/// stored profile id it loads that profile and passes Facebook friends, if any, to
	/// personalisation. Otherwise it builds a profile from assets, stamps the device id and
	/// registration time, saves it and stores its id. After building a model, the first load checks
	/// popups in place and later loads save and reload through the Loading scene into RaceMapMenu.
	/// </summary>
	private void InitDataModel( bool isNewUser = false )
    {
        string uniqueGameDataId = PlayerPrefs.HasKey(GetDeviceId() + "1") ? PlayerPrefs.GetString(GetDeviceId() + "1") : null;

        if (!PlayerPrefs.HasKey(DataOwnerSample.IdentificationKey) && ServerActions.ServerActions.dataAvailable()) {
            MENewItemUnlockedWindow.notVisible = true;
            var dataStream = new MemoryStream(ServerActions.ServerActions.LoadData());
            BinaryReader reader = new BinaryReader (dataStream);
            GameDatas gds = GameDatas.Load( reader );
            reader.Close();
            dataStream.Close();
            if ( gds != null )
            {
                _instance.gd = gds;
                _instance.isDataAvailable = true;
                _instance.isNewUser = isNewUser;
                CheckForPopups();
            }
            CheckOldVersion(uniqueGameDataId);
            MENewItemUnlockedWindow.notVisible = false;
            return;
        }
        MENewItemUnlockedWindow.notVisible = true;
        if ( uniqueGameDataId != null )
		{
            GameProfile gameProfile = GameProfileFactory.Prefs.LoadGameProfile( uniqueGameDataId );
			
            this._dataModel = DataModelFactory.Create( this, gameProfile, true );
            this.RaiseDataModelChangedEvent();

            // A profile whose id is the device id sets the FacebookController.deprecateLogin flag,
            // as a new profile also does.
            if (uniqueGameDataId == GetDeviceId()) {					
                FacebookController.deprecateLogin = true;
            }

            var friends = FBUtil.FriendsList;
            if (friends != null) {
                PersonalisationInfo info = new PersonalisationInfo() {
                    FacebookId = FB.UserId,
                    Friends = friends.ToArray()
                };
                _dataModel.PersonalisationManager.Update(info);
            }
		}
		else
		{
            GameProfile gameProfile = GameProfileFactory.Assets.LoadGameProfile( "Datas/", null );
			gameProfile.GameDatas.UniqueId = GetDeviceId();
            DateTime now = DateTime.UtcNow;
            // Keeps only whole seconds and marks the kind Unspecified: 12:30:45.678 UTC becomes
            // 12:30:45.
            gameProfile.GameDatas.RegistrationDateTime = new DateTime( now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, DateTimeKind.Unspecified );
		
            GameProfileFactory.Prefs.SaveGameProfile( gameProfile );
			
            this._dataModel = DataModelFactory.Create( this, gameProfile, false );
            this.RaiseDataModelChangedEvent();
			// The profile id is stored under the device id plus "1" and read back at the top of
			// this method on later runs; the NewVersion1.6 flag keeps CheckOldVersion's
			// local-version condition from firing for new profiles.
			PlayerPrefs.SetString(GetDeviceId() + "1", _instance._dataModel.UniqueId);
			PlayerPrefs.SetInt("NewVersion1.6", 1);
			FacebookController.deprecateLogin = true;
		}
        CheckOldVersion(uniqueGameDataId);
        CheckForAwardPopups();
        if (isFirstLoad) {
            CheckForPopups();
            isFirstLoad = false;
            MENewItemUnlockedWindow.notVisible = false;
        }
        else {
            GameDatasFactory.Prefs.SaveGameDatas( _dataModel.gamedatas, true );
		    LoaderVFX.delay = 0.5f;
		    LoaderVFX.SceneToLoad = "RaceMapMenu";
		    Application.LoadLevel("Loading");
        }
    }

    /// <summary>
    /// Resets progress when the NewVersion1.6 flag is missing and a stored profile id was found, or
    /// when server static data has version 0 to 1500 inclusive. The player gets 10 gold per level
    /// above 1: level 7 gives l = 6 and 60 gold, and level 0 gives -1, clamped to 0. Setting the
    /// flag stops the first condition from firing again, and the change is marked for upload.
    /// </summary>
    private void CheckOldVersion(string id) {
        var datas = ServerActions.ServerActions.staticDataLoaded;
        int newVersion = PlayerPrefs.GetInt("NewVersion1.6", 0);
        if ((newVersion == 0 && id != null) || 
            (datas != null && datas.version >= 0 && datas.version <= 1500)) {
            var checkLevel = DataModel.Account.Level;
            var l = (int)checkLevel - 1;
            int goldCount = l * 10;
            if (goldCount < 0) goldCount = 0;
            DataModel.isTutorialCompleted = false;
            DataModel.Account.AddGold(goldCount);
            MENewItemUnlockedWindow.ShowLevelReset(l, goldCount);
            PlayerPrefs.SetInt("NewVersion1.6", 1);
            ServerActions.ServerActions.isStaticChanged = true;
            CheatToolkit.Save();
        }
    }

    /// <summary>
    /// Does nothing while the owner is disabled or inactive, because the coroutine could not run.
    /// </summary>
    public static void DownloadImage(string key, string path, Action<byte[]> callback) {
        if (!Instance.enabled || !Instance.gameObject.activeSelf) return;
        Instance.StartCoroutine(Instance.DownloadTexture_INTERNAL(key, path, callback));
    }

    /// <summary>
    /// Cached images are stored in PlayerPrefs as base64 under key and returned without a request.
    /// A download counts only if it has no error and more than 100 bytes; otherwise the callback
    /// gets null and nothing is cached, so a later call tries again.
    /// </summary>
    private IEnumerator DownloadTexture_INTERNAL(string key, string path, Action<byte[]> callback) {
        if (PlayerPrefs.HasKey(key)) {
            byte[] bytes = Convert.FromBase64String(PlayerPrefs.GetString(key));
            if (callback != null) callback(bytes);
            yield break;
        }

        WWW image = new WWW(path);

        yield return image;

        if (image.isDone && String.IsNullOrEmpty(image.error) && image.bytes.Length > 100)
        {
            PlayerPrefs.SetString(key, Convert.ToBase64String(image.bytes));
            PlayerPrefs.Save();
            if (callback != null) {
                callback( image.bytes );
            }
        } else {
            Debug.LogError("[ ERROR ] Downloading image failed: " + path + "! [" + image.bytesDownloaded + "b / " + image.bytes.Length + "b]");
            if (callback != null) {
                callback(null);
            }
        }
    }

    /// <summary>
    /// Static entry point; Instance must exist.
    /// </summary>
    public static void CheckOffers() {
        Instance.CheckOffers_INTERNAL();
    }

    private void CheckOffers_INTERNAL() {
        if (!this.enabled) return;
        if (this.gameObject.activeSelf)
        {
            StartCoroutine(CheckOffers_INTERNAL_IENUMERATOR());
        }
    }

    /// <summary>
    /// After a one-second wait: if the overwrite question is pending, it reruns CheckPopups and
    /// stops, since the while loop body always breaks. Otherwise it waits for open popups to close,
    /// then tries each offer and, after each successful purchase, shows its info, waits a second
    /// and waits again while popupShown stays set.
    /// </summary>
    private IEnumerator CheckOffers_INTERNAL_IENUMERATOR() {
        yield return new WaitForSeconds( 1 );

        while (Instance.isDataAvailable && !PlayerPrefs.HasKey(IdentificationKey))
        {
            Instance.CheckPopups();
            yield break;
        }

        while (Instance.popupShown) {
            yield return false;
        }

        if (Instance.offers == null) {
            yield break;
        }

        foreach (Offers.Offer offer in Instance.offers) {
          if ( Offers.TryToPurchase( offer ) ) {
            Instance.ShowOfferInfo( offer );

            yield return new WaitForSeconds( 1 );

            while (Instance.popupShown) {
                yield return false;
            }
          }
        }
    }

    /// <summary>
    /// The offer is handed to popupOfferUI before the window opens, so the window shows this offer.
    /// </summary>
    public void ShowOfferInfo(Offers.Offer offerItem) {
        var popup = popupOfferCompleted;
        popupOfferUI.currentOffer = offerItem;
        popup.ShowWindow();
    }

    /// <summary>
    /// Takes awards from the front of the shared queue, removing each before it is handled so it is
    /// processed only once. Cash and gold go to the account before their popup shows; a car is
    /// awarded in black only if not already owned, with a popup only on success; a weekly
    /// tournament win gives cash. Each popup's localization key is the window type's name. Awards
    /// of other types are removed with no effect.
    /// </summary>
    public IEnumerator ShowAwardInfo()
    {        
        while (ServerActions.ServerActions.awards.Count > 0)
        {
            Awards item = ServerActions.ServerActions.awards[0];
            ServerActions.ServerActions.awards.RemoveAt(0);
            switch (item.windowType)
            {
                case WindowTypes.ManualAward:
                    {
                        switch (item.awardType)
                        {
                            case AwardTypes.Cash:
                                DataModel.Account.AddCash(item.value);
                                popupAwardCash.localization = item.windowType.ToString();
                                popupAwardCash.Show(item.value, () => HidePopup(popupAwardCash));
                                break;
                            case AwardTypes.Car:
                                // The value goes through byte before CarId, so in an unchecked
                                // context only the low 8 bits count: 258 becomes 2.
                                var carId = (CarId)(byte)item.value;
                                if (!DataModel.gamedatas.IsPurchased(carId))
                                {
                                    ColorId colorId = ColorId.Black;
                                    ICar carItem;
                                    var r = DataModel.CarShop.AwardCar(carId, colorId, out carItem);
                                    if (r == PurchaseResult.Success)
                                    {
                                        popupAwardCar.localization = item.windowType.ToString();
                                        popupAwardCar.Show(carItem, () => HidePopup(popupAwardCar));
                                    }
                                }
                                break;
                            case AwardTypes.Gold:
                                DataModel.Account.AddGold(item.value);
                                popupAwardGold.localization = item.windowType.ToString();
                                popupAwardGold.Show(item.value, () => HidePopup(popupAwardGold));
                                break;
                        }
                    }
                    break;
                case WindowTypes.congratsWeekTournament:
                    DataModel.Account.AddCash(item.value);
                    popupWeeklyTournament.localization = item.windowType.ToString();
                    popupWeeklyTournament.Show(item.value, () => HidePopup(popupWeeklyTournament));
                    break;
            }
            // Waits here until the award popup is hidden before taking the next award; if no popup
            // opened, popupShown is normally false and the loop moves on at once.
            while (Instance.popupShown)
            {
                yield return false;
            }
        }
        yield return false;
    }
    private void HidePopup(DataOwnerSample.Popup p)
    {
        if (p != null)
        {
            p.Hide();
        }
    }
    
    /// <summary>
    /// Only the registered instance clears shared state, so duplicates destroyed in Awake leave the
    /// live model alone; listeners get null and can drop their reference.
    /// </summary>
    public void OnDestroy() 
    {
        if (_instance == this) {
            _dataModel = null;
            this.RaiseDataModelChangedEvent();
            _instance = null;
        }
    }
    
    
    public MonoBehaviour MonoBehaviour {
        get {
            return this;
        }
    }
}
