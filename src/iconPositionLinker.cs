/*
 * Keeps a sprite a fixed horizontal distance to the left of a label's scaled text width, halved
 * for centred pivots. It updates on Awake, from the context menu, or on OnUILabelChanged.
 */
using UnityEngine;

public class iconPositionLinker : MonoBehaviour {
	private UILabel label;
	public GameObject sprite;
	private float offset;
	private bool init = false;
	GameObject me;

	void Awake()
	{
		UpdatePosition();
	}

	[ContextMenu("update")]
	public void UpdatePosition(){
		label = GetComponent<UILabel>();
		me = sprite;


		float label_width = label.transform.localScale.x * label.relativeSize.x;
		if(label.pivot == UIWidget.Pivot.Center || label.pivot == UIWidget.Pivot.Bottom  || label.pivot == UIWidget.Pivot.Top )
			label_width /= 2.0f;


		if(!init){
			// The first call records the current gap. For example, with the label at x 100, a text
			// width of 40 and the sprite at 50, the offset is 10; if the text grows to 60, the
			// sprite moves to 30.
			offset = label.transform.localPosition.x - me.transform.localPosition.x - label_width;
			init = true;
		}
        Vector3 position = me.transform.localPosition;
		position.x = label.transform.localPosition.x - label_width - offset;
		me.transform.localPosition = position;
	}

	public void OnUILabelChanged()
	{
		UpdatePosition();
	}
}
