/*
 * Turns a string into Base64 AES-CBC ciphertext and back. The key is derived from a passphrase by
 * PasswordDeriveBytes with no salt, and the IV comes from a fixed string constant. Decrypt
 * reverses Encrypt only with the same passphrase.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public static class Security
{

	private const string initVector = "q492lnm4pmklxjf3";
	/// <summary>
	/// Key size in bits; divided by 8 it asks the derivation for 32 key bytes.
	/// </summary>
	private const int keysize = 256;

	/// <summary>
	/// Encrypts plaintext using AES with a 256 bit key.
	/// </summary>
	public static string Encrypt (string plainText, string passPhrase)
	{
		byte[] initVectorBytes = System.Text.Encoding.UTF8.GetBytes (initVector);
		byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes (plainText);
		PasswordDeriveBytes password = new PasswordDeriveBytes (passPhrase, null);
		byte[] keyBytes = password.GetBytes (keysize / 8);
		RijndaelManaged symmetricKey = new RijndaelManaged ();
		symmetricKey.Mode = CipherMode.CBC;
		ICryptoTransform encryptor = symmetricKey.CreateEncryptor (keyBytes, initVectorBytes);
		MemoryStream memoryStream = new MemoryStream ();
		CryptoStream cryptoStream = new CryptoStream (memoryStream, encryptor, CryptoStreamMode.Write);
		cryptoStream.Write (plainTextBytes, 0, plainTextBytes.Length);
		// Writes the padded last block; without it the output would lack its final block.
		cryptoStream.FlushFinalBlock ();
		byte[] cipherTextBytes = memoryStream.ToArray ();
		memoryStream.Close ();
		cryptoStream.Close ();
		// Base64 keeps the binary ciphertext transportable as a plain string.
		return Convert.ToBase64String (cipherTextBytes);
	}

	/// <summary>
	/// Decrypts a cipher text that was encrypted using Encrypt
	/// </summary>
	public static string Decrypt (string cipherText, string passPhrase)
	{
		byte[] initVectorBytes = System.Text.Encoding.ASCII.GetBytes (initVector);
		// FromBase64String throws on text that is not valid Base64.
		byte[] cipherTextBytes = Convert.FromBase64String (cipherText);
		PasswordDeriveBytes password = new PasswordDeriveBytes (passPhrase, null);
		byte[] keyBytes = password.GetBytes (keysize / 8);
		RijndaelManaged symmetricKey = new RijndaelManaged ();
		symmetricKey.Mode = CipherMode.CBC;
		ICryptoTransform decryptor = symmetricKey.CreateDecryptor (keyBytes, initVectorBytes);
		MemoryStream memoryStream = new MemoryStream (cipherTextBytes);
		CryptoStream cryptoStream = new CryptoStream (memoryStream, decryptor, CryptoStreamMode.Read);
		// Padded ciphertext is never shorter than its plaintext, so this buffer holds every
		// decrypted byte. ReadAtLeast with false returns the count actually read, and that count
		// trims the unused tail when decoding.
		byte[] plainTextBytes = new byte[cipherTextBytes.Length];
		int decryptedByteCount = cryptoStream.ReadAtLeast (plainTextBytes, plainTextBytes.Length, false);
		memoryStream.Close ();
		cryptoStream.Close ();
		return System.Text.Encoding.UTF8.GetString (plainTextBytes, 0, decryptedByteCount);
	}
}
