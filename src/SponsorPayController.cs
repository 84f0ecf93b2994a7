/*
 * Unity component that holds a null plugin reference and fixed app, token and currency strings;
 * its Start and OnEnable hooks do nothing.
 */
using UnityEngine;
using LitJson;
using SponsorPay;

public class SponsorPayController : MonoBehaviour
{
	private SponsorPayPlugin sponsorPayPlugin = null;
	private string appId = "YOUR_APP_ID";
	private string securityToken = "YOUR_SECURITY_TOKEN";
	private string customCurrencyName = "Gold";
	
	public void Start () {
	}
	
	public void OnEnable () {
	}
}
