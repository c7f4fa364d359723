/*
 * Exercises the presentation-space jobs of Functions against session A, which the constructor
 * connects before every test. The constants are 1-based positions in that session's 24 by 80 PS,
 * and the expected results are traced from them; for example, a field's neighbour starts one
 * attribute position after its last character. Typing goes through sendKeysAt, which places the
 * cursor with func40 before func3 sends keys from it. Field codes, search starts and buffer sizes
 * are passed in param2, param4 and param3, with results read back from param3.
 */
using System;
using System.Reflection;
using System.Text;
using Quaberix.DALNOLIN.HLLAPI;
using Xunit;

namespace Quaberix.DALNOLIN.HLLAPI.Tests
{
    /// <summary>
    /// The presentation space jobs on session A of stubs/FlexEmulator/sessions.txt
    /// </summary>
    public class PresentationSpaceTests : EmulatorTests
    {
        const UInt16 TITLE = 2;             // protected, "FLEX HOST A ..."
        const UInt16 USERID_LABEL = 162;    // protected, "USERID: "
        const UInt16 USERID = 171;          // unprotected, 9 long
        /// <summary>
        /// 192 = 171 + 9 + 1 + 10 + 1: the 9-long user id field, an attribute position, a 10-long
        /// protected field, then PASSWORD's own attribute position.
        /// </summary>
        const UInt16 PASSWORD = 192;        // unprotected, 9 long
        const UInt16 COMMAND = 1855;        // unprotected, 45 long

        const UInt16 SUCCESS = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;
        const UInt16 PROTECTED = (UInt16)HLLAPI_RETURN_CODE.OIA_APPLICATION_AVAILABLE;
        const UInt16 TRUNCATED = (UInt16)HLLAPI_RETURN_CODE.OIA_MACHINE_TRUNCATED;
        const UInt16 OUTSIDE = (UInt16)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD;
        const UInt16 NOT_FOUND = (UInt16)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts connected to A with a new
        /// Functions and its default parameters.
        /// </summary>
        public PresentationSpaceTests()
        {
            Assert.Equal(SUCCESS, connect(m_hllapi, 'A'));
        }

        /// <summary>
        /// The cursor move must succeed first, because func3 types from the cursor; the return
        /// value is func3's code.
        /// </summary>
        private UInt16 sendKeysAt(UInt16 uCursor, String strKeys)
        {
            UInt16 len;
            Assert.Equal(SUCCESS, call(m_hllapi.func40, "", uCursor, out len));
            return call(m_hllapi.func3, strKeys, 0, out len);
        }

        [Fact]
        public void func1_ConnectsOnce_AndNotToAnUnknownSession()
        {
            Assert.True(m_hllapi.IsPSConnected);
            // A second connect on the same Functions is refused, and a separate Functions cannot
            // connect to a session Z that does not exist.
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.SESSION_ALREADY_CONNECTED, connect(m_hllapi, 'A'));
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST, connect(new Functions(), 'Z'));
        }

        [Fact]
        public void func2_Disconnects()
        {
            UInt16 len;
            Assert.Equal(SUCCESS, call(m_hllapi.func2, "A", 0, out len));
            Assert.False(m_hllapi.IsPSConnected);
            // Once disconnected, a cursor query answers SESSION_NOT_EXIST.
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST, call(m_hllapi.func7, "", 0, out len));
        }

        [Fact]
        public void func3_TabsToTheUnprotectedField_AndTypes_ButNotIntoAProtectedOne()
        {
            // @T tabs from the protected title to the next unprotected field, USERID, where JOE is
            // typed; typing X on the title is refused and leaves FLEX in place.
            Assert.Equal(SUCCESS, sendKeysAt(TITLE, "@TJOE"));
            Assert.Equal("JOE", copyPS(USERID, 3));
            Assert.Equal(PROTECTED, sendKeysAt(TITLE, "X"));
            Assert.Equal("FLEX", copyPS(TITLE, 4));
        }

        [Fact]
        public void func3_WithSTREOT_StopsAtTheEotByte()
        {
            UInt16 len;
            // With STREOT set, param3 is passed as 0 and the keys end at the # byte: @T tabs to
            // USERID, AB is typed, CD is not sent, and the cursor stops at 173.
            Assert.Equal(SUCCESS, call(m_hllapi.func9, "STREOT,EOT=#", 0, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func40, "", TITLE, out len));
            byte[] keys = Encoding.ASCII.GetBytes("@TAB#CD");
            UInt16 pos = 0;
            len = 0;
            Assert.Equal(SUCCESS, m_hllapi.func3(ref m_fn, keys, ref len, ref pos));
            Assert.Equal("AB", copyPS(USERID, 2));
            Assert.Equal(SUCCESS, call(m_hllapi.func7, "", 0, out len));
            Assert.Equal(USERID + 2, len);
            // While STREOT is set, a key string without the EOT byte is refused, even though call
            // puts its length in param3.
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER, call(m_hllapi.func3, "CD", 0, out len));
        }

        [Fact]
        public void func4_WaitsWhileEnterHoldsInputInhibited()
        {
            UInt16 len;
            // After Enter, NWAIT makes the wait return PROTECTED at once, while TWAIT makes it
            // wait and return SUCCESS.
            Assert.Equal(SUCCESS, sendKeysAt(USERID, "@E"));
            Assert.Equal(SUCCESS, call(m_hllapi.func9, "NWAIT", 0, out len));
            Assert.Equal(PROTECTED, call(m_hllapi.func4, "", 0, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func9, "TWAIT", 0, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func4, "", 0, out len));
        }

        [Fact]
        public void func5_CopiesTheWholePS()
        {
            Assert.Equal(SUCCESS, sendKeysAt(USERID, "PS5"));
            // The 1920 characters take 2 bytes each, 3840 bytes in all, and that byte count comes
            // back in param3.
            byte[] data = new byte[4000];
            UInt16 len = 0, pos = 0;
            Assert.Equal(SUCCESS, m_hllapi.func5(ref m_fn, data, ref len, ref pos));
            Assert.Equal(24 * 80 * 2, len);
            String ps = Encoding.Unicode.GetString(data, 0, len);
            Assert.StartsWith(" FLEX HOST A", ps);
            // Position 171 is string index 170 because positions are 1-based; the title at
            // position 2 explains the leading blank.
            Assert.Equal("PS5", ps.Substring(USERID - 1, 3));
        }

        [Fact]
        public void func6_FindsText_From_TheGivenPosition()
        {
            UInt16 len;
            // FIND6 is placed at COMMAND, and a search from position 1 reports that position in
            // param3; a search from one position past it finds nothing and reports 0.
            Assert.Equal(SUCCESS, call(m_hllapi.func15, "FIND6", COMMAND, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func6, "FIND6", 1, out len));
            Assert.Equal(COMMAND, len);
            Assert.Equal(NOT_FOUND, call(m_hllapi.func6, "FIND6", COMMAND + 1, out len));
            Assert.Equal(0, len);
        }

        [Fact]
        public void func7_ReportsTheCursorAfterTyping()
        {
            UInt16 len;
            Assert.Equal(SUCCESS, sendKeysAt(USERID, "ABC"));
            Assert.Equal(SUCCESS, call(m_hllapi.func7, "", 0, out len));
            // Three characters typed from 171 leave the cursor at 174.
            Assert.Equal(USERID + 3, len);
        }

        [Fact]
        public void func8_CopiesPartOfThePS()
        {
            Assert.Equal("FLEX HOST", copyPS(TITLE, 9));
            Assert.Equal("USERID: ", copyPS(USERID_LABEL, 8));
        }

        [Fact]
        public void func11_func12_ReserveAndRelease_ShowInTheOIA()
        {
            UInt16 len;
            Assert.Equal(SUCCESS, call(m_hllapi.func11, "", 0, out len));
            // Reserving shows RESERVED in the OIA text, and releasing removes it.
            Assert.Contains("RESERVED", copyOIA());
            Assert.Equal(SUCCESS, call(m_hllapi.func12, "", 0, out len));
            Assert.DoesNotContain("RESERVED", copyOIA());
        }

        [Fact]
        public void func13_CopiesTheOIALine()
        {
            String oia = copyOIA();
            // The OIA line's 80 characters take 160 bytes in UTF-16, which fits copyOIA's 200-byte
            // buffer; an 80-byte buffer is expected to be refused with ERROR_OCCURRED.
            Assert.Equal(80, oia.Length);
            Assert.StartsWith("4A SESSIONA READY", oia);

            byte[] data = new byte[80];
            UInt16 len = 0, pos = 0;
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED, m_hllapi.func13(ref m_fn, data, ref len, ref pos));
        }

        [Fact]
        public void func14_GivesTheFieldAttribute()
        {
            UInt16 len;
            // The attribute comes back in param3: 0xC0 for the unprotected user id and 0xE0 for
            // the protected title; 1921 lies past the last position.
            Assert.Equal(SUCCESS, call(m_hllapi.func14, "", USERID, out len));
            Assert.Equal(0xC0, len);
            Assert.Equal(SUCCESS, call(m_hllapi.func14, "", TITLE, out len));
            Assert.Equal(0xE0, len);
            Assert.Equal(OUTSIDE, call(m_hllapi.func14, "", 24 * 80 + 1, out len));
        }

        [Fact]
        public void func15_CopiesIntoThePS_ButNotOverProtectedPositions()
        {
            UInt16 len;
            // The write over the protected title is refused, and the title keeps FLE.
            Assert.Equal(SUCCESS, call(m_hllapi.func15, "XYZ", PASSWORD, out len));
            Assert.Equal("XYZ", copyPS(PASSWORD, 3));
            Assert.Equal(PROTECTED, call(m_hllapi.func15, "XYZ", TITLE, out len));
            Assert.Equal("FLE", copyPS(TITLE, 3));
        }

        [Fact]
        public void func30_SearchesOnlyTheFieldAtThePosition()
        {
            UInt16 len;
            // NEEDLE is written at COMMAND; a search from COMMAND + 20, still inside that field,
            // finds EDL at COMMAND + 2, so the whole field is searched, not only the part after
            // the start.
            Assert.Equal(SUCCESS, call(m_hllapi.func33, "NEEDLE", COMMAND, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func30, "EDL", COMMAND + 20, out len));
            Assert.Equal(COMMAND + 2, len);
            Assert.Equal(NOT_FOUND, call(m_hllapi.func30, "EDL", USERID, out len));
        }

        [Fact]
        public void func31_FindsFieldPositions_ByCode()
        {
            UInt16 len;
            // NU from the title finds USERID; PP from PASSWORD finds the protected field starting
            // at 181, after USERID's 9 characters and one attribute position; T from inside USERID
            // gives its start; P from the title finds nothing.
            Assert.Equal(SUCCESS, call(m_hllapi.func31, "NU", TITLE, out len));
            Assert.Equal(USERID, len);
            Assert.Equal(SUCCESS, call(m_hllapi.func31, "PP", PASSWORD, out len));
            Assert.Equal(USERID + 9 + 1, len);
            Assert.Equal(SUCCESS, call(m_hllapi.func31, "T ", USERID + 4, out len));
            Assert.Equal(USERID, len);
            Assert.Equal(NOT_FOUND, call(m_hllapi.func31, "P ", TITLE, out len));
        }

        [Fact]
        public void func32_GivesFieldLengths_ByCode()
        {
            UInt16 len;
            // T measures USERID as 9 and N measures the following protected field, 181 to 190, as
            // 10; no unprotected field follows COMMAND.
            Assert.Equal(SUCCESS, call(m_hllapi.func32, "T ", USERID, out len));
            Assert.Equal(9, len);
            Assert.Equal(SUCCESS, call(m_hllapi.func32, "N ", USERID, out len));
            Assert.Equal(10, len);
            Assert.Equal(NOT_FOUND, call(m_hllapi.func32, "NU", COMMAND, out len));
        }

        [Fact]
        public void func31_func32_AFieldOfLength0_Gives28()
        {
            // hllapiB is a second Functions on session B and is disconnected at the end, because
            // Dispose only disconnects m_hllapi; the field at 333 of B gives TARGET_NOT_FOUND1
            // from both jobs.
            Functions hllapiB = new Functions();
            Assert.Equal(SUCCESS, connect(hllapiB, 'B'));
            UInt16 len = 2, pos = 333;
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND1, hllapiB.func31(ref m_fn, Encoding.ASCII.GetBytes("T "), ref len, ref pos));
            len = 2;
            pos = 333;
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND1, hllapiB.func32(ref m_fn, Encoding.ASCII.GetBytes("T "), ref len, ref pos));
            Assert.Equal(0, len);
            hllapiB.func2(ref m_fn, null, ref len, ref pos);
        }

        [Fact]
        public void func33_CopiesIntoTheField_ButNotAProtectedOne_AndTruncates()
        {
            UInt16 rc, len;
            // A copy at USERID + 4 writes from the field's start; ten characters into the 9-long
            // field keep the first nine and answer TRUNCATED.
            Assert.Equal(SUCCESS, call(m_hllapi.func33, "AB", USERID + 4, out len));
            Assert.StartsWith("AB", copyField(USERID, 9, out rc));
            Assert.Equal(TRUNCATED, call(m_hllapi.func33, "0123456789", USERID, out len));
            Assert.Equal("012345678", copyField(USERID, 9, out rc));
            Assert.Equal(PROTECTED, call(m_hllapi.func33, "AB", TITLE, out len));
        }

        [Fact]
        public void func34_CopiesTheField_TruncatedToTheBuffer()
        {
            UInt16 rc;
            // Starting inside the label, the whole 8-character field is copied from its start; a
            // 5-byte buffer keeps USERI and answers TRUNCATED.
            Assert.Equal("USERID: ", copyField(USERID_LABEL + 3, 8, out rc));
            Assert.Equal(SUCCESS, rc);
            Assert.Equal("USERI", copyField(USERID_LABEL, 5, out rc));
            Assert.Equal(TRUNCATED, rc);
        }

        [Fact]
        public void func40_SetsTheCursor_InsideThePS()
        {
            UInt16 len;
            // The cursor set to 500 is read back by func7, and 1921 lies past the 1920 positions.
            Assert.Equal(SUCCESS, call(m_hllapi.func40, "", 500, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func7, "", 0, out len));
            Assert.Equal(500, len);
            Assert.Equal(OUTSIDE, call(m_hllapi.func40, "", 24 * 80 + 1, out len));
        }

        [Theory]
        [InlineData(8), InlineData(14), InlineData(15), InlineData(30), InlineData(31), InlineData(32), InlineData(33), InlineData(34), InlineData(40)]
        public void PositionZero_Gives7(int n)
        {
            // Position 0 goes in param4, and each job listed must answer POSITION_NOT_IN_FIELD
            // when called by reflection.
            object[] args = { (UInt16)0, Encoding.ASCII.GetBytes("T "), (UInt16)2, (UInt16)0 };
            MethodInfo func = typeof(Functions).GetMethod("func" + n);
            Assert.Equal(OUTSIDE, func.Invoke(m_hllapi, args));
        }
    }
}
