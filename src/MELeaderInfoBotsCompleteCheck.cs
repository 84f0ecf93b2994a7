/*
 * Runs the prize check, through the assigned bots asset, for the map stored in
 * StartRaceTrackOnClick.raceToStartMapId.
 */
using DataModel.DataSpace;

public class MELeaderInfoBotsCompleteCheck : MonoBehaviourExt
{

    public MELeaderInfoBots bots;


    public void Check()
    {
        CheckMapScore(StartRaceTrackOnClick.raceToStartMapId);
    }

    public void CheckMapScore(MapId mapId)
    {
        bots.TryToPurchase(mapId);
    }
}
