/*
 * Declares two entry points in a native export library, each taking an input path, password, name
 * and ANSI flag as ANSI strings. The buffer variant marshals a caller-allocated byte array in and
 * out for native code to fill.
 */
using System;
using System.Runtime.InteropServices;

namespace PDF_Txt
{
    class EXPFile
    {
        [DllImport("ExportCustomFile.dll")]
        public static extern Int32 NTS_GetFileSize([MarshalAs(UnmanagedType.LPStr)] String szIn, [MarshalAs(UnmanagedType.LPStr)] String szPassword, [MarshalAs(UnmanagedType.LPStr)] String szName, Int32 bAnsi);

        [DllImport("ExportCustomFile.dll")]
        public static extern Int32 NTS_GetFileBuf([MarshalAs(UnmanagedType.LPStr)] String szIn, [MarshalAs(UnmanagedType.LPStr)] String szPassword, [MarshalAs(UnmanagedType.LPStr)] String szName, [In, Out] Byte[] pcBuffer, Int32 bAnsi);
    }
}
