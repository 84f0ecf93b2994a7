/*
 * Chooses whether the left or right wheel object is shown, keeping a UISwitcher and the
 * handlingRight preference in step; enabling reloads the choice and clicks flip it.
 */
using UnityEngine;

public class WheelSwitcherLeftRight : MonoBehaviour 
{
		bool fxOn = false;
		
		public bool FxOn {
				// True shows the right wheel and hides the left, false the reverse; a null object
				// is skipped, and the choice is saved as 1 or 0.
				set {
						fxOn = value;
						
						swithcer.State = fxOn;
						if (fxOn) {
								if (wheelRight != null) {
										wheelRight.SetActive (true);
								}
								if (wheelLeft != null) {
										wheelLeft.SetActive (false);
								}
                       
						} else {
								if (wheelLeft != null) {
										wheelLeft.SetActive (true);
								}
								if (wheelRight != null) {
										wheelRight.SetActive (false);
								}
						}
			
						int handlingRight = fxOn ? 1 : 0;
						PlayerPrefs.SetInt ("handlingRight", handlingRight);                
				}
				get {
						return fxOn;
				}
		}

		public UISwitcher swithcer = null;
		public GameObject wheelLeft;
		public GameObject wheelRight;


		void OnEnable ()
		{
				// A missing key defaults to 1, so the right wheel is chosen.
				int handlingRight = PlayerPrefs.GetInt ("handlingRight", 1);
				FxOn = handlingRight == 1;
		}
				
		void OnClick ()
		{
				FxOn = !FxOn;
		}
}
