/*
 * Static helpers around the Facebook SDK fetch user profiles, friends and profile pictures, and
 * keep them in memory caches keyed by user ID and picture URL. Profiles are also persisted through
 * CheatToolkit string keys fb_name_ID and fb_texture_ID, and pictures through PlayerPrefs as
 * base64 PNG under fb_pic_ID, so later lookups can skip the network. Network results arrive
 * through callbacks. Picture downloads go through FacebookController.Instance, which must exist
 * before GetTexture or ApplyTexture reach that path. Friend parsing hands its result back to
 * FacebookController.OnGotFriends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FBUtil : ScriptableObject
{
	public delegate void TextureCallback(Texture tex);

	/// <summary>
	/// User cache keyed by ID, filled by AddUser and read by GetUser; nothing here removes entries.
	/// </summary>
	private static readonly Dictionary<string, FBUser> fbUsers = new Dictionary<string, FBUser>();
	/// <summary>
	/// Texture cache keyed by picture URL, filled only by AddTexture and read by GetTexture.
	/// </summary>
	private static readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
	/// <summary>
	/// Null until ParseFriends has run, so FriendsList yields null before the first friends
	/// response.
	/// </summary>
	private static List<string> friendsList;
	/// <summary>
	/// Placeholder user with ID "0" and a localized name, returned by GetUser for empty or "0" IDs.
	/// </summary>
	private static readonly FBUser noUser = new FBUser("0", Localization.Localize("playerName"), null);

	public static IEnumerable<string> FriendsList
	{
		get { return friendsList; }
	}

	public static FBUser NoUser
	{
		get { return noUser; }
	}

	public static Hashtable DeserializeJSONToDictionary(string response)
	{
		return Unibill.Impl.MiniJSON.jsonDecode(response) as Hashtable;
	}

	/// <summary>
	/// Expects a top-level object with a "data" array. A response that doesn't decode to an object
	/// gives null.
	/// </summary>
	public static ArrayList DeserializeJSONToList(string response)
	{
		var dict = DeserializeJSONToDictionary(response);
		// A decoded object without "data", or whose "data" is not an array, also yields null.
		return dict != null ? dict["data"] as ArrayList : null;
	}
	
	public static void GetMe(Facebook.FacebookDelegate callback)
	{
		// "me" makes the Graph path resolve to the logged-in user.
		GetUserById("me", callback);
	}

	/// <summary>
	/// Supplies a user's profile picture, preferring the PlayerPrefs copy; the bool passed to
	/// callback means success. With cache set, a downloaded picture is re-encoded as PNG and
	/// stored, so the next call for the same ID is served locally.
	/// </summary>
	public static void ApplyTexture(string facebookId, System.Action<Texture2D, bool> callback, bool cache = true)
	{
		var hasPicture = PlayerPrefs.HasKey("fb_pic_" + facebookId);
		if (hasPicture)
		{
			var pngBytes = System.Convert.FromBase64String(PlayerPrefs.GetString("fb_pic_" + facebookId));
			// LoadImage resizes the texture to the stored image, so the initial size does not
			// matter.
			var tex = new Texture2D(4, 4);
			tex.LoadImage(pngBytes);
			callback(tex, true);
		}
		else
		{
			// Wraps the caller's callback so that caching happens before the caller sees the
			// texture.
			System.Action<Texture2D, bool> _callback = (tex, success) =>
			{
				if (success && cache && tex != null)
				{
					var bytes = tex.EncodeToPNG();
					PlayerPrefs.SetString("fb_pic_" + facebookId, System.Convert.ToBase64String(bytes));
				}
				callback(tex, success);
			};
			
			GetUserById(facebookId, res =>
			{
				if (!string.IsNullOrEmpty(res.Error))
					return;

				var jsonDict = new CustomDataTypes.JSON
				{
					serialized = res.Text,
				};

				if (jsonDict == null)
				{
					_callback(null, false);
					return;
				}

				// Walks picture.data in the Graph response; a missing level reports failure with a
				// null texture.
				var jsonPicture = jsonDict.ToJSON("picture");
				if (jsonPicture == null)
				{
					_callback(null, false);
					return;
				}

				var jsonData = jsonPicture.ToJSON("data");
				if (jsonData == null)
				{
					_callback(null, false);
					return;
				}

				// A default silhouette picture counts as no picture, so nothing is downloaded or
				// cached.
				var silhouette = jsonData.ToBoolean("is_silhouette");
				if (silhouette)
				{
					_callback(null, false);
					return;
				}
				
				var url = jsonData.ToString("url");
				// GetTexture can answer with a null texture for an empty URL or a failed download.
				// The wrapper still reports success, but its null check skips caching.
				GetTexture(url, (texture) => _callback(texture, true));
			});
		}
	}

	public static void GetFriendsInGame()
	{
		// Already URL-encoded FQL query that selects the current user's friends who also use the
		// app; the response goes to ParseFriends.
		var query = @"/fql?q=SELECT%20uid%2C%20first_name%2C%20last_name%2C%20is_app_user%2C%20pic_square%20FROM%20user%20WHERE%20uid%20IN%20(SELECT%20uid2%20FROM%20friend%20WHERE%20uid1%3Dme())%20AND%20is_app_user%20%3D%201";
		FB.API(query, Facebook.HttpMethod.GET, ParseFriends);
	}

	public static void GetUserById(string id, Facebook.FacebookDelegate callback)
	{
		// Requests only the first_name, last_name and picture fields for the given ID or "me".
		string query = string.Format("/{0}?fields=first_name,last_name,picture", id);
		FB.API(query, Facebook.HttpMethod.GET, callback);
	}

	/// <summary>
	/// Returns the saved user from a dictionary or tries to find saved values in PlayerPrefs
	/// It does not download data from the web
	/// </summary>
	public static FBUser GetUser(string id)
	{
		// The logged-in user, matched by SDK ID or "me", comes from FacebookController, so the
		// controller instance must exist.
		if (id == FB.UserId || id == "me")
			return FacebookController.Instance.User;

		if(string.IsNullOrEmpty(id) || id.Equals("0"))
			return NoUser;
		
		// Tries the cache first, then GetFromPlayerPrefs, which returns null when nothing was
		// saved for this ID.
		return fbUsers.ContainsKey(id) ? fbUsers[id]	//return user from dict
			                           : GetFromPlayerPrefs(id); //return user from playerPrefs
	}

	private static FBUser GetFromPlayerPrefs(string id)
	{
        var nameKey = string.Format("fb_name_{0}", id);
        // Only the name key decides whether a saved user exists; a missing texture key reads as an
        // empty string.
        if (!CheatToolkit.HasKey(nameKey))
			return null;
        var textureKey = string.Format("fb_texture_{0}", id);
        // The variables are reused, so after these lines they hold the saved values rather than
        // the keys.
        nameKey = CheatToolkit.GetString(nameKey, string.Empty);
        textureKey = CheatToolkit.GetString(textureKey, string.Empty);
		var user = new FBUser(id, nameKey, textureKey);
		// Cached without writing back, because the values were just read from storage.
		AddUser(user, false);
			
		return user;
	}

	/// <summary>
	/// Replaces any cached user with the same ID. With addToPlayerprefs set, the name and picture
	/// URL are persisted so GetFromPlayerPrefs can rebuild the user later.
	/// </summary>
	public static void AddUser(FBUser user, bool addToPlayerprefs = true)
	{
		fbUsers[user.ID] = user;
		if (!addToPlayerprefs)
			return;

        var nameKey = string.Format("fb_name_{0}", user.ID);
        var textureKey = string.Format("fb_texture_{0}", user.ID);
        CheatToolkit.SetString(nameKey, user.Name);
        CheatToolkit.SetString(textureKey, user.TextureURL);
	}
	private static void InvokeCallback(FacebookController.DownloadCallback callback, Texture2D texture)
	{
		if (callback != null)
			callback(texture);
	}

	/// <summary>
	/// Answers at once with null for an empty URL, or with the cached texture. Otherwise it
	/// downloads through FacebookController, and that result is not added to the texture cache on
	/// this path.
	/// </summary>
	public static void GetTexture(string url, FacebookController.DownloadCallback callback)
	{
		if (string.IsNullOrEmpty(url))
			InvokeCallback(callback, null);
		else if (textures.ContainsKey(url))
			InvokeCallback(callback, textures[url]);
		else
			FacebookController.Instance.Download(url, callback);
	}

	/// <summary>
	/// A null URL stores nothing. With saveToTexture set, the texture is also written as PNG to
	/// that file name under persistentDataPath, replacing any existing file.
	/// </summary>
	public static void AddTexture(string url, Texture2D texture, string saveToTexture = null)
	{
		if (url == null)
			return;
		textures[url] = texture;
		if (!string.IsNullOrEmpty(saveToTexture))
		{
			var bytes = texture.EncodeToPNG();
			var appFileName = System.IO.Path.Combine(Application.persistentDataPath, saveToTexture);
			System.IO.File.WriteAllBytes(appFileName, bytes);
		}
	}

	/// <summary>
	/// Rebuilds friendsList from the "data" array, caching and persisting each friend; a response
	/// without the array gives an empty list. It then sends the current user's ID, name and friend
	/// IDs to FacebookController.OnGotFriends, which marks the login finished.
	/// </summary>
	public static void ParseFriends(FBResult result)
	{
		string text = result.Text;
		var users = DeserializeJSONToList(text);
		friendsList = new List<string>();
		foreach (Hashtable user in users ?? new ArrayList())
		{
			var f = new FBUser(user);
			AddUser(f);
			friendsList.Add(f.ID);
		}

		var personalisationInfo = new DataModel.DataSpace.PersonalisationInfo
		{
			FacebookId = FB.UserId,
			NickName = FacebookController.Instance.User.Name ?? string.Empty,
			Friends = friendsList.ToArray(),
		};

		FacebookController.Instance.OnGotFriends(personalisationInfo);
	}

	public static void CallAppInstall()
	{
		// No request is sent without a connection.
		if (!MECheckInternetConnection.Check())
			return;
		var message = "Я установил Road Smash, попробуй и ты!";
		// The filter limits the request dialog to friends who do not use the app yet.
		var ID = "[\"app_non_users\"]";
		FB.AppRequest(message, null, ID, null, 10, "{}", "Позвать друга", AppRequestCallback);
	}

	private static void AppRequestCallback(FBResult result)
	{
		try
		{
			if (result == null || !string.IsNullOrEmpty(result.Error))
				return;
			
			var responce = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
			// Only a response that carries "request" counts as a sent invitation. It sets the
			// invited flag and registers one InviteFriend mission event.
			var invited = responce.ContainsKey("request");
			if (invited)
			{
                CheatToolkit.SetInt("MEFacebook.friendInvited", 1);
				DataOwnerSample.DataModel.MissionManager.RegisterEvent(DataModel.DataSpace.MissionCategory.InviteFriend, 1);
			}
		}
		finally
		{
		}
	}

	/// <summary>
	/// Posts a feed story. Without a connection nothing happens, and when the user is logged out a
	/// login starts instead, so the caller must share again. The callbacks fire only on a result
	/// without an error, and shareEvent receives the current user's ID.
	/// </summary>
	public static void Share(string linkName, string linkDescription, string link, string pictureLink, Facebook.FacebookDelegate callback = null, System.Action<string> shareEvent = null)
	{
		if (!MECheckInternetConnection.Check())
			return;
		if (!FB.IsLoggedIn)
		{
			FacebookController.Instance.ForceLogin(false, null);
			return;
		}
		var picture = pictureLink;
		var name = linkName;
		var description = linkDescription;
		var ID = string.Empty;
		var parentID = string.Empty;
		var qualityTrackID = string.Empty;
		var ownerScreenShotID = string.Empty;
		FB.Feed(ID, link, name, parentID, description, picture, string.Empty, string.Empty, qualityTrackID, ownerScreenShotID, null, result =>
		{
			if (result != null && string.IsNullOrEmpty(result.Error))
			{
				if (callback != null)
					callback(result);
				if (shareEvent != null)
					shareEvent(FB.UserId);
			}
		});
	}

	public static void ShareRaceResults(string title, string text, System.Action callback, System.Action<string> shareEvent)
	{
		// Uses a fixed link and picture; the FB result is dropped before the caller's callback
		// runs.
		Share(title, text, "http://game.example/facebook", "http://game.example/share-picture.jpg", result => { if (callback != null) callback(); }, shareEvent);
	}

	/// <summary>
	/// Opens the game's Facebook page in the external browser.
	/// </summary>
	public static void OpenFB()
	{
		var url = "http://game.example/facebook";
		Application.OpenURL(url);
	}

	public static void OpenVK()
	{
		var url = "http://game.example/vk";
		Application.OpenURL(url);
	}
}
