/*
 * Opens the device mail client with a prefilled address, subject and body through a mailto URL.
 */
using UnityEngine;

public static class SendSupportMail
{
	public static void SendMail (string email, string subject, string body) 
	{
		string emailString = "mailto:" + email + "?subject=" + WWW.EscapeURL(subject) + "&body=" + WWW.EscapeURL(body);
		// EscapeURL encodes spaces as plus signs, which mailto URLs do not decode as spaces, so
		// they become %20.
		emailString = emailString.Replace("+", "%20");
		Application.OpenURL (emailString);
	}
}
