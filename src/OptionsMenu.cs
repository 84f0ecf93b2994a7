/*
 * Shows the Facebook login state on an options menu and switches between login and logout when
 * clicked. While enabled, UpdateView is subscribed to the controller's user-updated callback and
 * run once straight away, so the labels follow later user changes.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour {

	const string LOGIN_TEXT = "loginButton";
	const string LOGOUT_TEXT = "logoutButton";
	const string NOT_LOGGED_IN = "notLoggedIn";
	const string WAIT = "wait";
	public UILabel logInOutLabel;
	public UILabel userNameLabel;

	public FBUserView userView;

	public void OnEnable()
	{
		FacebookController.Instance.UserUpdatedCallback += UpdateView;
		UpdateView(FacebookController.Instance.User);
	}

	public void OnDisable()
	{
		FacebookController.Instance.UserUpdatedCallback -= UpdateView;
	}

	void UpdateView(FBUser user)
	{
		userNameLabel.text = user.Name + " " + user.Last_name;
		userView.Initialize(user);
		// Labels follow FB.IsLoggedIn, not the passed user, so logged-out state shows the
		// localized not-logged-in text.
		bool isLoggedIn = FB.IsLoggedIn;
		logInOutLabel.text = Localization.Localize( isLoggedIn ? LOGOUT_TEXT : LOGIN_TEXT);
		userNameLabel.text = isLoggedIn ? user.Name + " " + user.Last_name : Localization.Localize( NOT_LOGGED_IN );
	}

	public void OnClick()
	{
		if (FB.IsLoggedIn) 
		{
			FacebookController.Instance.Logout();
			logInOutLabel.text = Localization.Localize( LOGIN_TEXT );
			userNameLabel.text = Localization.Localize( NOT_LOGGED_IN );

		}else
		{
			FacebookController.Instance.ForceLogin(false, null);
			// The wait text stays until the user-updated callback runs UpdateView.
			logInOutLabel.text = Localization.Localize(WAIT);

		}
	}
}
