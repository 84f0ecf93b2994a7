/*
 * Runs a daily bonus once the data model and server date are loaded, three seconds have passed and
 * the tutorial is complete. If today's date is new, it raises a streak index when the user was
 * also there yesterday, marks the items up to that index as reached and opens a window. Closing
 * the window grants the current item's rolled value once. Each Item rolls its own random value and
 * sets its icon, label, lock and fade-in.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class MEDailyBonus : MonoBehaviourExt {
	
	public MEMissionsWindow meWindow;
	public Item[] items;

	public Grid grid;

	public GameObject buttonContainer;

	private Item currentItem;
	private bool awarded;

	public void Awake () {
		
		currentItem = null;
		awarded = false;
	}

	public IEnumerator Start () {
		
		while (DataOwnerSample.DataModel == null || string.IsNullOrEmpty(ServerActions.ServerActions.date)) {
			yield return false;
		}

		yield return new WaitForSeconds(3f);

		if (!DataOwnerSample.DataModel.isTutorialCompleted) {
			yield break;
		}

		if (UserWasToday()) {
			
			buttonContainer.SetActive(false);

			yield break;
		}

		int currentIndex = CheatToolkit.GetInt("MEDailyBonus.currentIndex", 0);
		buttonContainer.SetActive(true);

		int imax = items.Length;
		// Clamps the index to the last item: with 7 items, an index of 9 shows item 6.
		if (currentIndex >= imax) {
			currentIndex = imax - 1;
		}

		for (int i = 0; i < imax; ++i) {
			Item item = items[i];
			item.Init();

			bool state = false;
			// Items at or below the index count as reached; for example, index 2 marks items 0, 1
			// and 2.
			if (currentIndex >= i) {
				state = true;
			}

			item.SetState(state);
		}

		currentItem = items[currentIndex];

		meWindow.ShowWindow(delegate {
			
			OnAward();
		});

		grid.UpdateGrid();
	}

	public void OnAward () {
		
		meWindow.HideWindow();

		// Once awarded, later calls only hide the window.
		if (awarded) {
			return;	
		}

		awarded = true;

		if (currentItem != null) {
			currentItem.AddAward();
		}

		currentItem = null;
	}

	private bool UserWasToday () {
		
		// A missing server date counts as already visited, so no bonus is offered.
		if (string.IsNullOrEmpty(ServerActions.ServerActions.date)) {
			return true;
		}

		string dateString = CheatToolkit.GetString("MESystem.date.dailyBonus", string.Empty);

		// A new date is stored and reported as not visited. The index grows only if the user was
		// there yesterday; otherwise it stays the same.
		if (dateString != ServerActions.ServerActions.date) {

			if (ServerActions.ServerActions.userWasYesterday) {
				CheatToolkit.SetInt("MEDailyBonus.currentIndex", CheatToolkit.GetInt("MEDailyBonus.currentIndex", 0) + 1);
			}

			CheatToolkit.SetString("MESystem.date.dailyBonus", ServerActions.ServerActions.date);

			return false;
		}

		return true;
	}


	[Serializable]
	public class Item {
		
		public enum Type {
			Cash,
			Gold,
			RandomGold
		}

		public Type type;
		public int fromValue;
		public int toValue;
		public UILabel valueLabel;

		public UISprite icon;
		public UITexture completed;
		public GameObject locked;

		private int _value;

		public int GetValue () {
			
			return _value;
		}

		public void Init () {

			// The int overload of Random.Range excludes toValue, so 100 and 200 give a value from
			// 100 to 199.
			_value = UnityEngine.Random.Range(fromValue, toValue);
			// The literal spaces group digits, so 12345 becomes "12 345" once Trim drops the
			// leading spaces.
			valueLabel.text = GetValue().ToString("### ### ##0").Trim();

			if (type == Type.Cash) {
				icon.spriteName = "gg_money_cash_big";
			}

			if (type == Type.Gold) {
				icon.spriteName = "gg_money_gold_big";
			}

			if (type == Type.RandomGold) {
				icon.spriteName = "gg_money_gold_big";
			}
		}

		public void AddAward () {
			
			if (type == Type.Cash) {
				DataOwnerSample.DataModel.Account.AddCash(GetValue());
			} else {
				// Gold and RandomGold both add gold.
				DataOwnerSample.DataModel.Account.AddGold(GetValue());
			}
		}

		public void SetState (bool state) {
			
			icon.alpha = 1f;
			valueLabel.alpha = 1f;
			locked.SetActive(false);

			// An unreached RandomGold item hides its icon and value and shows the lock instead.
			if (!state) {
				completed.alpha = 0f;

				if (type == Type.RandomGold) {
					icon.alpha = 0f;
					valueLabel.alpha = 0f;

					locked.SetActive(true);
				}
			} else {
				// Tweens tagged with this item are removed first so that fades don't stack. The
				// new tween then fades the completed mark, icon and label from 0 to 1 over 3
				// seconds.
				TweenerGlobal.instance.removeTweens(this);
								
				TweenerGlobal.instance.addTween<UITexture>(completed, 3f, 0f, 1f).tag(this).onUpdate(delegate(UITexture obj, float value) {
					
					obj.alpha = value;

					icon.alpha = value;
					valueLabel.alpha = value;
				});
			}
		}
	}
}
