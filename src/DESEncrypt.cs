/*
 * Byte-array helpers: DES encrypt and decrypt with a key taken from a string, plus an RC4-style
 * XOR stream cipher. DownLoadManager uses RC4 to turn downloaded bundle text back into bundle
 * bytes.
 */
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class DESEncrypt
{

    public DESEncrypt()
    {

    }
    /// <summary>
    /// DES加密字节数组
    /// </summary>
    /// <param name="inputByteArray">待加密的字节数组</param>
    /// <param name="key">加密密钥,取前8位</param>
    /// <returns>加密后的字节数组</returns>
    public static byte[] DesEncrypt(byte[] inputByteArray, string key)
    {
        // Uses the first 8 characters of key, so a shorter key makes Substring throw. Their UTF-8
        // encoding must come to exactly 8 bytes for DES, which holds for ASCII text.
        byte[] rgbKey = Encoding.UTF8.GetBytes(key.Substring(0, 8));
        // The IV is the key bytes themselves, so the same input and key always give the same
        // output.
        byte[] rgbIV = rgbKey;
        DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
        MemoryStream mStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
        cStream.Write(inputByteArray, 0, inputByteArray.Length);
        // FlushFinalBlock pads and writes the last block; without it the end of the data never
        // reaches mStream.
        cStream.FlushFinalBlock();
        return mStream.ToArray();
    }

    /// <summary>
    /// DES解密字节数组
    /// </summary>
    /// <param name="inputByteArray">待解密的字节数组</param>
    /// <param name="key">解密密钥,取前8位,和加密密钥相同</param>
    /// <returns>解密后的字节数组</returns>
    public static byte[] DesDecrypt(byte[] inputByteArray, string key)
    {

        byte[] rgbKey = Encoding.UTF8.GetBytes(key.Substring(0, 8));
        byte[] rgbIV = rgbKey;

        DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
        MemoryStream mStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
        cStream.Write(inputByteArray, 0, inputByteArray.Length);
        // Throws when the input was not made with the same 8-character key, because the padding
        // then does not check out.
        cStream.FlushFinalBlock();
        return mStream.ToArray();
    }

	/// <summary>
	/// XORs each input byte with a keystream built only from key and byte position, so calling it
	/// again with the same key restores the input.
	/// </summary>
	public static byte[] RC4(byte[] inputByteArray, string key)
	{
		MemoryStream mStream = new MemoryStream ();
		int temp, x;

		int j = 0;
		int[] sbox = new int[256];

		for (int i = 0; i < 256; i++)
		{
			sbox[i] = i;
		}

		for (int i = 0; i < 256; i++)
		{
			// Key characters add in as their UTF-16 values and the sum wraps mod 256; an empty key
			// makes i % key.Length throw.
			j = (key[i % key.Length] + sbox[i] + j) % 256;
			temp = sbox[i];
			sbox[i] = sbox[j];
			sbox[j] = temp;
		}

		for (int i = 0; i < inputByteArray.Length; i++)
		{
			// x is the input index mod 256 (0 for the first byte), and j carries on from its value
			// at the end of the key-scheduling loop.
			x = i % 256;
			j = (sbox[x] + j) % 256;
			temp = sbox[x];
			sbox[x] = sbox[j];
			sbox[j] = temp;

			mStream.WriteByte ((byte)(inputByteArray [i] ^ sbox[(sbox[x] + sbox[j]) % 256]));
		}
		return mStream.ToArray ();
	}


}
