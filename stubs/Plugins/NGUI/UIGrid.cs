// Stand-in for NGUI's UIGrid: lays its children out in cells, row by row (or column by column).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	void Start()
	{
		Reposition();
	}

	/// <summary>
	/// Places the children from the top-left cell on, keeping each child's own z. Inactive
	/// children are skipped when hideInactive is set; maxPerLine 0 puts them all on one line.
	/// </summary>
	public void Reposition()
	{
		Transform myTrans = transform;
		int x = 0;
		int y = 0;

		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) continue;

			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
