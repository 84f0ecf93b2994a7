/*
 * Puts the current race's rating points on the attached label whenever they change. Nothing is
 * written in Start, so the label keeps its initial text until the first change.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel;
using UnityEngine;

public class PointsDataModelObserver : MonoBehaviour {
    IRace _race;
    private UILabel label;

    private void Start() {
        _race = DataOwnerSample.DataModel.RaceManager.CurrentRace;
        _race.RatingPointsChangedEvent += OnPointsChanged;
        label = GetComponent<UILabel>();
    }

    private void OnPointsChanged(int rating, int delta) {
        // Concatenating with string.Empty turns the int into text.
        label.text = string.Empty + rating;
    }

    private void OnDestroy() {
        _race.RatingPointsChangedEvent -= OnPointsChanged;
    }
}
