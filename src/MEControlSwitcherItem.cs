/*
 * One selectable control option: the switcher hands it its index, a UI select sends an analytics
 * event chosen by the label text and asks the switcher to select this index, and the switcher then
 * shows or hides its two object groups.
 */
using UnityEngine;
using System.Collections.Generic;


public class MEControlSwitcherItem : MonoBehaviour {
  public MEControlSwitcher switcher;

  public GameObject[] activeItems;
  public GameObject[] inactiveItems;
  public UILabel aa;
  private int index;


  public void Init(int index)
  {
    this.index = index;
  }

  public void OnSelect()
  {
    // The label is compared with three fixed captions; any other text sends no event but still
    // selects the item.
    if (aa.text == "方向盘")
    {
      Dictionary<string, object> eventData = new Dictionary<string, object>();
      eventData.Add("Select_SteeringWheel", 1);

      TalkingDataGA.OnEvent("Select_SteeringWheel", eventData);
    }
    else if (aa.text == "游戏手柄")
    {
      Dictionary<string, object> eventData = new Dictionary<string, object>();
      eventData.Add("Select_Joypad", 1);

      TalkingDataGA.OnEvent("Select_Joypad", eventData);
    }
    else if (aa.text == "重力感应器")
    {
      Dictionary<string, object> eventData = new Dictionary<string, object>();
      eventData.Add("Select_Gsensor", 1);

      TalkingDataGA.OnEvent("Select_Gsensor", eventData);
    }

    switcher.Set(index);
  }

  public void SetActive()
  {
    foreach(GameObject go in inactiveItems)
    {
      go.SetActive(false);     
    }

    foreach(GameObject go in activeItems)
    {
      go.SetActive(true);
    }
  }

  /// <summary>
  /// Mirror of SetActive; an object listed in both arrays ends in the state of the array processed
  /// last.
  /// </summary>
  public void SetInactive()
  {
    foreach(GameObject go in inactiveItems)
    {
      go.SetActive(true);
    }

    foreach(GameObject go in activeItems)
    {
      go.SetActive(false);
    }
  }
}
