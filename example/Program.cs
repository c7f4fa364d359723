/*
 * Runs one pass over a terminal session through Functions and prints each call's return code and
 * what it read back. Every call gets fn and a byte array, plus len and pos by reference, so a call
 * can leave results in them for later steps. The position found by the search feeds the field and
 * conversion calls.
 */
using System;
using System.Text;
using Quaberix.DALNOLIN.HLLAPI;

namespace Example
{
    /// <summary>
    /// Connects to session A of the Flex terminal emulator, types into a field, reads it back,
    /// searches the PS, copies it, lists the sessions, converts a position and disconnects.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Functions hllapi = new Functions();
            UInt16 fn = 0, len = 0, pos = 0;
            // Shared by the field copy, the PS copy and the session list, each of which overwrites
            // it.
            byte[] buffer = new byte[8192];

            byte[] session = Encoding.ASCII.GetBytes("A");
            Console.WriteLine("connect A: rc " + hllapi.func1(ref fn, session, ref len, ref pos));

            byte[] keys = Encoding.ASCII.GetBytes("@THELLO");
            len = (UInt16)keys.Length;
            Console.WriteLine("send keys @THELLO: rc " + hllapi.func3(ref fn, keys, ref len, ref pos));

            byte[] target = Encoding.ASCII.GetBytes("HELLO");
            len = (UInt16)target.Length;
            pos = 1;
            UInt16 rc = hllapi.func6(ref fn, target, ref len, ref pos);
            // The search result comes back in len, so keep it before len is reused.
            UInt16 found = len;
            Console.WriteLine("search HELLO: rc " + rc + ", found at " + found);

            byte[] thisField = Encoding.ASCII.GetBytes("T ");
            len = 2;
            pos = found;
            hllapi.func32(ref fn, thisField, ref len, ref pos);
            // Save this before func34, which also gets len by ref; the print below shows exactly
            // this many bytes.
            UInt16 fieldLength = len;
            pos = found;
            rc = hllapi.func34(ref fn, buffer, ref len, ref pos);
            Console.WriteLine("field at " + found + ": rc " + rc + " '" + Encoding.ASCII.GetString(buffer, 0, fieldLength) + "'");

            rc = hllapi.func5(ref fn, buffer, ref len, ref pos);
            // len is taken as a byte count of UTF-16 text, so 3840 bytes would give 1920
            // characters.
            String ps = Encoding.Unicode.GetString(buffer, 0, len);
            Console.WriteLine("copy PS: rc " + rc + ", " + ps.Length + " characters, first row '" + ps.Substring(0, Math.Min(80, ps.Length)).TrimEnd() + "'");

            rc = hllapi.func10(ref fn, buffer, ref len, ref pos);
            // len is taken as the entry count here.
            for (int i = 0; i < len; i++)
            {
                // Each entry is 12 bytes: byte 0 the short name, bytes 1 to 8 the name padded with
                // NULs, bytes 10 and 11 the PS size in machine byte order; entry 2 starts at byte
                // 24 and has its size at 34.
                Console.WriteLine("session " + (char)buffer[i * 12] + " " + Encoding.ASCII.GetString(buffer, i * 12 + 1, 8).TrimEnd('\0')
                    + ", PS size " + BitConverter.ToUInt16(buffer, i * 12 + 10));
            }

            byte[] convert = Encoding.ASCII.GetBytes("AP");
            len = 0;
            pos = found;
            rc = hllapi.func99(ref fn, convert, ref len, ref pos);
            // After the call, len is read as the row and pos as the column.
            Console.WriteLine("convert position " + found + ": rc " + rc + ", row " + len + ", column " + pos);

            Console.WriteLine("disconnect: rc " + hllapi.func2(ref fn, session, ref len, ref pos));
        }
    }
}
