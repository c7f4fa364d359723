using System;
using System.IO;
using System.Text;
using FlexEmulator;
using Quaberix.DALNOLIN.HLLAPI;
using Xunit;

namespace Quaberix.DALNOLIN.HLLAPI.Tests
{
    /// <summary>
    /// Starts the stand-in for the Flex terminal emulator once for the run
    /// </summary>
    public class EmulatorFixture : IDisposable
    {
        /// <summary>
        /// Start reads sessions.txt from the test output directory, so the file must be copied
        /// there. Stop deletes the map file again when the collection ends.
        /// </summary>
        private Emulator m_emulator = Emulator.Start(Path.Combine(AppContext.BaseDirectory, "sessions.txt"));

        public void Dispose()
        {
            m_emulator.Stop();
        }
    }

    /// <summary>
    /// xUnit builds one EmulatorFixture for every class in the "Emulator" collection and runs those
    /// classes one after another, never in parallel.
    /// </summary>
    [CollectionDefinition("Emulator")]
    public class EmulatorCollection : ICollectionFixture<EmulatorFixture>
    {
    }

    /// <summary>
    /// This matches the funcN methods of Functions, so call() can take any of them as a method
    /// group.
    /// </summary>
    public delegate UInt16 HllapiCall(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4);

    /// <summary>
    /// Calls Functions against the stand-in; positions are 1-based, as HLLAPI's
    /// </summary>
    [Collection("Emulator")]
    public abstract class EmulatorTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts with a fresh Functions,
        /// and Dispose runs after each test.
        /// </summary>
        protected Functions m_hllapi = new Functions();
        protected UInt16 m_fn;

        public void Dispose()
        {
            if (m_hllapi.IsPSConnected)
            {
                UInt16 len = 0, pos = 0;
                m_hllapi.func2(ref m_fn, new byte[1], ref len, ref pos);
            }
        }

        protected static UInt16 connect(Functions hllapi, char cShortName)
        {
            UInt16 fn = 1, len = 0, rc = 0;
            // The short name travels as one byte in param2. The return value is the rc.
            return hllapi.func1(ref fn, new byte[] { (byte)cShortName }, ref len, ref rc);
        }

        /// <summary>Call a function with text in param2 and its length in param3; uLen is param3 after the call</summary>
        protected UInt16 call(HllapiCall func, String strData, UInt16 uPos, out UInt16 uLen)
        {
            // param3 goes in as the byte count of the ASCII text. The called function may change
            // it, and uLen reports the value after the call.
            byte[] data = Encoding.ASCII.GetBytes(strData);
            uLen = (UInt16)data.Length;
            return func(ref m_fn, data, ref uLen, ref uPos);
        }

        /// <summary>func8: iLen characters of the PS from uPos</summary>
        protected String copyPS(UInt16 uPos, int iLen)
        {
            // The reply is decoded as UTF-16, two bytes per character. GetString treats len as a
            // byte count, so the call must leave len at the number of bytes written.
            byte[] data = new byte[iLen * 2];
            UInt16 len = (UInt16)iLen;
            Assert.Equal(0, m_hllapi.func8(ref m_fn, data, ref len, ref uPos));
            return Encoding.Unicode.GetString(data, 0, len);
        }

        /// <summary>func13: the OIA line</summary>
        protected String copyOIA()
        {
            byte[] data = new byte[200];
            UInt16 len = 0, pos = 0;
            Assert.Equal(0, m_hllapi.func13(ref m_fn, data, ref len, ref pos));
            return Encoding.Unicode.GetString(data, 0, len);
        }

        /// <summary>func34: the field at uPos into a buffer of iLen bytes</summary>
        protected String copyField(UInt16 uPos, int iLen, out UInt16 rc)
        {
            // The whole buffer is decoded, so bytes the call leaves unwritten come back as '\0'
            // characters.
            byte[] data = new byte[iLen];
            UInt16 len = (UInt16)iLen;
            rc = m_hllapi.func34(ref m_fn, data, ref len, ref uPos);
            return Encoding.ASCII.GetString(data);
        }
    }
}
