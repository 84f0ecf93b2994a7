// Stand-in for NGUI's UILabel: a widget that holds its text. The game's copy tells its object
// "OnUILabelChanged" when the text changes (iconPositionLinker listens for it).
using UnityEngine;

public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			if (value == null) value = "";
			if (mText == value) return;
			mText = value;
			gameObject.SendMessage("OnUILabelChanged", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Printed size in units of the font size (the transform's scale). There is no font here, so a
	/// glyph counts as half the font size wide and a line as one font size high.
	/// </summary>
	public override Vector2 relativeSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				if (line.Length > longest) longest = line.Length;
			}
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}
}
