/*
 * Holds a tab index and a checkbox group reference. The tops loader buttons read index from it
 * when clicked.
 */
using UnityEngine;

public class TopCheckboxChecker : MonoBehaviour
{
	public int index;

	public TopsCheckbox checkbox;

	public TopCheckboxChecker()
	{
	}
}
