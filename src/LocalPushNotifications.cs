/*
 * Schedules local notifications when the app loses focus or is paused, and cancels all pending
 * ones at start and on regaining focus or resuming. Two notifications are queued: one for when the
 * fuel can is full again, skipped when fuel is already full or the data model is missing, and a
 * come-back reminder three days later.
 */
using UnityEngine;
using DataModel;

public class LocalPushNotifications : MonoBehaviour
{
    private void Start()
    {
        ELANManager.CancelAllNotifications();
    }

    private void OnApplicationFocus(bool focus)
    {
        ELANManager.CancelAllNotifications();

        if (focus == false)
        {
            SendFuelNotification();
            SendRetentionNotification();
        }
        else
        {
            ELANManager.CancelAllNotifications();
        }
    }

    private void OnApplicationPause(bool pause)
    {
        ELANManager.CancelAllNotifications();

        if (!pause)
            return;

        SendFuelNotification();
        SendRetentionNotification();
    }

    private void OnApplicationExit()
    {
        ResetNotifications();
    }

    public static void ResetNotifications()
    {
        ELANManager.CancelAllNotifications();
        SendFuelNotification();
        SendRetentionNotification();
    }

    public static void SendFuelNotification()
    {
        if (DataOwnerSample.DataModel == null)
            return;

        // Both values are cast to int before the comparison.
        if ((int)DataOwnerSample.DataModel.FuelCan.Fuel >= (int)DataOwnerSample.DataModel.FuelCan.Tankage)
            return;

        // The delay is the time left until all fuel respawns, in whole seconds.
        long respawnTotalSeconds = (long)DataOwnerSample.DataModel.FuelCan.RespawnAll.TotalSeconds;

        string title = Localization.Localize("pushCaptionFuelRestored");
        string text = Localization.Localize("pushTextFuelRestored");

        ELANManager.SendNotification(title, text, respawnTotalSeconds, true, true);
    }

    public static void SendRetentionNotification()
    {
        string title = Localization.Localize("pushCaptionComeBack", "Hey!");
        string text = Localization.Localize("pushTextComeBack", "There is a lot changes in da game! Drive em all!");

        ELANManager.SendNotification(title, text, 259200, true, true); // 3 days
    }
}
