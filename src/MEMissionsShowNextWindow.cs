/*
 * A button that opens the missions window on click. With hideOnTutorialCompleted set, it
 * deactivates itself on enable once the tutorial is completed.
 */
using UnityEngine;

public class MEMissionsShowNextWindow : MonoBehaviour {
	
	public MEMissionsWindow window;
    public bool hideOnTutorialCompleted;
	
	/////////////////////////////////////////////////////////////////////////////////////////////
	// Events
	/////////////////////////////////////////////////////////////////////////////////////////////
    private void OnEnable () {
        if (this.hideOnTutorialCompleted == true && DataOwnerSample.DataModel.isTutorialCompleted) {
            this.gameObject.SetActive(false);
            return;
        }
    }
    
    private void OnClick() {
        if (this.window && this.window != null) {
            this.window.ShowWindow();
        }
    }
}
