/*
 * Runs a scripted steering tutorial as a coroutine. It turns traffic generation off and shows a
 * welcome dialog, then spawns one half-speed car at a time. When a car comes within 5 units of the
 * player along x, time freezes until the player steers past a threshold. While enabled, it also
 * flags any continue screen that is shown as a tutorial one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;

public class MEBumpTutorial : MonoBehaviour
{
	private LBMobBehaviour SpawnCar (bool  isLeft)
	{
		// Spawn point 0 is used for the left car and 3 for the right.
		var laneIndex = isLeft ? 0 : 3;

		var spawnPoint = LBTrafficGenerator.Instance.spawnPoints [ laneIndex ];
		LBTrafficGenerator.Instance.SpawnOrdinaryCar (spawnPoint);
		var car = spawnPoint.lastSpawnedMob;
		car.speed *= 0.5f;
		return car;
	}

	[SerializeField]
	public string welcomeString = string.Empty;

	[SerializeField]
	public string firstTipString = string.Empty;

	[SerializeField]
	public string secondTipString = string.Empty;

	IEnumerator Start ()
	{
		LBTrafficGenerator.Instance.isActive = false;

		yield return new WaitForSeconds( 2 );

		var status = false;

		METutorialHelper.ShowDialogWindow( welcomeString, () => {
			status = true;
		});

		while (!status)
			yield return null;

		var spawnedCar = SpawnCar( false );

		Func< bool > SpawnedCarIsFar = () => {
			return Mathf.Abs( spawnedCar.transform.position.x - PlayerCarManager.GetInstance().transform.position.x ) > 5;
		};

		while (SpawnedCarIsFar())
			yield return null;

		TimeController.timeScale = 0;

		METutorialHelper.ShowLabel( firstTipString );

		// steerValue is centred at 0.5, so this waits until it rises above 0.6.
		while (SliderCentric.steerValue - 0.5f < 0.1f)
			yield return null;

		METutorialHelper.HideLabel();

		TimeController.timeScale = 1;

		// Waits for steering to come back to 0.5 or below before spawning the second car.
		while (SliderCentric.steerValue - 0.5f > 0)
			yield return null;

		spawnedCar = SpawnCar( true );

		var tween = TweenerGlobal.instance.addTween( this, 0.5f, 0, -0.1f ).reflect().tag(this);

		tween.onUpdate((self, value) => {
			SliderCentric.steerValue = value + 0.5f;
		});
		
		
		while (SpawnedCarIsFar())
			yield return null;

		TimeController.timeScale = 0;

		METutorialHelper.ShowLabel( secondTipString );

		// Waits until steerValue drops below 0.4.
		while (SliderCentric.steerValue - 0.5f > -0.1f)
			yield return null;

		TweenerGlobal.instance.removeTweens(this);

		METutorialHelper.HideLabel();

		TimeController.timeScale = 1;

	}

	void OnContinueScreenShow(MEContinueRace instance)
	{
		instance.isTutorial = true;
	}

	void OnEnable ()
	{
		MEContinueRace.OnShow += OnContinueScreenShow;
	}

	void OnDisable ()
	{
		MEContinueRace.OnShow -= OnContinueScreenShow;
	}

}
