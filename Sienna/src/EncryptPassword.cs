using System;
using System.Text;
using System.Security.Cryptography;

// utility methode for cryptographic purpose
// -using Unicode encoding and MD5- Service provider

internal class EncryptPassword
{
    //****************************************
    // Convert Unicode string to encrypt string
    //****************************************
    public static string EncryptString(string sourceString)
    {
        // Input is UTF-16 little-endian with the suffix appended. Changing the encoding or the
        // suffix changes every hash, so existing stored values would no longer match.
        UnicodeEncoding ue = new UnicodeEncoding();
        byte[] messageBytes;
        MD5CryptoServiceProvider mc = new MD5CryptoServiceProvider();
        // additional Info to source-Info: more secure
        messageBytes = ue.GetBytes(sourceString + "*%");
        // 16 hash bytes become 47 characters of uppercase hex pairs joined by hyphens.
        return (BitConverter.ToString(mc.ComputeHash(messageBytes)));
    }
}
