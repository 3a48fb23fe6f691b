/*
 * Turns strings into Base64 ciphertext and back with Rijndael in CBC mode with PKCS7 padding,
 * using the Key and InitializationVector properties as UTF-8 bytes. Encrypt and Decrypt do the
 * Base64 and text encoding work and delegate to private helpers that check arguments and run the
 * stream transform.
 */
using Syletix.Claims.Core.Infrastructure.Security.Interfaces;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Security.Implementation
{
    public class CryptoEngineService : ICryptoEngineService
    {
        /// <summary>
        /// Both strings are UTF-8 encoded as they are, so their byte lengths must be sizes Rijndael
        /// accepts: the key a valid key size, the IV the block size, which is 128 bits by default.
        /// </summary>
        public string Key => "REPLACE_WITH_KEY";
        public string InitializationVector => "REPLACE_WITH_IV_";

        public async Task<string> Encrypt(string text)
        {
            var key = Encoding.UTF8.GetBytes(Key);
            var iv = Encoding.UTF8.GetBytes(InitializationVector);
            return Convert.ToBase64String(await EncryptStringToBytes(text, key, iv));
        }

        /// <summary>
        /// Null or empty input throws ArgumentNullException, so an empty string cannot be
        /// encrypted.
        /// </summary>
        async Task<byte[]> EncryptStringToBytes(string plainText, byte[] key, byte[] iv)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (key == null || key.Length == 0)
                throw new ArgumentNullException("key");
            if (iv == null || iv.Length == 0)
                throw new ArgumentNullException("key");

            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.Mode = CipherMode.CBC;
                rijAlg.Padding = PaddingMode.PKCS7;
                rijAlg.FeedbackSize = 128;
                rijAlg.Key = key;
                rijAlg.IV = iv;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);
                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    // Data flows from the StreamWriter through the CryptoStream into the
                    // MemoryStream.
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                            //Write all data to the stream.
                            await swEncrypt.WriteAsync(plainText);
                        // ToArray is read only after the writer's using block ends: disposing the
                        // writer closes the CryptoStream, which writes the final padded block.
                        // MemoryStream.ToArray still works after the stream is closed.
                        return msEncrypt.ToArray();
                    }
                }
            }

        }

        /// <summary>
        /// Invalid Base64 throws FormatException here, before the helper's try block; an empty
        /// string decodes to no bytes and hits the helper's empty-input check.
        /// </summary>
        public async Task<string> Decrypt(string cipherText)
        {
            var key = Encoding.UTF8.GetBytes(Key);
            var iv = Encoding.UTF8.GetBytes(InitializationVector);
            var cipherBytes = Convert.FromBase64String(cipherText);
            return await DecryptStringFromBytes(cipherBytes, key, iv);
        }

        /// <summary>
        /// Mirrors EncryptStringToBytes with a decryptor and a reading stream chain, returning the
        /// whole decrypted text as one string.
        /// </summary>
        async Task<string> DecryptStringFromBytes(byte[] cipherText, byte[] key, byte[] iv)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (key == null || key.Length == 0)
                throw new ArgumentNullException("key");
            if (iv == null || iv.Length == 0)
                throw new ArgumentNullException("key");

            // Declare the string used to hold
            // the decrypted text.
            string plaintext = null;

            // Create an RijndaelManaged object
            // with the specified key and IV.
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {

                rijAlg.Mode = CipherMode.CBC;
                rijAlg.Padding = PaddingMode.PKCS7;
                rijAlg.FeedbackSize = 128;
                rijAlg.Key = key;
                rijAlg.IV = iv;


                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                // Any failure while decrypting, such as a wrong key or corrupt padding, is
                // swallowed and reported as the literal string keyError rather than an exception,
                // so callers must compare against that value.
                try
                {
                    // Create the streams used for decryption.
                    using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {

                            using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                            {

                                // Read the decrypted bytes from the decrypting stream
                                // and place them in a string.
                                plaintext = await srDecrypt.ReadToEndAsync();
                            }
                        }
                    }
                }
                catch
                {
                    plaintext = "keyError";
                }
            }
            return plaintext;
        }

    }
}
