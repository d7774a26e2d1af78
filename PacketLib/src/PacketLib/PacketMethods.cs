/*
 * Chains JsonMethod and Crypt: Serialize turns an object into JSON, then into Base64 ciphertext.
 * DeSerialize reverses both steps, yielding an empty string or default(T) when any stage fails.
 */
using System;

namespace PacketLib
{
	public static class PacketMethods
	{


        public static string Serialize(byte[] Key, byte[] Seed, object cContentObject)
        {
            // encoding object
            try
            {
                string en=      JsonMethod.ToString(cContentObject);
                // A null object becomes empty JSON, which Crypt.Encrypt rejects, so the result is
                // also empty.
                return Crypt.Encrypt(en, Key, Seed);
            }
            catch (Exception e)
            {
                return "";
            }
        }

        public static T DeSerialize<T>(byte[] Key, byte[] Seed, string _txt)
        {
            // decoding object
            try
            {
                string en=Crypt.Decrypt(_txt, Key, Seed);
                return JsonMethod.ToObject<T>(en);
            }
            catch (Exception e)
            {
                return default(T);
            }
        }
	}
}
