/*
 * Holds the login mode, the credentials and ids for one login, and a result flag.
 */
using ServerActions;

public static class Login
{
	public struct LoginType
	{
		public ServerActions.Config.LoginMode mode;
		public string login;
		public string password;
		public string fb;
		public string vk;
		public string uid;
		public string email;
		public bool result;
	}
}
