// Stand-in for the Google Universal Analytics plugin's Analytics holder, with the game's own
// SendPopupScreen: screen and event hits are sent nowhere.
public class Analytics
{
	public static readonly GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();

	public static readonly Analytics Instance = new Analytics();

	public void SendPopupScreen(string popupName)
	{
	}
}

public class GoogleUniversalAnalytics
{
	public void sendAppScreenHit(string screenName)
	{
	}

	public void sendEventHit(string eventCategory, string eventAction, string eventLabel = null, int eventValue = -1)
	{
	}
}
