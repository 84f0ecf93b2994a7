/*
 * Holds fixed social-login values: field and user keys, settings for the friend-invite selector,
 * key and file-name patterns for caching a player's name and picture, and the permissions
 * requested.
 */
namespace Constants
{
	public class FBConstants
	{					
		public const int MAX_RECIPIENT = 10;
		public const string NAME = "first_name";		
		public const string UID = "uid";		
		public const string ID = "id";		
		public const string MY_ID = "me";		
		
		public const string FRIEND_SELECTOR_DATA = "{}";		
		public const string FRIEND_SELECTOR_EXCLUDE_IDS = "";		
		/// <summary>
		/// The JSON filter limits the selector to friends who are not yet app users.
		/// </summary>
		public const string FRIEND_SELECTOR_FILTERS = "[\"app_non_users\"]";		
		public const string FRIEND_SELECTOR_MESSAGE = "Я установил Road Smash, попробуй и ты!";		
		public const string FRIEND_SELECTOR_TITLE = "Позвать друга";		
		
		/// <summary>
		/// {0} is a placeholder for an identifier, so each player gets a separate key.
		/// </summary>
		public const string FB_PREFS_PLAYER = "fb_name_{0}";		
		public const string FB_PREFS_TEXTURE = "fb_texture_{0}";		
		public const string FB_PREFS_TEXTURE_FILE = "fb_texture_{0}.png";
		
		public const string USER_ID = "FB_USER_ID";
		
		public const string PERMISSIONS = "email";
		/// <summary>
		/// One comma-separated string asks for both permissions at once.
		/// </summary>
		public const string PERMISSIONS_PHOTOS = "email, user_photos";
		
	}

}
