/*
 * Scrolls a content transform inside a clipped panel by drag, wheel or automatic drift, and clamps
 * its local position to the content bounds. Drag, Scroll and auto-scroll all go through
 * MoveRelative, which records the last delta. On release, Press snaps to the nearest grid item or,
 * with no grid, adds a momentum step, then moves there through SetValue, tweened when a tweener
 * exists. Bounds come from a WUISize when one is assigned, otherwise from the widgets under the
 * drag transform.
 */
using UnityEngine;

public class WUIDraggablePanel : MonoBehaviourExt
{	
	public bool autoScroll;
	public float autoScrollSpeed = 0.2f; 
	public float scrollSpeed = 1.0f;
	public float animationSpeed = 1.0f;
	public float smoothSpeed = 1.0f;
	public bool canDragX;
	public bool canDragY;
	public Vector2 offset;
	
	public Transform dragTransform;
	public ME.Tweener dragTweener;
	public UIPanel panel;
	public WUISize boundsSize;
	
	public Grid snapToGridItems;
	
	/// <summary>
	/// Last applied move on each allowed axis, reused on release as a momentum step scaled by
	/// smoothSpeed.
	/// </summary>
	private Vector2 lastDelta = Vector2.zero;
	
	private bool _autoScroll;
	
	private Bounds checkBounds;
	
	public void Start()
	{
		this.UpdateContent();
	}
	
	public void OnEnable()
	{
		// Auto-scroll restarts on each enable, and any press, drag or scroll turns it off until
		// the next enable.
		this._autoScroll = this.autoScroll;
	}
	
	public void Update()
	{
		if (this._autoScroll == true)
		{
			this.MoveRelative(Vector2.one * this.autoScrollSpeed);
		}
	}
	
	private bool pressed;
	public void Press(bool pressed)
	{
		this._autoScroll = false;
		
		this.pressed = pressed;
		if (this.pressed == true && this.dragTweener != null)
		{
			this.dragTweener.removeTweens(this);
		}
		
		// If released, restrict position
		if (this.pressed == false)
		{
			var restrictedPosition = dragTransform.localPosition;
			var pos = restrictedPosition;
			
			if (this.snapToGridItems != null)
			{
				// The content offset is negated to look up the nearest grid item, and the result
				// is negated back into a content offset.
				pos = -this.snapToGridItems.GetNearestPosition(-pos, this.canDragX);
				pos.z = restrictedPosition.z;
				
				if (this.canDragX == false)
				{
					pos.x = restrictedPosition.x;
				}
				else
				{
					pos.x += this.offset.x;
				}
				if (this.canDragY == false)
				{
					pos.y = restrictedPosition.y;
				}
				else
				{
					pos.y += this.offset.y;
				}
				
				pos = this.RestrictPosition(pos, false);
			}
			else
			{
				pos = this.RestrictPosition(pos, false);
				
				// Smoothing dragging
				if (pos == restrictedPosition)
				{
					pos += new Vector3(this.lastDelta.x, this.lastDelta.y, 0f) * this.smoothSpeed;
					this.lastDelta = Vector2.zero;
				}
			}
			
			this.SetValue(pos, animate: true);
		}
	}
	
	public void Drag(Vector2 delta)
	{
		this._autoScroll = false;
		
		this.MoveRelative(delta);
	}
	
	public void Scroll(float amount)
	{
		this._autoScroll = false;
		
		// Wheel amounts are scaled by 10 and scrollSpeed and applied to both axes, so an amount of
		// 0.1 at speed 1 moves 1 unit.
		var delta = amount * 10.0f * this.scrollSpeed;
		this.MoveRelative(new Vector2(delta, delta));
	}

	public void ScrollTo(Transform element, bool animate = false)
	{
		// Y is negated so the element's downward offset is tested against a zone that starts at
		// zero and spans the panel's clip width and height.
		var localPos = new Vector2(element.localPosition.x, -element.localPosition.y);
		var panelZone = new Rect(0f, 0f, this.panel.clipRange.z, this.panel.clipRange.w);
		if (panelZone.Contains(localPos) == true)
		{
			// Point is visible
			return;
		}
		
		// An element outside the zone is brought near the panel centre, shifted by half a grid
		// cell when a grid is set; Press(false) then applies the usual snap and clamp.
		localPos.x = -localPos.x + (this.panel.clipRange.z * 0.5f) + (this.snapToGridItems != null ? this.snapToGridItems.cellWidth * 0.5f : 0f);
		localPos.y -= (this.panel.clipRange.w * 0.5f) - (this.snapToGridItems != null ? this.snapToGridItems.cellHeight * 0.5f : 0f);
		this.SetValue(localPos, animate: animate, onComplete: () => 
		          {
			this.Press(false);
		});
	}
	
	public void UpdateContent()
	{
		this.CalculateBounds();
	}
	
	private void MoveRelative(Vector2 delta)
	{
		var pressed = true;
		
		this.lastDelta = Vector2.zero;
		var pos = dragTransform.localPosition;
		if (this.canDragX == true)
		{
			this.lastDelta.x = delta.x;
			
			pos.x += delta.x;
		}
		if (this.canDragY == true)
		{
			this.lastDelta.y = delta.y;
			
			pos.y += delta.y;
		}
		
		// The local pressed is always true, so clamping is skipped while the panel is held and a
		// tweener exists, and the position is clamped on release.
		var usedAnimate = this.dragTweener != null && this.pressed == pressed;
		
		pos = this.RestrictPosition(pos, usedAnimate);
		this.SetValue(pos, animate: false);
	}
	
	public Vector2 GetValue()
	{
		return new Vector2(this.dragTransform.localPosition.x, this.dragTransform.localPosition.y);
	}
	
	public void SetValue(Vector2 value, bool animate = false, System.Action onComplete = null)
	{
		if (this.canDragX == false)
		{
			value.x = 0f;
		}
		if (this.canDragY == false)
		{
			value.y = 0f;
		}
		
		if (this.dragTweener != null && animate == true)
		{
			var currentPos = this.dragTransform.localPosition;
			
			this.dragTweener.removeTweens(this);
			this.dragTweener.addTween(this.dragTransform, this.animationSpeed, currentPos, new Vector3(value.x, value.y, this.dragTransform.localPosition.z)).onComplete((obj) => {
				if (onComplete != null)
				{
					onComplete();
				}
			}).tag(this).ease(ME.Ease.Linear);;
		}
		else
		{
			this.dragTransform.localPosition = new Vector3(value.x, value.y, this.dragTransform.localPosition.z);
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
	
	private Vector3 RestrictPosition(Vector3 pos, bool animate)
	{
		if (animate == true) return pos;
		
		// Get current sizes
		var panelSize = new Vector2(this.panel.clipRange.z, this.panel.clipRange.w);
		
		if (this.boundsSize != null)
		{
			this.CalculateBounds();
		}
		
		if (this.canDragX == true)
		{
			// X may range from -(offset.x + content width - panel width) to offset.x, so content
			// 500, panel 200 and offset 0 allow -300 to 0.
			if (pos.x < -(this.offset.x + this.checkBounds.size.x - panelSize.x))
			{
				pos.x = -(this.offset.x + this.checkBounds.size.x - panelSize.x);
			}
			if (pos.x > this.offset.x)
			{
				pos.x = this.offset.x;
			}
		}
		if (this.canDragY == true)
		{
			// Y mirrors this with positive travel, from offset.y up to content height minus panel
			// height minus offset.y.
			if (pos.y > -this.offset.y + this.checkBounds.size.y - panelSize.y)
			{
				pos.y = -this.offset.y + this.checkBounds.size.y - panelSize.y;
			}
			if (pos.y < this.offset.y)
			{
				pos.y = this.offset.y;
			}
		}
		
		return pos;
	}

	private void CalculateBounds()
	{
		if (this.boundsSize != null)
		{
			this.checkBounds = this.boundsSize.sizeBounds;
		}
		else
		{
			this.checkBounds = NGUIMath.CalculateRelativeWidgetBounds(dragTransform);
		}
	}
}
