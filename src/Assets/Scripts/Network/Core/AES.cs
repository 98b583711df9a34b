// AES-256 (CBC, PKCS7) of the personal fields sent at login. The key is the SHA-256 of the key text
// (the handshake key by default); the result is base64 of [16-byte IV][cipher text].
using System;
using System.Security.Cryptography;
using System.Text;

namespace AESENC
{
	public static class AES
	{
		private static string defaultKey = string.Empty;

		public static void SetDefaultKey(string key)
		{
			defaultKey = key;
		}

		public static string AESEncrypt256(string plainText, string key = null)
		{
			using (Aes aes = Aes.Create())
			using (SHA256 sha = SHA256.Create())
			{
				aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? defaultKey));
				aes.GenerateIV();

				byte[] plain = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
				byte[] cipher = aes.EncryptCbc(plain, aes.IV);

				byte[] result = new byte[aes.IV.Length + cipher.Length];
				aes.IV.CopyTo(result, 0);
				cipher.CopyTo(result, aes.IV.Length);
				return Convert.ToBase64String(result);
			}
		}
	}
}
