/*
 * After each scene load, subscribes to the week-finished event of the current race manager if it
 * differs from the one already subscribed. Each finished week registers a WeekTourPlace mission
 * event with the prize's place and adds the prize to the public static prizes queue.
 */
using DataModel.DataSpace;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeekTournament : MonoBehaviour {
    DataModel.IRaceManager raceManager;

    public void OnLevelWasLoaded(int level)
    {
        // Comparing with the stored manager keeps the handler from being added twice to the same
        // manager.
        if (DataOwnerSample.DataModel == null || raceManager == DataOwnerSample.DataModel.RaceManager)
            return;
        Subscribe();
    }

    private void Subscribe()
    {
        raceManager = DataOwnerSample.DataModel.RaceManager;
        var weekLeaderBoard = raceManager.StandartRaceLeaderBoard;
        weekLeaderBoard.WeekFinishedEvent += OnWeekFinished;
    }

    public static Queue<DataModel.MapPrize> prizes = new Queue<DataModel.MapPrize>();

    private void OnWeekFinished(DataModel.MapPrize prize)
    {
        DataOwnerSample.DataModel.MissionManager.RegisterEvent(MissionCategory.WeekTourPlace, prize.Place);
        prizes.Enqueue(prize);
    }
}
