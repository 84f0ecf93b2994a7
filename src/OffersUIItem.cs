/*
 * Shows one offer as a list item: the offer fills this item through OnUIShow, clicks go to the
 * caller's callback, and OnUIHide runs on destroy. The drag-panel overload can also anchor the
 * item to a previous item's background.
 */
using UnityEngine;
using System;

public class OffersUIItem : MonoBehaviourExt
{
	public UISprite background;
	public UILabel dialogCaption;
	
	public UILabel text;
	public UILabel button;
	public UITexture texture;
	
	public GameObject textContainer;
	public GameObject buttonContainer;

	public UIDragPanelContents dragPanelContents;

	public UIAnchor anchor;

	Action<Offers.Offer> onClick;
	Offers.Offer offer;

	public void SetInfo (WUIDraggablePanel dragPanel, Offers.Offer offer, Action<Offers.Offer> onClick, Action onLoaded, OffersUIItem anchorItem)
	{
		dragPanelContents.wdraggablePanel = dragPanel;
		this.offer = offer;
		var completed = Offers.IsCompleted (this.offer);
		// When the offer reports it has finished showing, the anchor is repositioned again and the
		// caller is told.
		this.offer.OnUIShow (this, completed, () => {
			
			if (anchorItem != null)
			{
				anchor.Reposition();
			}

			if (onLoaded != null)
			{
				onLoaded();
			}
		});
		this.onClick = onClick;

		// With no anchor item, the anchor is turned off and the item keeps its own position.
		if (anchorItem == null)
		{
			anchor.enabled = false;
		}
		else
		{
			anchor.enabled = true;
			anchor.widgetContainer = anchorItem.background;
			anchor.Reposition();
		}
	}

	public void SetInfo (Offers.Offer offer, Action<Offers.Offer> onClick)
	{
		this.offer = offer;
		var completed = Offers.IsCompleted (offer);
		this.offer.OnUIShow (this, completed, null);
		this.onClick = onClick;
	}

	public override void OnDestroy ()
	{
		// This needs SetInfo to have run first, because offer is only assigned there.
		offer.OnUIHide (this);
	}

	public void OnClick ()
	{
		if (onClick != null)
		{
			onClick(offer);
		}
	}
}
