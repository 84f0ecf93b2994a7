/*
 * Rotates the wheel model about y by -(0.5 - sliderValue) * 180 from its start rotation, so 0.5 is
 * straight and 0 or 1 give -90 or +90 degrees; rewind messages freeze it, and a saved setting
 * hides it.
 */
using UnityEngine;

public class SteerengWheel : MonoBehaviour
 {
   public SliderCentric slider;


    Quaternion initialQ;

	// Use this for initialization
	void Start () 
    {
		initialQ = transform.rotation;
		bool visible = PlayerPrefs.GetInt("handlingVisible", 1) == 1;
		
		 
		 if(visible)
		 	renderer.enabled = true;
		else
		 {
		 	renderer.enabled = false;
			 gameObject.SetActive(false);
		 }
	}

    bool mActive = true;

    void OnRewindStarts()
    {
        mActive = false;
    }
    void OnRewindEnds()
    {
        mActive = true;
    }

	// Update is called once per frame
	void Update () 
    {
        if (mActive) {
            transform.rotation = initialQ;
		    transform.Rotate(new Vector3(0, -(0.5f - slider.sliderValue) * 180, 0));
        }
	}
}
