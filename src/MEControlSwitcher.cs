/*
 * Keeps one control option selected among its items: on enable it numbers the items by position
 * and restores the index saved in PlayerPrefs, defaulting to 0, and items call Set when chosen.
 */
using UnityEngine;
using System;

public class MEControlSwitcher : MonoBehaviour {
  public MEControlSwitcherItem[] items;

  /// <summary>
  /// The empty default handler lets Set invoke it without a null check.
  /// </summary>
  public static Action<int> OnControlIndexChange = (int a) => { };

  public static MEControlSwitcher instance { get; private set; }

  public string playerPrefsKey;

  void Awake()
  {
    instance = this;
  }

  public void OnEnable()
  {
    Init();
    Set(PlayerPrefs.GetInt(playerPrefsKey, 0));
  }

  public void Init()
  {
    for (int i = 0, l = items.Length; i < l; i++)
    {
      items[i].Init(i);
    }
  }

  public void Set(int value)
  {
    for (int i = 0, l = items.Length; i < l; i++)
    {
      // A value outside the item range turns every item inactive and saves nothing, but the event
      // still fires.
      if (i == value)
      {
        items[i].SetActive();
        PlayerPrefs.SetInt(playerPrefsKey, value);
      }
      else
      {
        items[i].SetInactive();
      }
    }

    OnControlIndexChange(value);
  }
}
