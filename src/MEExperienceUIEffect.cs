/*
 * Shows a floating "+N" label whenever the current race's rating points go up. OnEnable and
 * OnDisable add and remove OnPointsChange on the current race's event, and do nothing if the data
 * model, race manager or race is missing. The handler passes the delta to DrawEffect. DrawEffect
 * spawns a pooled label, places it once at the player car's right mirror, then tweens it toward
 * targetPosition while it fades out.
 */
using UnityEngine;
using ME;

public class MEExperienceUIEffect : MonoBehaviourExt {
	
	public Transform targetPosition;
	public Camera hudCamera;
	public float duration = 3.0f;
	
	/// <summary>
	/// Set from Camera.main in Start; DrawEffect hands it to each spawned label's HUDItem.
	/// </summary>
	private Camera alignToCamera;
	
	/////////////////////////////////////////////////////////////////////////////////////////////
	// Events
	/////////////////////////////////////////////////////////////////////////////////////////////
	public void Start() {
		alignToCamera = Camera.main;
	}
	
	public void OnEnable() {
		if (DataOwnerSample.DataModel == null) return;
		if (DataOwnerSample.DataModel.RaceManager == null) return;
		if (DataOwnerSample.DataModel.RaceManager.CurrentRace == null) return;
		DataOwnerSample.DataModel.RaceManager.CurrentRace.RatingPointsChangedEvent += OnPointsChange;
	}

	public void OnDisable() {
		if (DataOwnerSample.DataModel == null) return;
		if (DataOwnerSample.DataModel.RaceManager == null) return;
		if (DataOwnerSample.DataModel.RaceManager.CurrentRace == null) return;
		DataOwnerSample.DataModel.RaceManager.CurrentRace.RatingPointsChangedEvent -= OnPointsChange;
	}
	
	void OnPointsChange (int exp, int delta) {
		DrawEffect(delta);
	}
	
	/////////////////////////////////////////////////////////////////////////////////////////////
	// Behaviour methods
	/////////////////////////////////////////////////////////////////////////////////////////////
	public void DrawEffect(int delta) {
		// Only gains are shown; a zero or negative delta draws nothing.
		if (delta <= 0) return;
		
		var player = PlayerCarManager.GetInstance();
		var pool = PathologicalGames.PoolManager.Pools["ScreenEffects"];
		var item = pool.Spawn(pool.prefabs["ScoresLabel"], Vector3.zero, Quaternion.identity);
		if (item != null) {
			item.transform.localScale = Vector3.one * 40.0f;
			var item2 = item.GetComponent<HUDItem>();
			item2.alignToCamera = alignToCamera;
			item2.hudCamera = hudCamera;
			item2.fixedToObject = player.rightMirrorObject.transform;
			item2.Reposition();
			// The label is placed once at the mirror, then HUDItem is switched off before the
			// tween below moves it.
			item2.enabled = false;
			
			var label = item.gameObject.GetComponent<UILabel>();
			label.text = "+" + delta.ToString();
			label.alpha = 1.0f;
			// Pooled labels are reused, so any tween still tagged with this label is removed
			// before the new one is added.
			TweenerGlobal.instance.removeTweens(label);
			TweenerGlobal.instance.addTween<UILabel>(label, duration, 0.0f, 1.0f).
				tag(label).
					ease(Ease.InOutElastic).
						onUpdate((obj, value) =>{
							if (obj == null) return;
							obj.alpha = 1 - value;
							// Each update lerps from the current position by the eased value,
							// pulling the label toward targetPosition; at value 1 it arrives and
							// alpha reaches 0.
							obj.transform.position = Vector3.Lerp(obj.transform.position, targetPosition.position, value);
						});
			
			// The despawner gets the tween's duration and the pool the label came from.
			var despawner = item.gameObject.AddComponent<Despawner>();
			despawner.time = duration;
			despawner.poolName = "ScreenEffects";
			despawner.needTrafficGeneratorEvent = false;
		}
	}
}
