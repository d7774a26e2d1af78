/*
 * Encrypts and decrypts text with RijndaelManaged in CBC mode with PKCS7 padding, using a key and
 * IV supplied by the caller. Text is written as UTF-8 through a CryptoStream into memory. The
 * string Encrypt returns the ciphertext as Base64, while the overload hands back the raw bytes
 * with a success flag. Decrypt expects the Base64 form, so it pairs with the string Encrypt, or
 * with the overload's bytes once they are Base64-encoded. Every method reports failure, invalid
 * arguments included, as an empty string or false rather than an exception.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.IO;

namespace PacketLib
{
    public class Crypt
    {
        /// <summary>
        /// Both directions read these same settings, so ciphertext decrypts only when mode and
        /// padding match on each side.
        /// </summary>
        public const PaddingMode paddingMode = PaddingMode.PKCS7;
        public const CipherMode cipherMode = CipherMode.CBC;

        /// <summary>
        /// 16 bytes is the AES-128 key size; RijndaelManaged also accepts 24 or 32 bytes, and any
        /// other length makes the Key setter throw.
        /// </summary>
        public const int CRYPT_KEY_LEN = 16;

        /// <summary>
        /// Matches the 16-byte block of RijndaelManaged's default 128-bit block size, which a CBC
        /// IV must equal.
        /// </summary>
        public const int CRYPT_IV_LEN = 16;



        /// <summary>

        ///  Encrypts the text and returns it as a Base64 string.

        /// </summary>

        /// <param name="sText"></param>

        /// <param name="Key"></param>

        /// <returns></returns>
        public static string Encrypt(string sText, Byte[] Key, Byte[] IV)
        {
            try
            {
                // Empty text is rejected like null; the throw is caught below, so empty input
                // returns string.Empty just as a failure does.
                if (sText == null || sText.Length <= 0)
                {
                    throw new ArgumentNullException("sText");
                }
                // Only null or empty is checked; a key of an unsupported length instead fails at
                // the Key setter, and that exception is caught too.
                if (Key == null || Key.Length <= 0)
                {
                    throw new ArgumentNullException("Key");
                }
                if (IV == null || IV.Length <= 0)
                {
                    throw new ArgumentNullException("IV");
                }

                Byte[] encrypted;

                // Create a RijndaelManaged object

                // with the specified key and IV.

                using (RijndaelManaged aesAlg = new RijndaelManaged())
                {

                    aesAlg.Key = Key;

                    aesAlg.IV = IV;

                    aesAlg.Padding = paddingMode;

                    aesAlg.Mode = cipherMode;

                    // Create an encryptor to perform the stream transform.

                    ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                    // Create the streams used for encryption.

                    using (MemoryStream msEncrypt = new MemoryStream())
                    {

                        // Disposing the StreamWriter closes this CryptoStream, which flushes the
                        // final padded block: 5 UTF-8 bytes pad to one 16-byte block (24 Base64
                        // characters), while exactly 16 bytes gain a full padding block, giving
                        // 32.
                        using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                        {

                            using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                            {

                                //Write all data to the stream.

                                swEncrypt.Write(sText);

                            }

                            // Read only after the writer is disposed so the final block is
                            // included; ToArray still works on a closed MemoryStream.
                            encrypted = msEncrypt.ToArray();

                        }
                    }

                    // Return the encrypted bytes from the memory stream.
                    return Convert.ToBase64String(encrypted);  //Base64로 encoding 하여, 일반 char 형 문자열로 반환.
                }
            }
            catch (Exception e)
            {
                // Any exception, including the argument checks above, ends here and yields an
                // empty string.
                return string.Empty;
            }
        }


        public static string Decrypt(string cipherText, Byte[] Key, Byte[] IV)
        {
            try
            {
                if (cipherText == null || cipherText.Length <= 0)
                {
                    throw new ArgumentNullException("cipherText");
                }
                if (Key == null || Key.Length <= 0)
                {
                    throw new ArgumentNullException("Key");
                }
                if (IV == null || IV.Length <= 0)
                {
                    throw new ArgumentNullException("IV");
                }

                // Create a RijndaelManaged object

                // with the specified key and IV.

                using (RijndaelManaged aesAlg = new RijndaelManaged())
                {

                    aesAlg.Key = Key;



                    aesAlg.IV = IV;

                    aesAlg.Padding = paddingMode;

                    aesAlg.Mode = cipherMode;



                    // Create a decryptor to perform the stream transform.

                    ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);



                    // Malformed Base64 throws FormatException here, which the catch turns into an
                    // empty result.
                    byte[] cipherByte = Convert.FromBase64String(cipherText);
                    // Create the streams used for decryption.

                    using (MemoryStream msDecrypt = new MemoryStream(cipherByte))
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))

                        {

                            using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                            {

                                // ReadToEnd drains the CryptoStream, which removes the PKCS7
                                // padding; a wrong key usually fails that padding check and
                                // throws, giving an empty string.
                                return srDecrypt.ReadToEnd();

                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                return string.Empty;
            }
        }

        public static bool Encrypt(string sText, Byte[] Key, Byte[] IV, out byte[] encrypted)
        {
            // Assigned before the try, so a false return leaves encrypted null.
            encrypted = null;
            try
            {
                if (sText == null || sText.Length <= 0)
                {
                    throw new ArgumentNullException("sText");
                }
                if (Key == null || Key.Length <= 0)
                {
                    throw new ArgumentNullException("Key");
                }
                if (IV == null || IV.Length <= 0)
                {
                    throw new ArgumentNullException("IV");
                }

                // Create a RijndaelManaged object

                // with the specified key and IV.

                using (RijndaelManaged aesAlg = new RijndaelManaged())
                {

                    aesAlg.Key = Key;

                    aesAlg.IV = IV;

                    aesAlg.Padding = paddingMode;

                    aesAlg.Mode = cipherMode;

                    // Create an encryptor to perform the stream transform.

                    ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                    // Create the streams used for encryption.

                    using (MemoryStream msEncrypt = new MemoryStream())
                    {

                        using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                        {

                            using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                            {

                                //Write all data to the stream.

                                swEncrypt.Write(sText);

                            }

                            // Raw ciphertext bytes, not Base64; the string Decrypt can read them
                            // only after Base64 encoding.
                            encrypted = msEncrypt.ToArray();

                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
    }
}
