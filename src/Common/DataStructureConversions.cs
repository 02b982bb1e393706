/*
 * Converts a value of T to its unmanaged byte layout and back. Each call gets T's marshalled size,
 * works through a temporary unmanaged buffer of that size, and frees the buffer in finally, even
 * when marshalling throws.
 */
using System;
using System.Runtime.InteropServices;


namespace MessageManagerDataSource.Common
{
    public static class DataStructureConversions<T> where T : new()
    {
        public static int SizeOf()
        {
            return Marshal.SizeOf(typeof(T));
        }

        public static byte[] ToBytes(T s)
        {
            int size = Marshal.SizeOf(typeof(T));

            byte[] buf = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);

            try
            {
                // false because the freshly allocated buffer holds no earlier structure whose
                // contents would need freeing first.
                Marshal.StructureToPtr(s, ptr, false);
                Marshal.Copy(ptr, buf, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }

            return buf;
        }

        public static T ToStructure(byte[] data)
        {
            // data must hold at least SizeOf() bytes or Marshal.Copy throws. Any bytes past that
            // size are ignored.
            int size = Marshal.SizeOf(typeof(T));
            IntPtr buffer = Marshal.AllocHGlobal(size);

            T o;
            try
            {
                // Copy over the structure
                Marshal.Copy(data, 0, buffer, size);
                o = (T)Marshal.PtrToStructure(buffer, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            return o;
        }
    }
}
