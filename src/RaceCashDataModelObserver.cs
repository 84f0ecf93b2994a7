/*
 * Shows the current race's cash on the attached label and reacts to each change with an optional
 * sound and particle burst. For gains it also floats a "+delta" label, spawned from the
 * ScreenEffects pool at the player's right mirror. Tween settings are built once in Start and
 * reused for every effect.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel;
using Holoville.HOTween;
using PathologicalGames;
using UnityEngine;

public class RaceCashDataModelObserver : MonoBehaviour {
    private IRace race;
    private UILabel label;
    public AudioClip cashAddedClip;
    public ParticleSystem cashVFX;
    private TweenParms vfxParams;
    private TweenParms labelParams;

    private void Start() {
        var raceManager = DataOwnerSample.DataModel.RaceManager;
        race = raceManager.CurrentRace;
        // Logs the missing race, then bails out without subscribing.
        if (race == null)
            Debug.LogException(new System.Exception("No race started"));
        if (race == null)
            return; // start race from map menu
        label = GetComponent<UILabel>();
        int val = (int)race.Cash;
        // The format groups digits with spaces, and Trim drops the leading spaces left for small
        // values: 1234567 shows as "1 234 567" and 42 as "42".
        label.text = val.ToString("# ### ### ##0").Trim();

        race.CashChangedEvent += OnCashChanged;

        vfxParams = new TweenParms().Prop("position", Vector3.zero).Ease(EaseType.EaseOutCubic);
        labelParams = new TweenParms().Prop("alpha", 0).Ease(EaseType.EaseOutExpo);
    }

    private void OnCashChanged(ObscuredInt cash, int delta) {
        // The sound plays only for gains, while the label and particles update on any change.
        if (delta > 0 && cashAddedClip != null) {
            NGUITools.PlaySound(cashAddedClip);
        }
        if (label == null) {
            label = GetComponent<UILabel>();
        }
        int val = (int)cash;
        label.text = val.ToString("# ### ### ##0").Trim();
        if (cashVFX != null) {
            cashVFX.Play();
        }
        cashFlowEffect(delta);
    }


    public void cashFlowEffect(int delta) {
        // Losses and zero changes spawn no floating label.
        if (delta <= 0)
            return;
        var playerCarManager = PlayerCarManager.GetInstance();
        var clone = PoolManager.Pools["ScreenEffects"].Spawn(PoolManager.Pools["ScreenEffects"].prefabs["ScoresLabel"], Vector3.zero, Quaternion.identity);
        if (clone != null) {
            clone.transform.Rotate(0, 90, 0);
            clone.transform.position = playerCarManager.rightMirrorObject.transform.position;
            UILabel label = clone.gameObject.GetComponent<UILabel>();
            label.text = "+" + delta;
            label.alpha = 1;

            // The shared tween settings get a target 5 units above the spawn point before each
            // tween.
            vfxParams.Prop("position", clone.transform.position + new Vector3(0, 5, 0));

            // The clone moves for 2 s while the label fades to alpha 0 over 3.5 s.
            HOTween.To(clone, 2, vfxParams);
            HOTween.To(label, 3.5f, labelParams);

            // A Despawner is attached with time 2 and the pool name the clone came from.
            Despawner despawner = clone.gameObject.AddComponent<Despawner>();
            despawner.time = 2f;
            despawner.poolName = "ScreenEffects";
            despawner.needTrafficGeneratorEvent = false;
        }
    }

    private void OnDestroy() {
        if (race != null) {
            race.CashChangedEvent -= OnCashChanged;
        }
    }
}
