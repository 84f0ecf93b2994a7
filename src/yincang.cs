using UnityEngine;

public class yincang : MonoBehaviour {
    public UILabel carnames;
    public UISprite tupian;
    public UIAtlas tupianyushe;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Checked every frame; any other name restores the preset atlas.
        if (carnames.text == "宝马M6" || carnames.text == "帕加尼风神" || carnames.text == "柯尼塞格")
        {
            tupian.atlas = null;
        }
        else
        {
            tupian.atlas = tupianyushe;
        }
	}
}
