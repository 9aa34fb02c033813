/*
 * Encrypts and decrypts strings with AES using a key and IV derived from a password. Encrypt
 * derives both from the password with a fresh random 32-byte salt. EncryptText then writes the
 * message through a CryptoStream and returns Base64 of the salt followed by the ciphertext.
 * Decrypt reverses this: it splits off the first SALT_SIZE bytes, derives the same key and IV
 * again from that salt, and hands the rest to DecryptBytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace com.cynotec.OBDNow
{
    class AesCipher : CipherBase
    {
        /// <summary>
        /// Length of the salt prefix. Encrypt and Decrypt both rely on this value to find the
        /// boundary between salt and ciphertext.
        /// </summary>
        readonly int SALT_SIZE = 32;

        public string Encrypt(string message, string key)
        {
            // Empty strings are rejected with the same ArgumentNullException as null.
            if (string.IsNullOrEmpty(message))
                throw new ArgumentNullException("message");
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            // Passing a size makes Rfc2898DeriveBytes generate a random salt of that many bytes,
            // so encrypting the same message twice gives different output.
            using (Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(key, SALT_SIZE))
            {
                byte[] salt = deriveBytes.Salt;
                // Key then IV are read from one derivation stream in this order; Decrypt must
                // request 32 and then 16 bytes the same way to get matching values.
                byte[] keyBytes = deriveBytes.GetBytes(32);
                byte[] ivBytes = deriveBytes.GetBytes(16);

                using (AesManaged symmetricKey = new AesManaged())
                {
                    symmetricKey.KeySize = 256;

                    using (ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, ivBytes))
                    {
                        MemoryStream memoryStream = null;
                        CryptoStream cryptoStream = null;

                        // The stream locals start as null and are passed by ref; EncryptText
                        // creates and disposes them.
                        return EncryptText(message, ref salt, encryptor, ref memoryStream, ref cryptoStream);
                    }
                }
            }
        }

        public string Decrypt(string message, string key)
        {
            if (string.IsNullOrEmpty(message))
                throw new ArgumentNullException("message");
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            // Layout is salt (32 bytes) followed by ciphertext, matching what EncryptText
            // produces.
            byte[] fullMessageBytes = Convert.FromBase64String(message);
            byte[] saltBytes = fullMessageBytes.Take(SALT_SIZE).ToArray();
            byte[] messageBytes = fullMessageBytes.Skip(SALT_SIZE).Take(fullMessageBytes.Length - (SALT_SIZE)).ToArray();

            using (Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(key, saltBytes))
            {
                byte[] keyBytes = deriveBytes.GetBytes(32);
                byte[] ivBytes = deriveBytes.GetBytes(16);

                return DecryptBytes(messageBytes, keyBytes, ivBytes);
            }
        }

        /// <summary>
        /// The caller's salt array is resized in place and becomes the output buffer, so after the
        /// call it holds salt plus ciphertext.
        /// </summary>
        internal string EncryptText(string message, ref byte[] salt, ICryptoTransform encryptor, ref MemoryStream memoryStream, ref CryptoStream cryptoStream)
        {
            string result;

            try
            {
                memoryStream = new MemoryStream();

                byte[] encryptedBytes;

                try
                {
                    cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

                    // Disposing the writer also closes the CryptoStream, which writes the final
                    // padded block. Reading the MemoryStream before this would lose the last
                    // block.
                    using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                    {
                        streamWriter.Write(message);
                    }

                    // ToArray still works on the MemoryStream after the CryptoStream has closed
                    // it. A 5-byte UTF-8 message pads to one 16-byte block.
                    encryptedBytes = memoryStream.ToArray();
                }
                finally
                {
                    cryptoStream?.Dispose();
                }

                Array.Resize(ref salt, salt.Length + encryptedBytes.Length);

                // Ciphertext is copied right after the salt, so a 5-byte message gives 32 + 16 =
                // 48 bytes, which is 64 Base64 characters.
                Array.Copy(encryptedBytes, 0, salt, SALT_SIZE, encryptedBytes.Length);

                result = Convert.ToBase64String(salt);
            }
            finally
            {
                memoryStream?.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the AES transform from the given key and IV and reads the whole decrypted
        /// stream back as text. Wrong key or corrupted input surfaces as an exception from the
        /// crypto stream.
        /// </summary>
        internal static string DecryptBytes(byte[] message, byte[] key, byte[] iv)
        {
            using (AesManaged aesAlgorithm = new AesManaged())
            {
                using (ICryptoTransform decryptor = aesAlgorithm.CreateDecryptor(key, iv))
                {
                    MemoryStream memoryStream = null;
                    try
                    {
                        memoryStream = new MemoryStream(message);

                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                        {
                            using (StreamReader streamReader = new StreamReader(cryptoStream))
                            {
                                return streamReader.ReadToEnd();
                            }
                        }
                    }
                    finally
                    {
                        if (memoryStream != null)
                        {
                            memoryStream.Dispose();
                            memoryStream = null;
                        }
                    }
                }
            }
        }
    }
}
