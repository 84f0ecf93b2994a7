/*
 * Fills one leaderboard row from a LeaderInfo; Initialize hides the highlight, so Highlight must
 * come after it to show.
 */
using DataModel.DataSpace;
using UnityEngine;
using Utils;

public class GlobalTopUserView : MonoBehaviourExt
{
	public FBTexture fbTexture;

	[SerializeField]
	private UILabel nameLabel;

	[SerializeField]
	private UILabel levelLabel;

	[SerializeField]
	private UILabel carsLabel;

	[SerializeField]
	private UILabel racesLabel;

	[SerializeField]
	private UILabel maxPointsLabel;

	[SerializeField]
	private UILabel numberLabel;

	[SerializeField]
	private GameObject highlightBackground;

	public void Initialize(LeaderInfo info, int cnt)
	{
		highlightBackground.SetActive(false);
		// The avatar download is skipped when there is no Facebook id or no texture component.
		if (!string.IsNullOrEmpty(info.FacebookId) && fbTexture != null)
		{
			fbTexture.DownloadTexture(info.FacebookId);
		}

		nameLabel.text = info.NickName;
		// Ranks above 999 are capped in the label, so rank 1000 shows as 999+.
		numberLabel.text = (cnt <= 999) ? cnt.ToString("0") : "999+";
		levelLabel.text = info.Level.ToString("0");
		carsLabel.text = info.CarsCounter.ToString("0");
		racesLabel.text = info.RacesCounter.ToNumericString();
		maxPointsLabel.text = info.Points.ToNumericString();
	}

	public void Highlight(Color color)
	{
		highlightBackground.SetActive(true);
	}
}
