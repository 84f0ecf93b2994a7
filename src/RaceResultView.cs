/*
 * Fills a race-results panel each time it is enabled. The data comes either from the per-track
 * total saved in prefs for StartRaceTrackOnClick.raceToStartMapId or from the race manager's last
 * results. On the second path it also adds the race to that saved total and to the account's cash.
 * A null result hides the panel's GameObject; otherwise every stat item is filled, and the points
 * label and cash component are skipped when unassigned.
 */
using DataModel.DataSpace;
using UnityEngine;

public class RaceResultView : MonoBehaviourExt
{
    public WUIDraggablePanel dragPanel;

    public bool getCurrentMapResults;

    public RaceResultItem pointsLabel;
    public RaceResultItem time;
    public RaceResultItem nitroTime;
    public RaceResultItem railTime;
    public RaceResultItem offroadTime;
    public RaceResultItem crashAccidents;
    public RaceResultItem mirrorsAccidents;
    public RaceResultItem nearmissAccidents;
    public RaceResultItem springboards;
    public RaceResultItem reverseTime;

    public RaceResultItem totalCashLabel;
    public ApplifierImpactCash applifierCash;

    /// <summary>
    /// Static, so the record of what was paid is shared by all instances and outlives this panel
    /// being disabled and re-enabled.
    /// </summary>
    private static RaceResult paidResults;

	public void OnEnable()
	{
		dragPanel.SetValue(Vector2.zero, false);

		MERaceResult result = null;

		if (getCurrentMapResults)
		{
		    result = MERaceResult.LoadFromPrefs(StartRaceTrackOnClick.raceToStartMapId);
		}
		else
		{
		    result = new MERaceResult(DataOwnerSample.DataModel.RaceManager.LastResults);
		    // The last race is folded into the per-track total and paid once; showing it again
		    // only shows it.
		    if (paidResults != DataOwnerSample.DataModel.RaceManager.LastResults)
		    {
		        paidResults = DataOwnerSample.DataModel.RaceManager.LastResults;
		        MERaceResult total = MERaceResult.LoadFromPrefs(StartRaceTrackOnClick.raceToStartMapId);
		        // This track has no saved total yet, so the race starts a fresh one.
		        if (total == null)
		            total = new MERaceResult();
		        total.Add(result);
		        MERaceResult.SaveToPrefs(StartRaceTrackOnClick.raceToStartMapId, total);
		        DataOwnerSample.DataModel.Account.AddCash(result.totalCash);
		    }
		}
	    
		// Only the prefs path can give null here; a constructor never returns null.
		if (result == null)
		{
		    gameObject.SetActive(false);
		    return;
		}

        gameObject.SetActive(true);

        if (pointsLabel != null)
            pointsLabel.SetValue(result.totalPoints);
		time.SetValue(result.allTime);
		nitroTime.SetValue(result.nitroTime);
		railTime.SetValue(result.railsTime);
		offroadTime.SetValue(result.sideTime);
		crashAccidents.SetValue(result.accidentsCount);
		mirrorsAccidents.SetValue(result.mirrors);
		nearmissAccidents.SetValue(result.nearmiss);
		springboards.SetValue(result.springboards);
		reverseTime.SetValue(result.reverseTime);

		totalCashLabel.SetValue(result.totalCash);
        if (applifierCash != null)
            applifierCash.cashValue = result.totalCash;
	}
}
