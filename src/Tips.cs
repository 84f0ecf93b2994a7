/*
 * Returns a random localized tip from keys tip1 to tip9, since the int Range maximum is exclusive.
 */
using UnityEngine;

public static class Tips {
	public const int COUNT = 9;

	public static string GetRandomTip() {
		var keyTip = "tip" + Random.Range (1, COUNT+1);
		return Localization.Localize(keyTip);
	}
}
