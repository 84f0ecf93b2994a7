/*
 * Opens a support email prefilled with the device id, app version, device model and OS, followed
 * by a localized question.
 */
using ServerActions;
using UnityEngine;

public class SendMail : MonoBehaviour
{
    void OnClick()
    { 
        string operatingSystem = SystemInfo.operatingSystem;
        string deviceModel = SystemInfo.deviceModel;

        string emailSubject = Localization.Localize("emailSubject");

        // Each header line ends with a newline; the device line adds a blank line so the question
        // starts its own paragraph.
        string emailHelloID = Localization.Localize("emailHelloID") + " " + DataOwnerSample.GetDeviceId() + "\n";
        string emailVersion = Localization.Localize("emailVersion") + " " + CurrentBundle.version + "\n";
        string emailDevice = Localization.Localize("emailDevice") + " " + deviceModel + " (" + operatingSystem + ")  \n \n";

        string emailQuestion = Localization.Localize("emailQuestion");

        SendSupportMail.SendMail("support@studio.example", emailSubject,
            emailHelloID + emailVersion + emailDevice + emailQuestion);
    }
}
