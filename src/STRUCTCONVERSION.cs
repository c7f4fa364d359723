using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Quaberix.DALNOLIN.HLLAPI
{
    /// <summary>
    /// Conversions for the pipes: text and structs travel as hex digits of their bytes,
    /// so that ';' and '=' inside them do not break a request line
    /// </summary>
    public static class STRUCTCONVERSION
    {
        public static String EncodeString(String strParam)
        {
            return Convert.ToHexString(Encoding.UTF8.GetBytes(strParam));
        }

        public static byte[] string2Bytes(String strBytes)
        {
            return Convert.FromHexString(strBytes);
        }

        /// <summary>
        /// Marshal a struct from a buffer at least its size
        /// </summary>
        public static T fromBytes<T>(byte[] bytes) where T : struct
        {
            if (bytes.Length < Marshal.SizeOf<T>())
            {
                throw new ArgumentException("buffer shorter than " + typeof(T).Name);
            }
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                return Marshal.PtrToStructure<T>(handle.AddrOfPinnedObject());
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
