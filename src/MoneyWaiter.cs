/*
 * Scene-wide singleton that toggles a wait indicator and an error dialog. Awake publishes the
 * instance, Start hides both, and ShowDialog swaps the wait indicator for the error one.
 */
using UnityEngine;

public class MoneyWaiter : MonoBehaviour {

	public static MoneyWaiter Instance {get; private set;}

	[SerializeField] private GameObject waitGO;
	[SerializeField] private GameObject errorGO;

	private void Awake() {
		Instance = this;
	}

	private void Start() {
		waitGO.SetActive(false);
		errorGO.SetActive(false);
	}

	public void ShowLoading() {
		waitGO.SetActive(true);
	}

	public void CloseLoading() {
		waitGO.SetActive(false);
	}

	public void ShowDialog() {
		waitGO.SetActive(false);
		errorGO.SetActive(true);
	}

	public void CloseDialog() {
		errorGO.SetActive(false);
	}
	
}
