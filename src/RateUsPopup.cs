using UnityEngine;

/// <summary>
/// Rate-us popup: opens the market for a high rating, the support mail for a low one.
/// </summary>
public class RateUsPopup : MonoBehaviour {

    public UniRateMarketType marketType;
    public GameObject rateButton;
    public string supportEmail = "support@studio.example";

    /// <summary>
    /// From this many stars up the player is sent to the market.
    /// </summary>
    public int marketStars = 4;

    private int stars;

    void Start() {
        UIEventListener.Get(this.rateButton).onClick += go => this.Rate();
    }

    public void SetValue(int stars) {
        this.stars = stars;
    }

    /// <summary>
    /// Sends the player to the market or to the support mail by the stars given, and closes.
    /// </summary>
    public void Rate() {
        if (this.stars >= this.marketStars) {
            MEStatistic.RateUs.OpenMarket(this.stars);
            Application.OpenURL(this.marketType == UniRateMarketType.AmazonAppstore
                ? "amzn://apps/android?p=" + Application.bundleIdentifier
                : "market://details?id=" + Application.bundleIdentifier);
        } else {
            MEStatistic.RateUs.SendMail(this.stars);
            SendSupportMail.SendMail(this.supportEmail, Localization.Localize("emailSubject"), Localization.Localize("emailQuestion"));
        }
        this.gameObject.SetActive(false);
    }
}
