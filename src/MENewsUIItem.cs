/*
 * Fills one news row's labels and places the row either at the container origin or anchored under
 * the previous row. The gap depends on whether that previous row shows a button.
 */
using UnityEngine;

public class MENewsUIItem : MonoBehaviourExt {

	public UIAnchor anchor;
	public UIWidget widget;
	public UILabel header;
	public UILabel text;
	public UILabel date;
    public GameObject buttonContainer;
    public UILabel buttonCaption;

    public UIDragPanelContents dragContent;

	public Vector2 withButtonOffset = new Vector2(0, -55);
    public Vector2 withoutButtonOffset = new Vector2(0, -10);

	private string link;

    public bool isButton = false;

	public void Init(MENews.NewsItem item, MENewsUIItem prevItem, WUIDraggablePanel dragPanel, UIPanel panelContainer){
		header.text = item.header;
		text.text = item.text;
		date.text = item.date;
		link = item.link;
        dragContent.wdraggablePanel = dragPanel;
		// The button appears only when a link is present, and its caption comes from the item's
		// button text.
		if(string.IsNullOrEmpty(item.link)){
            buttonContainer.SetActive(false);
            isButton = false;
		}else{
            buttonContainer.SetActive(true);
			buttonCaption.text = item.button;
            isButton = true;
		}

		if(prevItem != null){
			anchor.widgetContainer = prevItem.widget;
			// For example, a previous row with a button gives an offset of (0, -55), and one
			// without gives (0, -10).
			anchor.pixelsOffset = prevItem.isButton ? withButtonOffset : withoutButtonOffset;
			anchor.enabled = true;
			anchor.Reposition();
		}else{
			// The first row turns its anchor off and sits at the container origin.
			anchor.enabled = false;
            transform.localPosition = Vector3.zero;
		}
	}

	public void OpenLink(){
	}
}
