/*
 * Click handler for a track button. It plays the button's animation and opens that track's
 * leaderboard. When the leaderboard opens, it makes the button's bot list the next race's bots and
 * shows them in the login view.
 */
using UnityEngine;

public class ShowLeaderboard : MonoBehaviour
{
	public LeaderboardUserController leaderboard;
    public UILabel textLabel;
    
    static ShowLeaderboard lastClicked;
    public Animation _animation;

	public MELeaderInfoBotsList bots;
	
	void OnClick()
    {
		if (OfferCheck.Check(gameObject))
				return;
		// Stop, Rewind and Sample return the previously clicked button to its first animation
		// frame.
		if(lastClicked != null && lastClicked != this)
		{
			lastClicked._animation.Stop();
			lastClicked._animation.Rewind();
			lastClicked._animation.Sample();
		}
		lastClicked = this;
		_animation.Play();

        StartRaceTrackOnClick startRace = GetComponent<StartRaceTrackOnClick>();

		if(leaderboard.Open(startRace._mapId, textLabel == null ? null : textLabel.text))
		{
			StartRaceTrackOnClick.currentBots = bots.GetList();
			ShowLoginOnLeaderboard username = leaderboard.GetComponent<ShowLoginOnLeaderboard>();
			if(username != null)
			{
				username.Hide();
				username.Show (bots.GetList());
			}
		}
	}
}
