/*
 * Shows the missions window only on the first start before the tutorial is marked completed, then
 * sets that flag so later starts skip it.
 */
using UnityEngine;

public class MEFirstWindow : MonoBehaviourExt
{
    public MEMissionsWindow window;

	// Use this for initialization
	public void Start ()
    {
        if (!DataOwnerSample.DataModel.isTutorialCompleted) {
            window.ShowWindow();
            DataOwnerSample.DataModel.isTutorialCompleted = true;
        }
    }
}
