/*
 * Keeps the attached label showing the account level followed by "x". It subscribes to level
 * changes in Start and unsubscribes in OnDestroy, and both steps are skipped when there is no data
 * model.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel;
using UnityEngine;

public class PlayerLevelObserver : MonoBehaviour {
    private IDataModel _dataModel;
    private UILabel label;

    public UISprite icon;

    private void Start() {
        _dataModel = DataOwnerSample.DataModel;
        if (_dataModel == null)
            return;
        label = GetComponent<UILabel>();
        label.text = _dataModel.Account.Level + "x";
        _dataModel.Account.LevelChangedEvent += OnLevelChanged;
    }

    private void OnLevelChanged(ObscuredInt level) {
        label = GetComponent<UILabel>();
        // Ignores the passed level and rereads Account.Level.
        label.text = _dataModel.Account.Level + "x";
    }

    private void OnDestroy() {
        if (_dataModel == null)
            return;
        _dataModel.Account.LevelChangedEvent -= OnLevelChanged;
    }
}
