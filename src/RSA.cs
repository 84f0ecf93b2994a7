/*
 * Extracts an RSA modulus and exponent from a base64 DER public key by reflecting on the runtime's
 * Mono.Security.ASN1 parser: it parses the outer structure, takes its second child, drops one
 * leading byte, and reparses the rest as the key sequence.
 */
using System;
using System.Reflection;


internal class RSA
{
    public static void SimpleParseASN1(string publicKey, ref byte[] modulus, ref byte[] exponent)
    {

        byte[] pubBytes = Convert.FromBase64String(publicKey);

        // Type.GetType returns null when this type cannot be loaded by name, so the following
        // GetConstructor call would then throw.
        Type mscorlib_Mono_Security_ASN1 = Type.GetType("Mono.Security.ASN1");
        ConstructorInfo mscorlib_Mono_Security_ASN1_ctor = mscorlib_Mono_Security_ASN1.GetConstructor(new System.Type[] { typeof(byte[]) });
        PropertyInfo mscorlib_Mono_Security_ASN1_Value_get = mscorlib_Mono_Security_ASN1.GetProperty("Value");
        PropertyInfo mscorlib_Mono_Security_ASN1_Item = mscorlib_Mono_Security_ASN1.GetProperty("Item");

        object asn1_pub1 = mscorlib_Mono_Security_ASN1_ctor.Invoke(new object[] { pubBytes });
        object asn1_pub2 = mscorlib_Mono_Security_ASN1_Item.GetValue(asn1_pub1, new object[] { 1 });
        byte[] arr = (byte[])mscorlib_Mono_Security_ASN1_Value_get.GetValue(asn1_pub2, null);
        // A DER bit string's first content byte counts unused bits, so it is skipped before
        // reparsing.
        byte[] new_arr = new byte[arr.Length - 1];
        System.Array.Copy(arr, 1, new_arr, 0, arr.Length - 1);


        object asn1_priv = mscorlib_Mono_Security_ASN1_ctor.Invoke(new object[] { new_arr });
        object obj_mod = mscorlib_Mono_Security_ASN1_Item.GetValue(asn1_priv, new object[] { 0 });
        object obj_exp = mscorlib_Mono_Security_ASN1_Item.GetValue(asn1_priv, new object[] { 1 });

        modulus = (byte[])mscorlib_Mono_Security_ASN1_Value_get.GetValue(obj_mod, null);
        exponent = (byte[])mscorlib_Mono_Security_ASN1_Value_get.GetValue(obj_exp, null);
    }
}
