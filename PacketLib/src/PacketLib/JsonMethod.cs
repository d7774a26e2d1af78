/*
 * Wraps LitJson's JsonMapper so that a JsonException turns into an empty string or default(T)
 * instead of propagating. Null objects and null or empty text short-circuit to the same results.
 */
using System.Security.Cryptography;
using LitJson;


namespace PacketLib
{
    public class JsonMethod
    {
        public static string ToString(object cContent)
        {
            if (cContent == null) 
                return string.Empty;
            try
            {
                return JsonMapper.ToJson(cContent);
            }
            catch(JsonException ex)
            {
                return string.Empty;
            }
        }
        public static T ToObject<T>(string sString)
        {
            if (sString == null || string.Empty==sString)
                return default(T);

            try
            {
                return JsonMapper.ToObject<T>(sString);
            }
            catch (JsonException ex)
            {
                return default(T);
            }


        }
    }
}
