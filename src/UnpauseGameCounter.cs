/*
 * Clicking hides the pause menu and activates the countdown object.
 */
using UnityEngine;

public class UnpauseGameCounter : MonoBehaviour 
{
	public GameObject pauseMenu;
	public GameObject counter;

	public void OnClick() {
		pauseMenu.SetActive(false);
		counter.SetActive(true);
	}
}
