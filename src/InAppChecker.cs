using System;

/// <summary>
/// Checks a purchase receipt's signature with the app's public key.
/// </summary>
public static class InAppChecker {

    public static bool IsValid(string signedData, string signatureBase64) {
        throw new NotImplementedException();
    }
}
