// Stand-in for NGUI's UILocalize: sets the text of its UILabel (or the name of its UISprite) from
// Localization by key, at Start, when enabled again and when the language changes.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	string mLanguage;
	bool mStarted = false;

	void OnLocalize(Localization loc)
	{
		if (mLanguage != loc.currentLanguage) Localize();
	}

	void OnEnable()
	{
		if (mStarted) Localize();
	}

	void Start()
	{
		mStarted = true;
		Localize();
	}

	/// <summary>
	/// An empty key takes the label's current text as the key.
	/// </summary>
	public void Localize()
	{
		Localization loc = Localization.instance;
		UIWidget w = GetComponent<UIWidget>();
		UILabel lbl = w as UILabel;
		UISprite sp = w as UISprite;

		if (string.IsNullOrEmpty(mLanguage) && string.IsNullOrEmpty(key) && lbl != null) key = lbl.text;

		string val = string.IsNullOrEmpty(key) ? loc.Get(gameObject.name) : loc.Get(key);

		if (lbl != null) lbl.text = val;
		else if (sp != null) sp.spriteName = val;

		mLanguage = loc.currentLanguage;
	}
}
