/*
 * Compile-time limits, numeric codes, and header key and IV strings.
 */
namespace uitexmgr
{
    public static class Constants
    {
        public const int TEX_NAME_MAX = 64;
        public const int DATA_FILE_NUM = 20;
        /// <summary>
        /// 1048576 bytes is 1 MiB.
        /// </summary>
        public const int MAX_DECOMPRESSION_BUFFER = 1048576;
        public const int TEX_HEADER_SIZE_XOR = 538116902;
        public const int OBB_CODE = 905877288;
        public const string TEX_HEADER_DATA_KEY = "TEX_HEADER_DATA_KEY_PLACEHOLDER_";
        public const string TEX_HEADER_DATA_IV = "IV_PLACEHOLDER__";
    }
}
