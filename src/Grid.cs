/*
 * Lays out the registered child transforms in a horizontal grid, a vertical grid or around a
 * circle, and stores the laid-out area in sizeBounds. Callers register items with AddGridItem,
 * show, hide or remove them (tweened when animate is set), then call UpdateGrid. UpdateGrid sorts
 * elements by name, skips hidden and optionally inactive ones, and snaps or tweens each to its
 * computed position. In radial layout, GetPosition also computes the backFill targets as a side
 * effect, and UpdateGrid applies them after its loop. The hided list links hiding to layout, so an
 * item that is shrinking out stops taking a slot at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class Grid : WUISize 
{
	public UIRoot uiRoot;
	public bool animateOnEnable;
	public bool animate;
	/// <summary>
	/// Only read in play mode; in edit mode OnEnable always lays out, without animation.
	/// </summary>
	public bool updateOnEnable = true;
	/// <summary>
	/// Needed whenever animate is set: the animated paths call it without a null check, and only
	/// ClearGrid checks it.
	/// </summary>
	public ME.Tweener gridTweenerComponent;
	public float gridTweenerSpeed = 1.0f;
	public Arrangement arrangement;
	public Pivot pivot;
	public float cellWidth = 100f;
	public float cellHeight = 100f;
	/// <summary>
	/// Cells per row for Horizontal, rows for Vertical; UpdateGrid writes 1 back into it when it is
	/// zero or negative.
	/// </summary>
	public int maxPerLine;
	public float radialStartAngle = 0;
	/// <summary>
	/// Upper limit on the angle between neighbours in radial layout; once the even share cellWidth
	/// / count reaches it, items are spaced by this angle instead.
	/// </summary>
	public float maxAnglePerElement = 360;
	public bool radialBothSided;
	public UISprite backFill;
	public bool reverse;
	public bool ignoreInactive = true;
	/// <summary>
	/// Every managed item, including hidden ones; UpdateGrid sorts this list in place.
	/// </summary>
	public List<Transform> elements = new List<Transform>();
	/// <summary>
	/// Items added while animate was on; on their first animated layout they appear at their target
	/// at zero scale and grow, rather than sliding in from their old position.
	/// </summary>
	public List<Transform> newElements = new List<Transform>();
	/// <summary>
	/// Items hidden with animation; layout skips them even while they are still active and
	/// shrinking, and an animated ShowGridItem takes them out again.
	/// </summary>
	List<Transform> hided = new List<Transform>();
	/// <summary>
	/// Backfill targets written by the radial GetPosition for each element, so after the loop they
	/// hold the last element's values; with no elements they keep the previous layout's values.
	/// </summary>
	Vector3 needFillScale = Vector3.zero;
	Vector3 needFillRotation = Vector3.zero;
	float needFill = 0;
	/// <summary>
	/// The remapped index of the previous element in both-sided radial layout; reset to 0 at the
	/// start of every UpdateGrid.
	/// </summary>
	int lastIndex = 0;

	public static int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }
	/// <summary>
	/// The parameters are swapped, so the comparison sorts by name in descending order.
	/// </summary>
	public static int SortByNameReverse(Transform b, Transform a) { return string.Compare(a.name, b.name); }

    /// <summary>
    /// The class runs in edit mode, so outside play mode this lays the grid out at once with no
    /// tweens.
    /// </summary>
    public void OnEnable()
    {
		if (!Application.isPlaying)
		{    
			UpdateGrid(false);
		}
		else if (updateOnEnable)
		{
			UpdateGrid(animateOnEnable);
		}
	}
	
	/// <summary>
	/// Cancels running tweens on every element, but only when animate is set.
	/// </summary>
	public void OnDisable()
	{
		if (animate)
		{
			foreach (var element in elements)
			{
				gridTweenerComponent.removeTweens(element);
			}
		}
	}

	/// <summary>
	/// The item gets zero scale and is not positioned here; it stays invisible until the next
	/// UpdateGrid scales it to one, either at once or by tween.
	/// </summary>
	public void AddGridItem(Transform element)
	{
		element.parent = transform;
		element.localScale = Vector3.zero;
		elements.Add(element);

		if (animate)
		{
			newElements.Add(element);
		}
	}

	public void HideAllItems()
	{
		for(var i = 0; i < elements.Count; i++)
		{
			HideGridItem(i);
		}
	}

	public void ShowAllItems()
	{
		for(var i = 0; i < elements.Count; i++)
		{
			ShowGridItem(i);
		}
	}

	/// <summary>
	/// Entries that are null are skipped; an index out of range throws from the list indexer.
	/// </summary>
	public void ShowGridItem(int index, Action callback = null)
	{
		var element = elements[index];
		if(element != null)
		{
			ShowGridItem(element, callback);
		}
	}

	/// <summary>
	/// Does nothing but run the callback, synchronously, when the item is already active at full
	/// scale. Without animation it only activates the item and leaves its scale for UpdateGrid to
	/// set.
	/// </summary>
	public void ShowGridItem(Transform element, Action callback = null)
	{
		if(element.gameObject.activeSelf && element.localScale == Vector3.one)
		{
			if(callback != null)
			{
				callback();
			}
			return;
		}

		element.gameObject.SetActive(true);

		if (animate)
		{
			// Taking the item out of hided gives it a slot again on the next UpdateGrid.
			hided.Remove(element);
			// Cancels any pending hide tween, whose completion would otherwise deactivate the item
			// again.
			gridTweenerComponent.removeTweens(element);
			gridTweenerComponent.addTweenScale ( element, gridTweenerSpeed, Vector3.one ).onComplete ( item => {
				if(callback != null)
				{
					callback();
				}
			}).tag ( element );
		}
		else
		{
			if(callback != null)
			{
				callback();
			}
		}
	}

	public void HideGridItem(int index, Action callback = null)
	{
		var element = elements[index];
		if(element != null)
		{
			HideGridItem(element, callback);
		}
	}

	public void HideGridItem(Transform element, Action callback = null)
	{
		// The early exit needs the item to be both inactive and at zero scale. A non-animated hide
		// leaves scale untouched, so hiding that item again just deactivates it once more.
		if(!element.gameObject.activeSelf && element.localScale == Vector3.zero)
		{
			if(callback != null)
			{
				callback();
			}
			return;
		}

		if (animate)
		{
			// Added before the tween starts, so an UpdateGrid run during the shrink already closes
			// the gap; the Contains check keeps out duplicates.
			if (!hided.Contains(element)) hided.Add(element);
			gridTweenerComponent.removeTweens(element);

			gridTweenerComponent.addTweenScale ( element, gridTweenerSpeed, Vector3.zero ).onComplete ( item => {
				// Deactivation waits for the tween to finish, so the shrink stays visible.
				element.gameObject.SetActive(false);
					
				if(callback != null)
				{
					callback();
				}
			}).tag ( element );
		}
		else
		{
			element.gameObject.SetActive(false);

			if(callback != null)
			{
				callback();
			}
		}
	}

	public void RemoveGridItem(int index, Action callback = null)
	{
		var element = elements[index];
		if(element != null)
		{
			RemoveGridItem(element, callback);
		}
	}

	/// <summary>
	/// Drops the item from both lists at once, so it gets no slot on the next layout. The
	/// GameObject stays parented and active and is only scaled to zero.
	/// </summary>
	public void RemoveGridItem(Transform element, Action callback = null)
	{
		elements.Remove(element);
		newElements.Remove(element);

		if (animate)
		{
			gridTweenerComponent.removeTweens(element);
			gridTweenerComponent.addTweenScale(element, gridTweenerSpeed, Vector3.zero).onComplete(item => {
				if(callback != null)
				{
					callback();
				}
			}).tag(element);
		}
		else
		{
			element.localScale = Vector3.zero;
			if(callback != null)
			{
				callback();
			}
		}
	}

	public void ClearGrid(bool destroyObjects = false)
	{
		if (destroyObjects)
		{
			foreach (var element in elements)
			{
				// Destroy takes effect at the end of the frame, so removing tweens for the same
				// transform afterwards still works on a live object.
				Destroy(element.gameObject);
				if (gridTweenerComponent != null)
				{
					gridTweenerComponent.removeTweens(element);
				}
			}
		}
		
		elements.Clear();
		newElements.Clear();
	}

	/// <summary>
	/// The parameterless overload uses the reverse and animate fields; the bool overload overrides
	/// only animate.
	/// </summary>
	public void UpdateGrid(){ UpdateGrid(reverse, animate); }
	public void UpdateGrid(bool animate){ UpdateGrid(reverse, animate); }

	public void UpdateGrid(bool reverse, bool animate)
	{
		// Sorting first makes slot order follow names rather than the order of insertion.
		if (reverse)
		{
			elements.Sort(SortByNameReverse);
		}
		else
		{
			elements.Sort(SortByName);
		}
		lastIndex = 0;

		// Items in hided are skipped, and inactive ones too when ignoreInactive is set; childList
		// below uses the same filter, so childList[i] is valid for every i below count.
		int count = !ignoreInactive ? elements.Count(e => !hided.Contains(e)) : elements.Count(e => !hided.Contains(e) && e.gameObject.activeSelf == true);
		int maxPerX = 0;
		int maxPerY = 0;
		
		int maxX = 1;
		int maxY = 1;

		if (maxPerLine <= 0) maxPerLine = 1;
		
		// For example, with 7 items and maxPerLine 3, Horizontal gives maxX 3 and maxY ceil(7/3) =
		// 3. Vertical with maxPerLine 2 gives maxX 4 and maxY 2. Radial keeps 1 × 1, so sizeBounds
		// covers one cell.
		if (arrangement == Arrangement.Horizontal)
		{
			maxX = maxPerLine;
			maxY = Mathf.CeilToInt((float)count / maxPerLine);
		}
		else if (arrangement == Arrangement.Vertical)
		{
			maxX = Mathf.CeilToInt((float)count / maxPerLine);;
			maxY = maxPerLine;
		}
		
		float wk  = 0.0f;
		float hk  = 0.0f;
		wk = maxX * cellWidth;
		hk = maxY * cellHeight;
		
		List<Transform> childList = new List<Transform>();
		if (!ignoreInactive)
		{
			childList = elements.Where(e => !hided.Contains(e)).ToList();
		}
		else
		{
			childList = elements.Where(e => !hided.Contains(e) && e.gameObject.activeSelf == true).ToList();
		}
        // maxPerX and maxPerY act as the current column and row; they advance at the end of each
        // iteration.
        for (int i = 0; i < count; i++)
        {
			Transform childTr = childList[i];

            Vector3 endPos = Vector3.zero;
			if (arrangement == Arrangement.Radial)
			{
				endPos = GetPosition(i, count);
			}
			else
			{
				endPos = GetPosition(maxPerX, maxPerY, maxX, maxY);
			}

            if (animate)
			{
				// The start point is captured before a new element is snapped, so its position
				// tween starts and ends at the same point.
				Vector3 startPos = childTr.localPosition;
				if (newElements.Contains(childTr))
				{
					childTr.localPosition = startPos = endPos;
					childTr.localScale = Vector3.zero;
					newElements.Remove(childTr);
				}

                // The old tween is cancelled first, so two position tweens never drive the same
                // transform.
                gridTweenerComponent.removeTweens ( childTr );
                // The value runs from 0 to 1 and lerps the position. Scale follows the value only
                // while it is not yet one, so an item already at full scale just moves, and one at
                // 0.5 jumps to the value.
                gridTweenerComponent.addTween<Transform>(childTr, gridTweenerSpeed, 0, 1f).onUpdate ( (tr, value) => {
					// The check skips the update when the transform has been destroyed mid-tween.
					if (tr != null)
					{
						tr.localPosition = Vector3.Lerp(startPos, endPos, (float)value);
						if (tr.localScale != Vector3.one)
						{
							tr.localScale = Vector3.one * (float)value;
						}
					}
				}).tag ( childTr );
			}
			else
            {
                childTr.localPosition = endPos;
				// This is what makes items added through AddGridItem visible when there is no
				// animation.
				childTr.localScale = Vector3.one;
            }

			// With maxX 3, iterations 0, 1 and 2 use columns 0, 1 and 2, then column resets to 0
			// and the row becomes 1.
			if (++maxPerX >= maxX)
            {
				maxPerX = 0;
                ++maxPerY;
            }
        }
		
		if (arrangement == Arrangement.Radial && backFill != null)
		{
			Vector3 currentScale = backFill.transform.localScale;
			Vector3 currentRotation = backFill.transform.localEulerAngles;
			float currentFill = backFill.fillAmount;

			// Current values are captured so the tween lerps from them. Alpha is driven from 0 to
			// 1, so the backfill fades in from transparent on every animated update.
			if (animate)
			{
			gridTweenerComponent.removeTweens ( backFill );
			gridTweenerComponent.addTween<UISprite>(backFill, gridTweenerSpeed, 0, 1f).onUpdate ( (fill, value) => {
				backFill.alpha = (float)value;
				backFill.transform.localScale = Vector3.Lerp ( currentScale, needFillScale, (float)value);
				backFill.transform.localEulerAngles = Vector3.Lerp ( currentRotation, needFillRotation, (float)value);
				backFill.fillAmount = Mathf.Lerp ( currentFill, needFill, (float)value);
			}).tag ( backFill );
			}
			else
			{
				backFill.alpha = 1f;
				backFill.transform.localScale = needFillScale;
				backFill.transform.localEulerAngles = needFillRotation;
				backFill.fillAmount = needFill;
			}
		}

		// The bounds are centred on the origin, whatever the pivot is.
		this.sizeBounds = new Bounds(Vector3.zero, new Vector3(wk, hk, 1f));
	}
	
	/// <summary>
	/// Returns the local position of the closest element, hidden ones included, plus half a cell
	/// height (or width when horizontal) on all three axes. For example, nearest (200,0,0) with
	/// cellHeight 100 gives (250,50,50). With no elements, or the nearest at the origin, the input
	/// comes back unchanged.
	/// </summary>
	public Vector3 GetNearestPosition(Vector3 position, bool horizontal = false)
	{
		Vector3 addOffset = Vector3.zero;
		if (horizontal == false)
		{
			addOffset = Vector3.one * cellHeight * 0.5f;
		}
		else
		{
			addOffset = Vector3.one * cellWidth * 0.5f;
		}
		Vector3 nearest = Vector3.zero;
		float distance = float.MaxValue;
		foreach (Transform e in elements)
		{
			float d = Vector3.Distance(e.localPosition, position);
			
			if (d < distance)
			{
				distance = d;
				nearest = e.localPosition;
			}
		}
		
		return nearest == Vector3.zero ? position : (nearest + addOffset);
	}
	
	private Vector3 GetPosition(int index, int count)
    {
		float startAngle = 0f;
		// Center has no case here and leaves the base angle at 0.
		switch (pivot)
		{
			case Pivot.Bottom:
				startAngle = 180;
				break;
			case Pivot.Top:
				startAngle = 0;
				break;
			case Pivot.Left:
				startAngle = -90;
				break;
			case Pivot.Right:
				startAngle = 90;
				break;
			case Pivot.TopLeft:
				startAngle = -45;
				break;
			case Pivot.TopRight:
				startAngle = 45;
				break;
			case Pivot.BottomLeft:
				startAngle = -135;
				break;
			case Pivot.BottomRight:
				startAngle = 135;
				break;
		}
		startAngle += radialStartAngle;

		float z = 0.0f;
		// In radial layout cellWidth is the total arc in degrees and cellHeight goes to
		// ArrangeByCircle. Example: cellWidth 180 and count 4 give elementAngle 45; with
		// maxAnglePerElement 30, hasFiller is set and the step is 30.
		float centerX = cellWidth;
		float centerY = cellHeight;
		
		float elementAngle = centerX / count;
		bool hasFiller = false;
		bool closedArc = centerX < 360f;
		
		if (elementAngle >= maxAnglePerElement)
		{
			hasFiller = true;
		}

		float angle = hasFiller ? maxAnglePerElement : elementAngle;
		// The remap uses the previous call's result, so calls must come in order from index 0: i =
		// 0,1,2,3,4 gives 0, 1, -1, 2, -2, alternating outward from the start angle.
		if (radialBothSided)
		{
			if (index % 2 == 0) index = lastIndex - index;
			else index = lastIndex + index;
			
			// With an even count, the start angle moves back half a step.
			if (count % 2 == 0)
			{
				startAngle -= (angle * 0.5f);
			}
		}
		else if (closedArc) count--;
		
		if (hasFiller)
		{
			// Shrinks the span to count × maxAnglePerElement using the count from before any
			// decrement: 180 × 30 / 45 = 120 for 4 items.
			centerX *= maxAnglePerElement / elementAngle;
		}
		
		if (backFill != null)
		{
			needFillScale = Vector3.one * centerY * 2;
			// This local shadows the field and is copied into it at the end of the block.
			Vector3 needFillRotation = Vector3.zero;
			if (radialBothSided)
			{
				needFillRotation = new Vector3(0, 0, angle * count * 0.5f - angle * 0.5f);
				if (!closedArc && !hasFiller)
				{
					needFill = 1f;
				}
				else
				{
					needFill = (angle * (count - 1)) / 360f;
				}
			}
			else
			{
				if (!closedArc && !hasFiller)
				{
					needFill = 1f;
				}
				else
				{
					// A full circle that is not capped fills completely; otherwise fill is a
					// fraction of 360. For example, one-sided with step 30 and count reduced to 3
					// gives 30 × 4 / 360 ≈ 0.33.
					needFill = (angle * (closedArc ? count + 1 : count - 1)) / 360f;
				}
				needFillRotation = new Vector3 (0, 0, -startAngle);
			}
			this.needFillRotation = needFillRotation;
		}

		Vector2 offset = MathX.ArrangeByCircle(index, count, centerX, centerY, startAngle);
		
		// Stores the remapped index that the next both-sided call builds on.
		lastIndex = index;
		
		return new Vector3(offset.x, offset.y, z);
    }

    /// <summary>
    /// x and y are column and row. Each pivot's adjust anchors the block on that side, and the
    /// added half cell moves the point to the cell centre. mulY -1 makes rows run downward for the
    /// top, left and right pivots. Center with maxX 3 and cellWidth 100 gives adjustX -100, so
    /// columns sit at -100, 0 and 100. TopLeft puts row 0 at -50 and row 1 at -150.
    /// </summary>
    private Vector3 GetPosition(int x, int y, int maxX, int maxY)
    {
		float z = 0.0f;
		float adjustX = 0;
		float adjustY = 0;
		float mulX = 1f;
		float mulY = 1f;
        switch (pivot)
        {
            case Pivot.Center:
			{
				adjustX = maxX * cellWidth * -0.5f;
				adjustY = maxY * cellHeight * -0.5f;
				mulX = mulY = 1f;


				adjustX += cellWidth * 0.5f;
				adjustY += cellHeight * 0.5f;
			}
                break;
            case Pivot.Left:
			{
				adjustX = 0;
				// Centres the rows vertically: maxY 3 and cellHeight 100 give 100, so rows sit at
				// 100, 0 and -100.
				adjustY = maxY * cellHeight * 0.5f - cellHeight;
				mulY = -1;


				adjustX += cellWidth * 0.5f;
				adjustY += cellHeight * 0.5f;
			}
                break;
            case Pivot.Right:
			{
				adjustX =  -maxX * cellWidth;
				adjustY = maxY * cellHeight * 0.5f - cellHeight;
				mulY = -1;
				
				
				adjustX += cellWidth * 0.5f;
				adjustY += cellHeight * 0.5f;
			}
                break;
            case Pivot.Top:
			{
				adjustX = maxX * cellWidth * -0.5f;
				adjustY = 0;
				mulY = -1;
				
				
				adjustX += cellWidth * 0.5f;
				adjustY -= cellHeight * 0.5f;
			}
                break;            
            case Pivot.TopLeft:
			{
				adjustX = 0;
				adjustY = 0;
				mulY = -1;
				
				
				adjustX += cellWidth * 0.5f;
				adjustY -= cellHeight * 0.5f;
			}
                break;            
            case Pivot.TopRight:
			{
				adjustX = -maxX * cellWidth;
				adjustY = 0;
				mulY = -1;
				
				
				adjustX += cellWidth * 0.5f;
				adjustY -= cellHeight * 0.5f;
			}
                break;
            case Pivot.Bottom:
			{
				adjustX = maxX * cellWidth * -0.5f;
				adjustY = 0;
				mulY = 1;
				
				
				adjustX += cellWidth * 0.5f;
				adjustY += cellHeight * 0.5f;
			}
                break;
            case Pivot.BottomLeft:
			{
				adjustX = 0;
				adjustY = 0;
				mulY = 1;
				
				
				adjustX += cellWidth * 0.5f;
				adjustY += cellHeight * 0.5f;
			}
                break;
            case Pivot.BottomRight:
             {
 				adjustX = -maxX * cellWidth;
				adjustY = 0;
				mulY = 1;
				
				
				adjustX += cellWidth * 0.5f;
				adjustY += cellHeight * 0.5f;
             }
                break;

        }
        return new Vector3(cellWidth * x * mulX + adjustX, cellHeight * y * mulY + adjustY, z);
    }

    public enum Arrangement
    {
        Horizontal,
        Vertical,
		Radial
    }

    public enum Pivot
    {
        TopLeft,
        TopRight,
        Top,
        BottomLeft,
        BottomRight,
        Bottom,
        Left,
        Right,
        Center
    }
}
