/*
 * Opens a name-change window through a static instance set in Awake and restarts the user view on
 * each Show.
 */
using UnityEngine;

public class MEChangeUserNameWindow : MonoBehaviourExt {

	public MEMissionsWindow	window;
	public FBUserView userView;

	private static MEChangeUserNameWindow instance;

	public void Awake()
	{
		instance = this;
	}

	public void Close()
	{
		window.HideWindow();
	}

	public static void Show()
	{
		instance.window.ShowWindow();
		instance.userView.Start();
	}

}
