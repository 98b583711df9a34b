// 문자열의 MD5 해시를 16진 소문자 문자열로 (NetworkSession.GetInviteKey)
using System.Text;

public static class MD5
{
	/// <summary>
	/// Hashes the UTF-8 bytes of text. Each of the 16 hash bytes becomes two lowercase hex digits,
	/// giving 32 characters.
	/// </summary>
	public static string Encryption(string text)
	{
		using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < hash.Length; i++)
				sb.Append(hash[i].ToString("x2"));
			return sb.ToString();
		}
	}
}
