/*
 * Singleton MonoBehaviour that runs the Facebook login sequence and owns the current user. Init
 * waits until a test web request succeeds, then calls FB.Init, and OnInitComplete either resumes a
 * pending ForceLogin or tries AutoLogin. A successful login stores the ID in settings and fetches
 * the profile. GotMyProfile starts the friends query and switches the data owner to the Facebook
 * ID. The friends result returns through OnGotFriends, which sets IsLoginFinished and pushes
 * personalisation data once the model matches the user. The class also downloads textures and
 * uploads screenshots for FBUtil and UI code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class FacebookController : MonoBehaviour
{
    /// <summary>
    /// Static flag that AutoLogin and ForceLogin clear; while it is set, CanBeLogined returns
    /// false.
    /// </summary>
    public static bool deprecateLogin = false;

    /// <summary>
    /// Fallback for User when nobody is logged in, set in Start. It is the user saved under the
    /// stored Facebook ID if GetUser finds one, else FBUtil.NoUser.
    /// </summary>
    private FBUser noUser;

	private FBUser user;

    /// <summary>
    /// Kept so a login deferred by Init, and later AutoLogin calls, reuse the same permission
    /// choice.
    /// </summary>
    private bool lastPermissionsWithPhotos;

	/// <summary>
	/// Set while a ForceLogin waits for FB.Init, so OnInitComplete repeats it instead of
	/// auto-logging in.
	/// </summary>
	private bool forceLoginCalled;
    /// <summary>
    /// Becomes true after a login callback for a request that asked for photos; TakeScreenshot
    /// checks it.
    /// </summary>
    private bool hasPhotosPermissions;
    private System.Action onLogon;

    public DataModel.DataSpace.PersonalisationInfo personalisationInfo;

	public static FacebookController Instance { get; private set; }

    public event System.Action<FBUser> UserUpdatedCallback;

    public event System.Action FacebookDataDownloadedCallback;

    /// <summary>
    /// The setter raises UserUpdatedCallback with the fallback user when the value is null.
    /// </summary>
    public FBUser User
	{
		get { return user ?? noUser; }
		private set
		{
			user = value;
            if (UserUpdatedCallback != null)
                UserUpdatedCallback(user ?? noUser);
		}
	}

	private void InitNoUser()
	{
		var savedId = SoundManager.GetInstance().Settings.FacebookId;

		noUser = string.IsNullOrEmpty(savedId) ? FBUtil.NoUser : (FBUtil.GetUser(savedId) ?? FBUtil.NoUser);
	}

	private string SettingsFacebookID
	{
		// Reading backfills an empty stored ID from FB.UserId, so the getter can write to
		// settings.
		get
		{
            var settings = SoundManager.GetInstance().Settings;
            var fbId = settings.FacebookId;
            if (string.IsNullOrEmpty(fbId) && !string.IsNullOrEmpty(FB.UserId))
                settings.FacebookId = FB.UserId;
			return settings.FacebookId;
		}
		set
		{
            var settings = SoundManager.GetInstance().Settings;
            settings.FacebookId = value;
		}
	}

    public bool IsLoginFinished { get; private set; }

	private void Awake()
	{
		// A second instance removes only its own component and leaves the first one as Instance.
		if (Instance != null)
		{
			Destroy(this);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(this);
	}

    void Start()
    {
        IsLoginFinished = false;
        InitNoUser();
    }

    /// <summary>
    /// Login setup starts only when the scene named RaceMapMenu loads; Init returns at once if the
    /// SDK is already initialized.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (Application.loadedLevelName == "RaceMapMenu")
        {
            Init();
        }
	}

    public bool CanBeLogined()
    {
        // True only past the first scene, after FB.Init, with a saved Facebook ID, when
        // deprecateLogin is clear, and before a login has finished.
        return Application.loadedLevel > 0 
            && FB.IsInitCalled 
            && !string.IsNullOrEmpty(SettingsFacebookID) 
            && !deprecateLogin
            && !IsLoginFinished;
    }

    private void OnHideUnity(bool isGameShown)
    {
    }

    private void OnInitComplete()
    {
		if (forceLoginCalled)
		{
			ForceLogin(lastPermissionsWithPhotos, onLogon);
		}
		else
		{
			AutoLogin();
		}
    }

    public void Init()
    {
		if (FB.IsInitCalled || FB.IsLoggedIn) 
			return;
        StartCoroutine(InitYield());
    }

    private IEnumerator InitYield()
    {
        // Probes connectivity with a web request; on error it retries every 2 seconds until one
        // succeeds.
        var www = new WWW("http://ya.ru");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            FB.Init(OnInitComplete, OnHideUnity);
        }
        else
        {
            yield return new WaitForSeconds(2);
            Init();
        }
    }

    private void GotMyProfile(FBResult result)
    {
		// On a profile error the data owner switches to an empty ID, which still ends in
		// SwitchedToFB.
		if (!string.IsNullOrEmpty(result.Error))
		{
            DataOwnerSample.Instance.Switch2FacebookId(string.Empty, SwitchedToFB);
			return;
		}
		string text = result.Text;
		Hashtable str = FBUtil.DeserializeJSONToDictionary(text);
		var user = new FBUser(str);
		FBUtil.AddUser(user);
		// Setting User raises UserUpdatedCallback before the friends query starts.
		User = user;

        FBUtil.GetFriendsInGame();

        DataOwnerSample.Instance.Switch2FacebookId(FB.UserId, SwitchedToFB);
    }

    public void AutoLogin()
    {
        if (!FB.IsInitCalled)
        {
            Init();
            return;
        }

		// deprecateLogin is cleared before CanBeLogined is checked, so the flag never blocks this
		// path.
		deprecateLogin = false;

        if (!CanBeLogined())
        {
            return;
        }

		// An existing SDK session is handled as if a login had just succeeded.
		if(FB.IsLoggedIn)
        {
            LoginCallback(null);
        }
        else
        {
            ForceLogin(lastPermissionsWithPhotos, null);
        }
    }

    public void Logout()
    {
        // Clearing the stored ID makes CanBeLogined false until a new login stores one.
        SettingsFacebookID = null;
        IsLoginFinished = false;
        FB.Logout();
        User = noUser;
    }

    private void LoginCallback(FBResult result)
    {
        // Only an explicit error stops here; the null result passed by AutoLogin goes through.
        if (result != null && result.Error != null)
            return;

        SettingsFacebookID = FB.UserId;

        FBUtil.GetMe(GotMyProfile);
        if (FB.IsLoggedIn)
        {
            MEStatistic.Social.LoginToFB(Application.loadedLevelName, FB.UserId);
            // One-time reward of 5000 cash, guarded by a flag on the model.
            if (!DataOwnerSample.DataModel.isFacebookAwardCompleted)
            {
                DataOwnerSample.DataModel.isFacebookAwardCompleted = true;
                DataOwnerSample.DataModel.Account.AddCash(5000);
            }
            // onLogon runs here, before the profile response arrives, and may still hold the
            // action from an earlier ForceLogin.
            if (onLogon != null)
                onLogon();
        }
    }

    /// <summary>
    /// Does nothing without a connection. If the SDK is not initialized, the arguments are stored
    /// and Init runs, and OnInitComplete later calls ForceLogin again with them.
    /// </summary>
    public void ForceLogin(bool withPhotos, System.Action onLogon)
    {
        if (!MECheckInternetConnection.Check())
            return;
        this.lastPermissionsWithPhotos = withPhotos;
        this.onLogon = onLogon;
        deprecateLogin = false;
        forceLoginCalled = true;
		if (!FB.IsInitCalled)
		{
			Init();
			return;
		}

        // Asks for email, plus user_photos when withPhotos is true.
        FB.Login(withPhotos ? "email, user_photos" : "email", result =>
        {
            if (!hasPhotosPermissions)
                hasPhotosPermissions = lastPermissionsWithPhotos;
            LoginCallback(result); 
        });
        // Cleared right after the request, so a later OnInitComplete falls back to AutoLogin.
        forceLoginCalled = false;
    }

    /// <summary>
    /// Last step of login: stores the friends data, marks the login finished, refreshes the friends
    /// leaderboard and starts waiting to push the data.
    /// </summary>
    public void OnGotFriends(DataModel.DataSpace.PersonalisationInfo info)
    {
        personalisationInfo = info;
        IsLoginFinished = true;
        DataOwnerSample.DataModel.RaceManager.GlobalLeaderBoard.RefreshFriends();
        StartCoroutine(UpdateFriends());
    }

    private IEnumerator UpdateFriends()
    {
        // Polls every second until a model exists whose UniqueId equals the logged-in Facebook ID,
        // that is until the data owner has switched to this user. It then hands
        // personalisationInfo over once.
        while (true)
        {
            var model = DataOwnerSample.DataModel;
            if (model != null) // when personalisation data will be downloaded, model can be not initialized
            {
                var pm = model.PersonalisationManager;
                var modelFacebookId = model.UniqueId;
                if (pm != null && modelFacebookId == FB.UserId)
                {
                    pm.Update(personalisationInfo);
                    yield break ;
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// The result is ignored, and listeners are told whenever the switch completes.
    /// </summary>
    private void SwitchedToFB(Result<bool> result)
    {
        if (FacebookDataDownloadedCallback != null)
            FacebookDataDownloadedCallback();
    }

    public delegate void DownloadCallback(Texture2D texture);

    public void Download(string url, DownloadCallback callback)
	{
		StartCoroutine(DownloadCoroutine(url, callback));
	}

    private IEnumerator DownloadCoroutine(string url, DownloadCallback callback)
	{
		var www = new WWW(url);
		yield return www;
        // Passes null instead of a texture when the request reports an error.
        if (callback != null)
            callback(string.IsNullOrEmpty(www.error) ? www.texture : null);
	}

    public void TakeScreenshot()
    {
        // Without a login or photo permission, a photo-permission login starts and no screenshot
        // is taken, so the user must trigger it again.
        if (!FB.IsLoggedIn || !hasPhotosPermissions)
        {
            ForceLogin(true, null);
            return;
        }
        StartCoroutine(TakeScreenshotCoroutine());
        // The statistics event is logged when the upload starts, not when it ends.
        MEStatistic.Social.ShareScreenshotToFB(FB.UserId);
    }

    private void FinishScreenshot(FBResult result)
    {
    }

    private IEnumerator TakeScreenshotCoroutine()
    {
        // Waiting for the end of the frame makes the capture include the rendered frame.
        yield return new WaitForEndOfFrame();
        string fileName = "screenshot.png";
        var appFileName = Path.Combine(Application.persistentDataPath, fileName);
        // Deleting the old file first lets the polling loop detect the new one.
        if (File.Exists(appFileName))
            File.Delete(appFileName);

        // The code expects the capture at appFileName, and the loop below polls until the file
        // appears.
        Application.CaptureScreenshot(fileName);

        while (!File.Exists(appFileName))
        {
            yield return new WaitForSeconds(0.1f);
        }

        // The extra delay gives the write time to finish before the bytes are read.
        yield return new WaitForSeconds(0.1f);

        byte[] bytes = File.ReadAllBytes(appFileName);

        var form = new WWWForm();
        form.AddBinaryData("image", bytes, fileName);
        // The upload result goes to FinishScreenshot, which does nothing with it.
        FB.API("me/photos", Facebook.HttpMethod.POST, FinishScreenshot, form);
    }
}
