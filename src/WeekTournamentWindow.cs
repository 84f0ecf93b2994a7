/*
 * On enable, shows the congratulations label unless the prize text is exactly "0"; otherwise it
 * picks the no-congrats or no-friends label by whether the friends list has entries.
 */
using System;
using UnityEngine;

using JalleLia.NewOtkr;
using DataModel.DataSpace;
using Object = System.Object;

public class WeekTournamentWindow : MonoBehaviour
{
    public GameObject congratsLabel;
    public GameObject noCongratsLabel;
    public GameObject nofriendsLabel;
    public UILabel prizeLabel;

    void OnEnable()
    {
        bool haveCongrats = prizeLabel.text != "0";
        congratsLabel.SetActive(haveCongrats);

        if (!haveCongrats)
        {
            bool isHave = DataOwnerSample.DataModel.PersonalisationManager.PersonalisationInfo.Friends.Length > 0;
            noCongratsLabel.SetActive(isHave);
            nofriendsLabel.SetActive(!isHave);
        }
    }
}
