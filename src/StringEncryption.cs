using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES for saved records: the 8-character key is also the IV, and the result is Base64.
/// </summary>
public static class StringEncryption
{
    public static string EncryptDES(string text, string key)
    {
        using (DES des = Create(key))
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
        }
    }

    /// <summary>
    /// Nothing saved yet, or a record that this key cannot decrypt, gives an empty string.
    /// </summary>
    public static string DecryptDES(string text, string key)
    {
        if (string.IsNullOrEmpty(text))
            return string.Empty;
        try
        {
            using (DES des = Create(key))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }
        catch (FormatException)
        {
            return string.Empty;
        }
        catch (CryptographicException)
        {
            return string.Empty;
        }
    }

    static DES Create(string key)
    {
        DES des = DES.Create();
        des.Key = Encoding.UTF8.GetBytes(key);
        des.IV = des.Key;
        return des;
    }
}
