/*
 * Wraps an Int32 in TypeWrapper and reports whether the process or its operating system is 64-bit.
 */
using System;

namespace Datos.WTNT.Util
{
    public class IntWrapper : TypeWrapper<Int32>
    {
        public IntWrapper(Int32 val)
            : base(val)
        {
        }

    }
    public static  class WTSystem
    {

        public static bool Is64Bit()
        {
        int isWow64Process = 0;
        NativeMethods.IsWow64Process(NativeMethods.GetCurrentProcess(), out isWow64Process);
        // A 64-bit process has 8-byte pointers; a 32-bit process on 64-bit Windows has a nonzero
        // WOW64 flag.
        return IntPtr.Size == 8 || isWow64Process!=0;
        }

       
    }
}
