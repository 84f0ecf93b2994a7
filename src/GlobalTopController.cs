/*
 * Fills a scrolling grid with global or friends leaderboard rows and inserts the player's own row
 * where their points fit. LoadCountry and LoadFriends stop any display in progress, clear the
 * grid, show the spinner and ask the global leaderboard to refresh. Its ChangedEvent or
 * FriendsChangedEvent then calls OnLoadedTops or OnLoadedFriends, which start ShowLeaderboard to
 * add rows one grid tween apart. Start subscribes and loads friends at once, and each Facebook
 * data download reloads friends.
 */
using DataModel;
using DataModel.DataSpace;
using System;
using System.Collections;
using UnityEngine;

public class GlobalTopController : MonoBehaviour
{
	public Grid grid;

	public WUIDraggablePanel draggablePanel;

	public GlobalTopUserView leaderPrefab;

	public GlobalTopUserView friendLeaderPrefab;

	public GameObject emptyGameObject;

	public GameObject loaderSpinner;

	public GameObject noConnectionGameObject;

	public GameObject notLoginedGameObject;

	public GameObject notLoginedTopsGameObject;

	/// <summary>
	/// Set when a load is requested. Cleared when ShowLeaderboard finishes or a load callback
	/// returns early.
	/// </summary>
	private bool loading;

	public Color highlightColor = new Color(0f, 0.7372549f, 1f, 1f);

	public GlobalTopController()
	{
	}

	private void AddToGrid(GameObject prefab, int cnt)
	{
		GameObject instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
		// The number is zero-padded to four digits, for example 7 becomes "0007", so names compare
		// in the same order as the numbers.
		instance.name = cnt.ToString("0000");
		this.grid.AddGridItem(instance.transform);
	}

	private LeaderInfo[] GenerateTestUsers()
	{
		int count = 15;
		LeaderInfo[] users = new LeaderInfo[count];
		for (int i = 0; i < count; i++)
		{
			users[i] = new LeaderInfo()
			{
				CarsCounter = 5,
				FacebookId = "1000000001",
				Level = 1,
				Points = 100,
				RacesCounter = 5
			};
		}
		return users;
	}

	private void Clear()
	{
		// Stopping coroutines first keeps a half-shown leaderboard from adding rows to the grid
		// after it is cleared.
		base.StopAllCoroutines();
		this.grid.ClearGrid(true);
		this.loaderSpinner.SetActive(true);
	}

	public bool LoadCountry(string country)
	{
		if (this.loading)
		{
			base.StopAllCoroutines();
		}
		this.loading = true;
		this.Clear();
		// Resets the static map id that leaderboard row views read.
		StartRaceTrackOnClick.raceToStartMapId = MapId.NoMap;
		DataOwnerSample.DataModel.RaceManager.GlobalLeaderBoard.Refresh(country);
		return true;
	}

	public bool LoadFriends()
	{
		if (this.loading)
		{
			base.StopAllCoroutines();
		}
		this.loading = true;
		this.Clear();
		StartRaceTrackOnClick.raceToStartMapId = MapId.NoMap;
		DataOwnerSample.DataModel.RaceManager.GlobalLeaderBoard.RefreshFriends();
		return true;
	}

	private void OnDestroy()
	{
		if (DataOwnerSample.DataModel == null || DataOwnerSample.DataModel.RaceManager == null)
		{
			return;
		}
		DataOwnerSample.DataModel.RaceManager.GlobalLeaderBoard.ChangedEvent -= new Action<LeaderBoard>(this.OnLoadedTops);
		DataOwnerSample.DataModel.RaceManager.GlobalLeaderBoard.FriendsChangedEvent -= new Action<LeaderBoard>(this.OnLoadedFriends);
		FacebookController.Instance.FacebookDataDownloadedCallback -= new Action(this.OnFacebookUpdate);
	}

	private void OnFacebookUpdate()
	{
		this.LoadFriends();
	}

	private void OnLoadedFriends(LeaderBoard leaderboard)
	{
		this.loaderSpinner.SetActive(false);
		// When not logged in, only the login prompt shows and no rows are added.
		this.notLoginedGameObject.SetActive(!FB.IsLoggedIn);
		if (!FB.IsLoggedIn)
		{
			this.loading = false;
			this.noConnectionGameObject.SetActive(false);
			return;
		}
		// A null leaderboard shows the no-connection object and ends the load.
		this.noConnectionGameObject.SetActive(leaderboard == null);
		if (leaderboard == null)
		{
			this.loading = false;
			return;
		}
		// Friends pass leaderboard.Place unchanged as the player's fallback place, while the
		// global path adds 1.
		base.StartCoroutine(this.ShowLeaderboard(leaderboard, this.friendLeaderPrefab, leaderboard.Place, true));
		// Runs right after the coroutine starts, so it lays out and resets the scroll before most
		// rows exist.
		this.FormatGrid();
	}

	private void OnLoadedTops(LeaderBoard leaderboard)
	{
		this.loaderSpinner.SetActive(false);
		this.notLoginedGameObject.SetActive(false);
		this.noConnectionGameObject.SetActive(leaderboard == null);
		if (leaderboard == null)
		{
			this.loading = false;
			return;
		}
		// For example, Place 41 with Facebook login finished puts the player at 42. Place -1, or
		// login not finished, gives 1001.
		int place = (leaderboard.Place == -1 || !FacebookController.Instance.IsLoginFinished ? 1001 : leaderboard.Place + 1);
		base.StartCoroutine(this.ShowLeaderboard(leaderboard, this.leaderPrefab, place, false));
		this.FormatGrid();
	}

	private IEnumerator ShowLeaderboard(LeaderBoard leaderboard, GlobalTopUserView prefab, int place, bool facebookTop = false)
	{
		LeaderInfo[] leaders = leaderboard.Leaders;
		LeaderInfo myInfo = leaderboard.MyInfo;
		// This changes the nickname on the leaderboard's own MyInfo object before any rows are
		// built.
		if (facebookTop)
		{
			myInfo.NickName = FacebookController.Instance.User.Name;
		}
		else
		{
			myInfo.NickName = DataOwnerSample.DataModel.Account.userName;
		}
		bool userFound = false;
		int position = 1;
		int count = leaders.Length;
		for (int i = 0; i < count; i++)
		{
			LeaderInfo leader = leaders[i];
			GlobalTopUserView userView = MonoBehaviourExt.Instantiate<GlobalTopUserView>(prefab);
			userView.name = position.ToString("0000");
			userView.SetParent(this.grid.transform, MonoBehaviourExt.ParentType.Default);
			this.grid.AddGridItem(userView.transform);
			// The first leader whose points are not above the player's gets the player's row
			// instead. The i-- repeats that leader on the next pass, so no leader is skipped and
			// ties put the player above. For example, leaders 900, 700, 500 and player 700 give
			// rows 900, player, 700, 500 at places 1 to 4.
			if (myInfo.Points >= leader.Points && !userFound)
			{
				i--;
				userView.Initialize(myInfo, position);
				userView.Highlight(this.highlightColor);
				userFound = true;
			}
			else
			{
				userView.Initialize(leader, position);
			}
			this.grid.UpdateGrid();
			// Waiting one grid tween duration makes the rows appear one after another.
			yield return new WaitForSeconds(this.grid.gridTweenerSpeed);
			position++;
		}
		// If every leader outscored the player, the player's row goes at the end with the given
		// place, not the next position.
		if (!userFound)
		{
			GlobalTopUserView myView = MonoBehaviourExt.Instantiate<GlobalTopUserView>(prefab);
			myView.name = place.ToString("0000");
			myView.SetParent(this.grid.transform, MonoBehaviourExt.ParentType.Default);
			this.grid.AddGridItem(myView.transform);
			myView.Initialize(myInfo, place);
			myView.Highlight(this.highlightColor);
			this.grid.UpdateGrid();
			yield return new WaitForSeconds(this.grid.gridTweenerSpeed);
		}
		this.loading = false;
	}

	private void Start()
	{
		if (DataOwnerSample.DataModel == null || DataOwnerSample.DataModel.RaceManager == null)
		{
			return;
		}
		DataOwnerSample.DataModel.RaceManager.GlobalLeaderBoard.ChangedEvent += new Action<LeaderBoard>(this.OnLoadedTops);
		DataOwnerSample.DataModel.RaceManager.GlobalLeaderBoard.FriendsChangedEvent += new Action<LeaderBoard>(this.OnLoadedFriends);
		FacebookController.Instance.FacebookDataDownloadedCallback += new Action(this.OnFacebookUpdate);
		this.LoadFriends();
	}

	private void FormatGrid()
	{
		this.grid.UpdateGrid();
		// The scroll is reset only when the grid has rows.
		if (this.grid.transform.childCount > 0)
		{
			this.draggablePanel.SetValue(Vector2.zero, false, null);
		}
	}
}
