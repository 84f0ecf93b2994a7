/*
 * Each frame, replaces the name label with a warning if it contains any word from a
 * semicolon-separated text asset; xiugai resets it two seconds later.
 */
using UnityEngine;
using System.Collections.Generic; 
public class sensitive : MonoBehaviour {
    public UILabel ui;
    public List<string> inforall;
    public TextAsset minganci;

    public string[] s;

    public static string nameuser;

    public bool pan;
	// Use this for initialization
	void Start () {
        
        pan = false;
        
        inforall = new List<string>();
        s = minganci.text.Split(';'); 
	}
	
	// Update is called once per frame
	void Update () {

        nameuser = ui.text;
        for (int i = 0; i < s.Length; i++)
        {
            // Contains is true for an empty entry, such as one left by a trailing semicolon, so
            // empty entries must be skipped.
            if (ui.text.Contains(s[i].ToString())&& s[i]!=string.Empty)
            {
ui.text = "名称不合法";
Invoke("xiugai", 2f);
            }
        

        }
	}

public void xiugai()
{
	if(ui.text=="名称不合法")
	{
	ui.text="player";
	}
}


}
