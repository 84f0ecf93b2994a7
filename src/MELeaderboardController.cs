using System;
using System.Collections.Generic;
using DataModel.DataSpace;
using ServerActions;
using UnityEngine;

/// <summary>
/// The leaderboard panel: loads a board from the server and lays out its rows, best first.
/// </summary>
public class MELeaderboardController : MonoBehaviourExt {

    /// <summary>
    /// The int values go into the server cache keys and are serialized in MEMapInfo.
    /// </summary>
    public enum Type {
        Global,
        Facebook,
        Country
    }

    public Grid grid;
    public MELeaderInfoUIItem itemPrefab;
    public GameObject loaderGO;
    public GameObject noConnectionGO;
    public GameObject startButton;

    /// <summary>
    /// Sorted, best first.
    /// </summary>
    public MELeaderInfo[] leadersInfo;
    public bool showStartButtonIfHaveFriends;

    /// <summary>
    /// The panel that woke or loaded last. Its rows stay readable in the race scene after the panel
    /// is gone.
    /// </summary>
    private static MELeaderboardController current;

    private int count;
    private Type type;
    private MapId mapId;
    private string countryCode;
    private MELeaderInfoBotsList.BotList bots;

    /// <summary>
    /// Each load gets a number (0: none yet); an answer to an older one is dropped.
    /// </summary>
    private int request;

    /// <summary>
    /// The end of the weekly tournament in Unix seconds, -1 when the board has none, and when the
    /// board was shown: the countdown subtracts the seconds since then itself.
    /// </summary>
    private int time = -1;
    private DateTime shownAt;

    /// <summary>
    /// A panel is current from its start, with no rows until it loads.
    /// </summary>
    void Awake() {
        current = this;
    }

    public static MELeaderboardController GetCurrent() {
        return current;
    }

    /// <summary>
    /// Reloads the current board, forced.
    /// </summary>
    public static void Refresh() {
        if (current != null && current.request > 0) {
            current.Load(true);
        }
    }

    /// <summary>
    /// Loads the current board again, from the cache when it has one.
    /// </summary>
    public static void Reload() {
        if (current != null && current.request > 0) {
            current.Load(false);
        }
    }

    /// <summary>
    /// count -1 loads all friends; bots may be null. The map's offer gates the start buttons
    /// (OfferCheck), not the board.
    /// </summary>
    public void Load(int count, Type type, MapId mapId, string countryCode, int offerId, MELeaderInfoBotsList.BotList bots) {
        this.count = count;
        this.type = type;
        this.mapId = mapId;
        this.countryCode = countryCode;
        this.bots = bots;
        this.Load(false);
    }

    private void Load(bool forced) {
        current = this;
        var request = ++this.request;
        if (this.loaderGO != null) this.loaderGO.SetActive(true);
        if (this.noConnectionGO != null) this.noConnectionGO.SetActive(false);
        // An answer that comes after the panel is gone (scene change) is dropped too.
        ServerActions.ServerActions.LoadLeaderboard(this.count, this.countryCode, this.type, this.mapId, (data) => {
            if (this != null && request == this.request) this.Show(data.GetData() as CachedLeaderboardItem);
        }, () => {
            // Without the server the panel still shows the bots and the player's own entry.
            if (this != null && request == this.request) this.Show(null);
        }, 0, 0, forced);
    }

    /// <summary>
    /// Merges the server's rows, the bots and the player's own entry, best first, and lays them out.
    /// A null item means the server did not answer.
    /// </summary>
    private void Show(CachedLeaderboardItem item) {
        if (this.loaderGO != null) this.loaderGO.SetActive(false);
        if (this.noConnectionGO != null) this.noConnectionGO.SetActive(item == null);

        var others = new List<MELeaderInfo>();
        var friends = 0;
        MELeaderInfo my;
        if (item != null) {
            others.AddRange(item.leaderboard);
            others.AddRange(item.leaderboard2);
            friends = others.Count;
            others.AddRange(item.bots);
            my = item.me;
            this.time = item.time;
        } else {
            my = MELeaderInfo.GetMy(this.type, this.mapId);
            this.time = -1;
        }
        others.AddRange(MELeaderInfo.ConvertFromBots(this.bots != null ? this.bots.list : null));

        // Ranks run from 1; the player below every row keeps the place the server gave.
        var place = my.number;
        this.leadersInfo = MELeaderInfo.Insert(others.ToArray(), my, 0);
        if (this.leadersInfo[this.leadersInfo.Length - 1] == my && place > my.number) {
            my.number = place;
        }
        this.shownAt = DateTime.UtcNow;

        this.grid.ClearGrid(true);
        for (int i = 0; i < this.leadersInfo.Length; i++) {
            var info = this.leadersInfo[i];
            var row = MonoBehaviourExt.Instantiate<MELeaderInfoUIItem>(this.itemPrefab);
            row.name = i.ToString("0000");
            row.SetParent(this.grid.transform);
            this.grid.AddGridItem(row.transform);
            row.Init(this.type, this.mapId, info, info.number, info.isMe);
        }
        this.grid.UpdateGrid();

        if (this.startButton != null) {
            this.startButton.SetActive(!this.showStartButtonIfHaveFriends || friends > 0);
        }
    }

    /// <summary>
    /// Only a weekly tournament board (Map6) has an end time.
    /// </summary>
    public bool IsTimed() {
        return this.time > 0;
    }

    /// <summary>
    /// The time left in the weekly tournament.
    /// </summary>
    public TimeSpan GetTime() {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(this.time) - this.shownAt;
    }
}
