using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Checks a purchase receipt's signature (SHA1 with RSA) with the app's public key (base64). The
/// app's key is not in the repository, so no receipt passes.
/// </summary>
public static class InAppChecker {

    private const string publicKey = "";

    public static bool IsValid(string signedData, string signatureBase64) {
        if (string.IsNullOrEmpty(publicKey)) {
            return false;
        }
        // The key is read as .NET's own SubjectPublicKeyInfo: RSA.SimpleParseASN1 reflects on Mono's
        // ASN1 class, which .NET does not have.
        using (System.Security.Cryptography.RSA rsa = System.Security.Cryptography.RSA.Create()) {
            rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(publicKey), out _);
            return rsa.VerifyData(Encoding.UTF8.GetBytes(signedData), Convert.FromBase64String(signatureBase64), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
        }
    }
}
