/*
 * Each frame, sets the price label to a fixed text chosen by an exact match on the car name label;
 * any other name leaves the price unchanged.
 */
using UnityEngine;

public class ren : MonoBehaviour {
    public UILabel carnames;

    public UILabel price;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (carnames.text == "宝马M6")
        {
            price.text = "￥     10   元";
        }
        else if (carnames.text == "帕加尼风神")
        {
            price.text = "￥     20  元";
        }
        else if (carnames.text == "柯尼塞格")
        {
            price.text = "￥     20  元";                                                 }
        }

}
