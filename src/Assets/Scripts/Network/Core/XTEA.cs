// XTEA block cipher (64-bit block as two uints, 128-bit key, 32 rounds), used on the account ids with the handshake key.
public static class XTEA
{
	private const uint Delta = 0x9E3779B9;
	private const int Rounds = 32;

	public static void Encryption(ref uint v0, ref uint v1, uint[] key)
	{
		uint sum = 0;
		for (int i = 0; i < Rounds; i++)
		{
			v0 += (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + key[sum & 3]);
			sum += Delta;
			v1 += (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + key[(sum >> 11) & 3]);
		}
	}

	public static void Decryption(ref uint v0, ref uint v1, uint[] key)
	{
		uint sum = unchecked(Delta * Rounds);
		for (int i = 0; i < Rounds; i++)
		{
			v1 -= (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + key[(sum >> 11) & 3]);
			sum -= Delta;
			v0 -= (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + key[sum & 3]);
		}
	}
}
