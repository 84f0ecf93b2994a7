using DataModel.DataSpace;
using UnityEngine;
using Utils;

/// <summary>
/// One row of a leaderboard.
/// </summary>
public class MELeaderInfoUIItem : MonoBehaviourExt {

    public UILabel placeLabel;
    public UILabel nameLabel;
    public UILabel pointsLabel;
    public UITexture icon;
    public FBTexture fbTexture;
    public GameObject highlightBackground;
    public float pointsDuration = 0.5f;

    private MELeaderboardController.Type type;
    private int shownPoints;

    /// <summary>
    /// Friends show their Facebook picture, bots their own icon.
    /// </summary>
    public void Init(MELeaderboardController.Type type, MapId mapId, MELeaderInfo info, int place, bool highlight) {
        this.type = type;
        this.highlightBackground.SetActive(highlight);
        if (this.fbTexture != null && !string.IsNullOrEmpty(info.facebookId)) {
            this.fbTexture.DownloadTexture(info.facebookId);
        } else if (this.icon != null && info.icon != null) {
            this.icon.mainTexture = info.icon;
        }
        this.UpdateInfo(info, place, false);
    }

    /// <summary>
    /// Animated, the points count up (or down) from the ones shown.
    /// </summary>
    public void UpdateInfo(MELeaderInfo info, int place, bool animate) {
        // Facebook boards name players by their Facebook name.
        this.nameLabel.text = this.type == MELeaderboardController.Type.Facebook && !string.IsNullOrEmpty(info.facebookName) ? info.facebookName : info.nickName;
        // Ranks above 999 show as "999+".
        this.placeLabel.text = (place <= 999) ? place.ToString("0") : "999+";

        TweenerGlobal.instance.removeTweens(this);
        if (animate) {
            TweenerGlobal.instance.addTween(this, this.pointsDuration, this.shownPoints, info.points).onUpdate((item, value) => {
                // A row removed meanwhile is left alone.
                if (item != null) item.SetPoints(Mathf.RoundToInt(value));
            }).tag(this);
        } else {
            this.SetPoints(info.points);
        }
    }

    private void SetPoints(int points) {
        this.shownPoints = points;
        this.pointsLabel.text = points.ToNumericString();
    }
}
