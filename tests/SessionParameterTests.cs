/*
 * Calls Functions with no session connected, so no emulator is needed: parameter setting through
 * func9, the record from func20, and the answer of each presentation-space job when nothing is
 * connected. The assembly attribute turns off parallel runs for the whole test assembly, so the
 * tests that share one emulator also run one at a time.
 */
using System;
using System.Reflection;
using System.Text;
using Quaberix.DALNOLIN.HLLAPI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaberix.DALNOLIN.HLLAPI.Tests
{
    /// <summary>
    /// The jobs that need no emulator: session parameters, query system, and no session connected
    /// </summary>
    public class SessionParameterTests
    {
        private Functions m_hllapi = new Functions();
        private UInt16 m_fn;

        /// <summary>
        /// param3 carries the string length in and the number of parameters taken out.
        /// </summary>
        private UInt16 setParameters(String strParams, out UInt16 uCount)
        {
            byte[] data = Encoding.ASCII.GetBytes(strParams);
            uCount = (UInt16)data.Length;
            UInt16 rc = 0;
            return m_hllapi.func9(ref m_fn, data, ref uCount, ref rc);
        }

        [Fact]
        public void func9_SetsAndCountsParameters()
        {
            UInt16 uCount;
            // Commas and spaces both separate names, so four are counted.
            Assert.Equal(0, setParameters("STREOT,EOT=#,TWAIT SRCHFROM", out uCount));
            Assert.Equal(4, uCount);
        }

        [Fact]
        public void func9_RejectsUnknownNamesAndLongEot()
        {
            UInt16 uCount;
            // An unknown name gives 2 wherever it stands, and the known name is still counted; a
            // two-byte EOT and an empty string are refused as well.
            Assert.Equal(2, setParameters("NWAIT,NOSUCH", out uCount));
            Assert.Equal(1, uCount);
            Assert.Equal(2, setParameters("NOSUCH,NWAIT", out uCount));
            Assert.Equal(1, uCount);
            Assert.Equal(2, setParameters("EOT=##", out uCount));
            Assert.Equal(0, uCount);
            Assert.Equal(2, setParameters("", out uCount));
        }

        [Fact]
        public void func20_FillsTheSampleRecord()
        {
            byte[] data = new byte[35];
            // Prefilling with 0xFF shows that all 35 bytes are written: 18 bytes of text, then
            // zeros.
            Array.Fill(data, (byte)0xFF);
            UInt16 len = 0, rc = 0;
            Assert.Equal(0, m_hllapi.func20(ref m_fn, data, ref len, ref rc));
            Assert.Equal("123456789   US0001", Encoding.ASCII.GetString(data, 0, 18));
            Assert.All(data[18..], b => Assert.Equal(0, b));
        }

        [Theory]
        [InlineData(3), InlineData(4), InlineData(5), InlineData(6), InlineData(7), InlineData(8), InlineData(11), InlineData(12)]
        [InlineData(13), InlineData(14), InlineData(15), InlineData(30), InlineData(31), InlineData(32), InlineData(33), InlineData(34), InlineData(40)]
        public void PresentationSpaceJobs_WithoutConnection_Answer1(int n)
        {
            // Each job answers SESSION_NOT_EXIST both as its return value and in param4, which
            // reflection copies back into args[3].
            object[] args = { (UInt16)0, Encoding.ASCII.GetBytes("T ABC"), (UInt16)2, (UInt16)5 };
            MethodInfo func = typeof(Functions).GetMethod("func" + n);
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST, func.Invoke(m_hllapi, args));
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST, args[3]);
        }
    }
}
