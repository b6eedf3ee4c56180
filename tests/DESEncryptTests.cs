/*
 * Checks both ciphers of DESEncrypt by round trip: DES with an eight-character key and RC4 run
 * twice with one key each give back the input, and each differs from it in between.
 */
using System.Text;
using Xunit;

public class DESEncryptTests
{
	[Fact]
	public void DesRoundTripWithAnEightCharacterKey()
	{
		byte[] plain = Encoding.UTF8.GetBytes("<items><item_id>1</item_id></items>");
		byte[] secret = DESEncrypt.DesEncrypt(plain, "abcdefgh");
		Assert.NotEqual(plain, secret);
		Assert.Equal(plain, DESEncrypt.DesDecrypt(secret, "abcdefgh"));
	}

	[Fact]
	public void Rc4AppliedTwiceGivesTheInputBack()
	{
		byte[] plain = Encoding.UTF8.GetBytes("a bundle's bytes, of any length");
		byte[] secret = DESEncrypt.RC4(plain, "key");
		Assert.NotEqual(plain, secret);
		Assert.Equal(plain, DESEncrypt.RC4(secret, "key"));
	}
}
