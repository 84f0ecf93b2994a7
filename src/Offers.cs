using System;
using CustomDataTypes;
using DataModel.DataSpace;
using UnityEngine;

/// <summary>
/// The cross-promotion offers downloaded from Offers.xml. Separate from DataModel's offers.
/// </summary>
public static class Offers {

    public class Offer {

        public void OnUIShow(OffersUIItem ui, bool completed, Action onLoaded) {
            throw new NotImplementedException();
        }

        public void OnUIHide(OffersUIItem ui) {
            throw new NotImplementedException();
        }
    }

    public static Offer Find(int index) {
        throw new NotImplementedException();
    }

    public static bool IsPurchased(int index) {
        throw new NotImplementedException();
    }

    public static bool IsCompleted(Offer offer) {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Grants the offer's prize once the offer is completed.
    /// </summary>
    public static bool TryToPurchase(Offer offer) {
        throw new NotImplementedException();
    }

    /// <summary>
    /// -1 when no offer gives the car.
    /// </summary>
    public static int GetOfferIndexByCar(CarId carId) {
        throw new NotImplementedException();
    }

    public static void SaveToCache(string content) {
        throw new NotImplementedException();
    }

    public static string LoadFromCache() {
        throw new NotImplementedException();
    }

    public static Offer ParseData(JSON data) {
        throw new NotImplementedException();
    }
}
