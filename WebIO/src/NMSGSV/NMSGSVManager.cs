/*
 * Binds native functions exported by the nmsssa library. ctsvar takes an int type, which is
 * usually a cast NM_SECUREVAR_TYPE value, and returns a long. The other functions take that long
 * as hHandle. Each of the long, float and double groups has setters, getters and two further
 * bool-returning calls, and rlsvar or rlsvarall end the handle's use.
 */
using System.Runtime.InteropServices;
namespace NMSGSV {
    public static class CSecureVar
    {
        /// <summary>
        /// EntryPoint fixes the native symbol, so the binding does not depend on the C# name. Cdecl
        /// must match how the library exports these functions.
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="ctsvar")]
        public static extern long ctsvar( int type );
        /// <summary>
        /// setnvl, getnvl, nvlad and nvlsu carry long values, and the fvl and dvl groups below
        /// repeat the same four shapes for float and double.
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="setnvl")]
        public static extern bool setnvl( long hHandle, long value );
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="getnvl")]
        public static extern long getnvl( long hHandle );
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="nvlad")]
        public static extern bool nvlad( long hHandle, long value );
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="nvlsu")]
        public static extern bool nvlsu( long hHandle, long value );
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="setfvl")]
        public static extern bool setfvl( long hHandle, float value );
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="getfvl")]
        public static extern float getfvl( long hHandle );
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="fvlad")]
        public static extern bool fvlad( long hHandle, float value );
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="fvlsu")]
        public static extern bool fvlsu( long hHandle, float value );
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="setdvl")]
        public static extern bool setdvl( long hHandle, double value );
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="getdvl")]
        public static extern double getdvl( long hHandle );
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="dvlad")]
        public static extern bool dvlad( long hHandle, double value );
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="dvlsu")]
        public static extern bool dvlsu( long hHandle, double value );
        /// <summary>
        /// Takes a single handle, while rlsvarall below takes no argument at all.
        /// </summary>
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="rlsvar")]
        public static extern void rlsvar( long hHandle );
        [DllImport("nmsssa", CallingConvention = CallingConvention.Cdecl, EntryPoint="rlsvarall")]
        public static extern void rlsvarall();
    }
    /// <summary>
    /// S_BYTE starts at 1, so the rest count up from it: S_SHORT is 2, S_INT 3, up to S_UINT64 at
    /// 11. No member has the value 0.
    /// </summary>
    public enum NM_SECUREVAR_TYPE {
        S_BYTE = 1,
        S_SHORT,
        S_INT,
        S_LONG,
        S_INT64,    /* Same as S_LONG */

        S_FLOAT,
        S_DOUBLE,

        S_USHORT,
        S_UINT,
        S_ULONG,
        S_UINT64,   /* Same as S_ULONG */
    };
}
