/*
 * Encrypts and decrypts text under a password with Rijndael. The string Encrypt derives a 32-byte
 * key by PBKDF2 from a random salt, adds a random IV, and stores salt, IV and ciphertext together.
 * The string Decrypt splits them back apart, or, for text without the prefix, derives key and IV
 * from a fixed salt.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ObraRo
{
	class Security
	{
		// Encrypt stores each text as this prefix and the Base64 of a random salt, a random IV and the encrypted data
		private const string SaltedPrefix = "salted:";
		/// <summary>
		/// This is also the offset where the IV begins in the decoded bytes, so changing it breaks
		/// reading stored texts.
		/// </summary>
		private const int SaltLength = 16;
		/// <summary>
		/// Decrypt must use the same count as Encrypt, or the derived key differs.
		/// </summary>
		private const int Iterations = 10000;

		public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV) {
		MemoryStream ms = new MemoryStream();
		Rijndael alg = Rijndael.Create();

		alg.Key = Key;
		alg.IV = IV;

		CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
		cs.Write(clearData, 0, clearData.Length);
		// Close flushes the final padded block; with the default PKCS7 padding, 10 bytes of input
		// give 16 of output.
		cs.Close();

		return ms.ToArray();
	}

	public static string Encrypt(string clearText, string Password) {
		byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);

		Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(Password, SaltLength, Iterations);
		byte[] IV = new byte[16];
		RandomNumberGenerator.Create().GetBytes(IV);

		byte[] encryptedData = Encrypt(clearBytes, pdb.GetBytes(32), IV);

		return SaltedPrefix + Convert.ToBase64String(pdb.Salt.Concat(IV).Concat(encryptedData).ToArray());
	}

	public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV) {
		MemoryStream ms = new MemoryStream();
		Rijndael alg = Rijndael.Create();

		alg.Key = Key;
		alg.IV = IV;

		CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
		cs.Write(cipherData, 0, cipherData.Length);
		cs.Close();

		return ms.ToArray();
	}

	public static string Decrypt(string cipherText, string Password) {
		if (cipherText.StartsWith(SaltedPrefix, StringComparison.Ordinal)) {
			byte[] saltedBytes = Convert.FromBase64String(cipherText.Substring(SaltedPrefix.Length));
			Rfc2898DeriveBytes salted = new Rfc2898DeriveBytes(Password, saltedBytes.Take(SaltLength).ToArray(), Iterations);

			// The decoded layout is bytes 0–15 salt, 16–31 IV, and the rest ciphertext.
			return System.Text.Encoding.Unicode.GetString(Decrypt(saltedBytes.Skip(SaltLength + 16).ToArray(), salted.GetBytes(32), saltedBytes.Skip(SaltLength).Take(16).ToArray()));
		}

		// A text saved before each one had a salt and IV of its own
		byte[] cipherBytes = Convert.FromBase64String(cipherText);

		PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C });

		// Key and IV come from one derivation stream, so the key must be read first.
		byte[] decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));

		return System.Text.Encoding.Unicode.GetString(decryptedData);
	}

	}
}
