/*
 * Reversible string scrambling for saves: UTF-8 bytes are XORed with a 16-byte MD5 digest of a
 * fixed string and then Base64-encoded. Applying the same XOR again restores the original bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 存档字符串的可逆加密：与密钥的 MD5 逐字节异或后转 Base64；Decode(Encode(s)) == s
/// </summary>
public static class MD5Code
{
    private static byte[] Key = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("HowinGameSaveKey"));

    public static string Encode(string text)
    {
        return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
    }

    public static string Decode(string code)
    {
        return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(code)));
    }

    private static byte[] Xor(byte[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            // The key repeats every 16 bytes, and the array is changed in place.
            data[i] ^= Key[i % Key.Length];
        }
        return data;
    }
}
