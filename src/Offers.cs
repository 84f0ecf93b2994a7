using System;
using CustomDataTypes;
using DataModel;
using DataModel.DataSpace;
using UnityEngine;

/// <summary>
/// The cross-promotion offers downloaded from Offers.xml. Separate from DataModel's offers.
/// An offer is completed once the app it promotes is installed; its prize (the offer car, or the
/// maps gated by its index) is granted once and remembered in the saved settings.
/// </summary>
public static class Offers {

    private const string CacheKey = "OffersCache";
    private const string PurchasedKey = "Offers.purchased.";

    public class Offer {

        public int index;
        public CarId? car;
        public string caption;
        public string text;
        public string button;
        public string image;
        public string link;
        public string packageName;

        public void OnUIShow(OffersUIItem ui, bool completed, Action onLoaded) {
            MEStatistic.Offers.Show(index);
            ui.dialogCaption.text = caption;
            ui.text.text = text;
            ui.button.text = button;
            ui.buttonContainer.SetActive(!completed);
            DataOwnerSample.DownloadImage("Offers.image." + index, image, bytes => {
                if (bytes != null) {
                    Texture2D texture = new Texture2D(2, 2);
                    texture.LoadImage(bytes);
                    ui.texture.mainTexture = texture;
                }
                if (onLoaded != null) {
                    onLoaded();
                }
            });
        }

        public void OnUIHide(OffersUIItem ui) {
            if (ui.texture.mainTexture != null) {
                UnityEngine.Object.Destroy(ui.texture.mainTexture);
                ui.texture.mainTexture = null;
            }
        }
    }

    /// <summary>
    /// Null when the offers are not loaded or none has this index.
    /// </summary>
    public static Offer Find(int index) {
        if (DataOwnerSample.Instance == null || DataOwnerSample.Instance.offers == null) {
            return null;
        }
        foreach (Offer offer in DataOwnerSample.Instance.offers) {
            if (offer.index == index) {
                return offer;
            }
        }
        return null;
    }

    public static bool IsPurchased(int index) {
        return CheatToolkit.GetInt(PurchasedKey + index, 0) == 1;
    }

    public static bool IsCompleted(Offer offer) {
        if (IsPurchased(offer.index)) {
            return true;
        }
        if (Application.platform != RuntimePlatform.Android || string.IsNullOrEmpty(offer.packageName)) {
            return false;
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                AndroidJavaObject packageManager = jo.Call<AndroidJavaObject>("getPackageManager");
                return packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", offer.packageName) != null;
            }
        }
    }

    /// <summary>
    /// Grants the offer's prize once the offer is completed.
    /// </summary>
    public static bool TryToPurchase(Offer offer) {
        if (IsPurchased(offer.index) || !IsCompleted(offer)) {
            return false;
        }
        if (offer.car.HasValue && DataOwnerSample.DataModel.Garage.GetCar(offer.car.Value) == null) {
            ICar awardCar;
            DataOwnerSample.DataModel.CarShop.AwardCar(offer.car.Value, ColorId.White, VinylId.None, DisksId.None, out awardCar);
        }
        CheatToolkit.SetInt(PurchasedKey + offer.index, 1);
        CheatToolkit.Save();
        MEStatistic.Offers.Completed(offer.index);
        return true;
    }

    /// <summary>
    /// Opens the promoted app's page.
    /// </summary>
    public static void Start(Offer offer) {
        MEStatistic.Offers.Start(offer.index);
        Application.OpenURL(offer.link);
    }

    /// <summary>
    /// -1 when no offer gives the car.
    /// </summary>
    public static int GetOfferIndexByCar(CarId carId) {
        if (DataOwnerSample.Instance == null || DataOwnerSample.Instance.offers == null) {
            return -1;
        }
        foreach (Offer offer in DataOwnerSample.Instance.offers) {
            if (offer.car == carId) {
                return offer.index;
            }
        }
        return -1;
    }

    /// <summary>
    /// An empty reply (no server, no file) keeps the last cached content.
    /// </summary>
    public static void SaveToCache(string content) {
        if (string.IsNullOrEmpty(content)) {
            return;
        }
        CheatToolkit.SetString(CacheKey, content);
        CheatToolkit.Save();
    }

    public static string LoadFromCache() {
        return CheatToolkit.GetString(CacheKey, string.Empty);
    }

    /// <summary>
    /// Null for an entry without an index or with a car this build does not know.
    /// </summary>
    public static Offer ParseData(JSON data) {
        if (data["index"] == null) {
            return null;
        }
        Offer offer = new Offer();
        offer.index = data.ToInt("index");
        string car = data.ToString("car");
        if (!string.IsNullOrEmpty(car)) {
            if (!Enum.IsDefined(typeof(CarId), car)) {
                return null;
            }
            offer.car = (CarId)Enum.Parse(typeof(CarId), car);
        }
        offer.caption = data.ToString("caption");
        offer.text = data.ToString("text");
        offer.button = data.ToString("button");
        offer.image = data.ToString("image");
        offer.link = data.ToString("link");
        offer.packageName = data.ToString("package");
        return offer;
    }
}
