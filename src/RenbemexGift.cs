using UnityEngine;

public class RenbemexGift : MonoBehaviour {
	public GameObject Close;
	public GameObject Buy;
	// Use this for initialization
	void Start () {
        // Assigning onClick replaces rather than adds, dropping any handler set earlier on these
        // objects.
        UIEventListener.Get(Buy).onClick = ButtonClick;
        UIEventListener.Get(Close).onClick = ButtonClose;
	}
    private void ButtonClose(GameObject button)
    {
        gameObject.SetActive(false);
    }
    private void ButtonClick(GameObject button)
    { 
        
        
    
    }
    // Update is called once per frame
    void Update () {
	
	}
}
