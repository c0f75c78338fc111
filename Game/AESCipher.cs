using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES (CBC, PKCS7) over the game-server payload. The key and iv strings are taken as UTF-8 bytes,
/// padded with zeros or cut to 32 bytes (key) and 16 bytes (iv). The cipher text is Base64.
/// </summary>
public class AESCipher
{
	private byte[] keyBytes;
	private byte[] ivBytes;

	public AESCipher(string key, string iv)
	{
		keyBytes = ToBytes(key, 32);
		ivBytes = ToBytes(iv, 16);
	}

	private static byte[] ToBytes(string text, int length)
	{
		byte[] result = new byte[length];
		byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
		Array.Copy(bytes, result, Math.Min(bytes.Length, length));
		return result;
	}

	public string Encrypt(string plainText)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = keyBytes;
			byte[] plain = Encoding.UTF8.GetBytes(plainText);
			return Convert.ToBase64String(aes.EncryptCbc(plain, ivBytes, PaddingMode.PKCS7));
		}
	}

	public string Decrypt(string cipherText)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = keyBytes;
			byte[] cipher = Convert.FromBase64String(cipherText);
			return Encoding.UTF8.GetString(aes.DecryptCbc(cipher, ivBytes, PaddingMode.PKCS7));
		}
	}
}
