/*
 * Exercises the emulator's session-wide and window services through Functions, with xUnit building
 * a fresh instance for each test and EmulatorTests disconnecting it on dispose. Tests that need a
 * session connect to A themselves. Results come back either as the return value or through the ref
 * parameters, which the assertions read after each call. Reservation, notification and window
 * services live in the shared emulator, so the tests that start them also release, stop, reset or
 * end them.
 */
using System;
using System.Text;
using Quaberix.DALNOLIN.HLLAPI;
using Xunit;

namespace Quaberix.DALNOLIN.HLLAPI.Tests
{
    /// <summary>
    /// The jobs of the emulator's service pipe and window services, on the sessions of stubs/FlexEmulator/sessions.txt
    /// </summary>
    public class HostServicesTests : EmulatorTests
    {
        const UInt16 SUCCESS = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;
        /// <summary>
        /// Position 171 of the 80-column PS; func99 below turns it into row 3, column 11.
        /// </summary>
        const UInt16 USERID = 171;

        [Fact]
        public void func10_ListsEverySession()
        {
            // Each entry is a 10-byte name followed by a UInt16 PS size, so B's entry starts at
            // byte 12.
            byte[] data = new byte[48];
            UInt16 len = 0, pos = 0;
            m_hllapi.func10(ref m_fn, data, ref len, ref pos);
            // This job reports its return code through param4 and the session count through
            // param3, not through the return value.
            Assert.Equal(SUCCESS, pos);
            Assert.Equal(2, len);
            Assert.Equal("ASESSIONAD", Encoding.ASCII.GetString(data, 0, 10));
            // 24 rows of 80 columns give a PS size of 1920.
            Assert.Equal(24 * 80, BitConverter.ToUInt16(data, 10));
            Assert.Equal("BSESSIONBD", Encoding.ASCII.GetString(data, 12, 10));
        }

        [Fact]
        public void func22_GivesTheStatusOfTheNamedOrConnectedSession()
        {
            // The first byte names the session to query, and 18 bytes is the length the call
            // accepts, as the 17-byte call below shows.
            byte[] data = new byte[18];
            data[0] = (byte)'B';
            UInt16 len = 18, pos = 0;
            Assert.Equal(SUCCESS, m_hllapi.func22(ref m_fn, data, ref len, ref pos));
            Assert.Equal("BSESSIONBD", Encoding.ASCII.GetString(data, 0, 10));
            // Rows, columns and a further value follow as UInt16s at byte offsets 11, 13 and 15.
            Assert.Equal(24, BitConverter.ToUInt16(data, 11));
            Assert.Equal(80, BitConverter.ToUInt16(data, 13));
            Assert.Equal(273, BitConverter.ToUInt16(data, 15));

            Assert.Equal(SUCCESS, connect(m_hllapi, 'A'));
            // A zeroed buffer names no session, so the status of the connected session A is given
            // instead.
            data = new byte[18];
            Assert.Equal(SUCCESS, m_hllapi.func22(ref m_fn, data, ref len, ref pos));
            Assert.Equal("ASESSIONA", Encoding.ASCII.GetString(data, 0, 9));
            Assert.Equal(37, BitConverter.ToUInt16(data, 15));

            // A buffer one byte short of the record is refused with INVALID_PARAMETER.
            len = 17;
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER, m_hllapi.func22(ref m_fn, new byte[17], ref len, ref pos));
        }

        [Fact]
        public void func23_func24_func25_ReportWhatChangedSinceTheLastQuery_UntilStopped()
        {
            UInt16 len;
            Assert.Equal(SUCCESS, connect(m_hllapi, 'A'));
            // X is refused as the event letter, and a query made before any start answers
            // NOTIFICATION_NOT_SET.
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER, call(m_hllapi.func23, "AX", 0, out len));
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.NOTIFICATION_NOT_SET, call(m_hllapi.func24, "A", 0, out len));

            // With P, a PS write through func15 makes the next query answer 22 and the query after
            // it SUCCESS again, so each change is reported once.
            Assert.Equal(SUCCESS, call(m_hllapi.func23, "AP", 0, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func24, "A", 0, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func15, "N", USERID, out len));
            Assert.Equal(22, call(m_hllapi.func24, "A", 0, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func24, "A", 0, out len));

            // After restarting with O, the PS write goes unreported while a reservation makes the
            // query answer 21; func12 then releases the session.
            Assert.Equal(SUCCESS, call(m_hllapi.func23, "AO", 0, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func15, "O", USERID, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func24, "A", 0, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func11, "", 0, out len));
            Assert.Equal(21, call(m_hllapi.func24, "A", 0, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func12, "", 0, out len));

            // Once notification is stopped, both a query and a second stop answer
            // NOTIFICATION_NOT_SET.
            Assert.Equal(SUCCESS, call(m_hllapi.func25, "A", 0, out len));
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.NOTIFICATION_NOT_SET, call(m_hllapi.func24, "A", 0, out len));
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.NOTIFICATION_NOT_SET, call(m_hllapi.func25, "A", 0, out len));
        }

        [Fact]
        public void func21_ClosesThePipes_ClearsNotificationAndReservation_AndResetsParameters()
        {
            UInt16 len;
            Assert.Equal(SUCCESS, connect(m_hllapi, 'A'));
            // Sets three kinds of state for the reset to clear: STREOT with # as the EOT byte, a
            // reservation, and notification started with AB.
            Assert.Equal(SUCCESS, call(m_hllapi.func9, "STREOT,EOT=#", 0, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func11, "", 0, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func23, "AB", 0, out len));

            Assert.Equal(SUCCESS, call(m_hllapi.func21, "", 0, out len));
            Assert.False(m_hllapi.IsPSConnected);
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.NOTIFICATION_NOT_SET, call(m_hllapi.func24, "A", 0, out len));

            // After reconnecting, the OIA shows no reservation, and typing R# stores both
            // characters, so # no longer ends the keys.
            Assert.Equal(SUCCESS, connect(m_hllapi, 'A'));
            Assert.DoesNotContain("RESERVED", copyOIA());
            Assert.Equal(SUCCESS, call(m_hllapi.func40, "", USERID, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func3, "R#", 0, out len));
            Assert.Equal("R#", copyPS(USERID, 2));
        }

        [Fact]
        public void func99_ConvertsBetweenPositionAndRowColumn()
        {
            // With row 0, col carries a position in: 171 becomes row (171 - 1) / 80 + 1 = 3 and
            // column (171 - 1) % 80 + 1 = 11.
            UInt16 row = 0, col = USERID;
            Assert.Equal(SUCCESS, m_hllapi.func99(ref m_fn, Encoding.ASCII.GetBytes("AP"), ref row, ref col));
            Assert.Equal(3, row);
            Assert.Equal(11, col);

            // BR goes the other way: row 24, column 80 gives position 1920, returned in col.
            row = 24;
            col = 80;
            Assert.Equal(SUCCESS, m_hllapi.func99(ref m_fn, Encoding.ASCII.GetBytes("BR"), ref row, ref col));
            Assert.Equal(24 * 80, col);

            // 1921 lies past the 1920 positions and is refused; a blank session letter gives 9998
            // and the letter X gives 9999.
            col = 24 * 80 + 1;
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD, m_hllapi.func99(ref m_fn, Encoding.ASCII.GetBytes("AP"), ref row, ref col));
            Assert.Equal(9998, m_hllapi.func99(ref m_fn, Encoding.ASCII.GetBytes(" P"), ref row, ref col));
            Assert.Equal(9999, m_hllapi.func99(ref m_fn, Encoding.ASCII.GetBytes("AX"), ref row, ref col));
        }

        /// <summary>
        /// Builds the 16-byte record for session A: request at byte 1, status at 2, then x, y, cx
        /// and cy at 4, 6, 8 and 10 in machine byte order; bytes 12 to 15 stay zero.
        /// </summary>
        private static byte[] pws(byte request, UInt16 status, short x, short y, short cx, short cy)
        {
            byte[] data = new byte[16];
            data[0] = (byte)'A';
            data[1] = request;
            BitConverter.GetBytes(status).CopyTo(data, 2);
            BitConverter.GetBytes(x).CopyTo(data, 4);
            BitConverter.GetBytes(y).CopyTo(data, 6);
            BitConverter.GetBytes(cx).CopyTo(data, 8);
            BitConverter.GetBytes(cy).CopyTo(data, 10);
            return data;
        }

        private UInt16 windowStatus(byte[] data)
        {
            // The record length goes in param3, and a query writes its answer back into the same
            // array.
            UInt16 len = (UInt16)data.Length, pos = 0;
            return m_hllapi.func104(ref m_fn, data, ref len, ref pos);
        }

        [Fact]
        public void func101_func104_func102_SetAndQueryTheWindow()
        {
            UInt16 len;
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST, call(m_hllapi.func101, "Z", 0, out len));
            Assert.Equal(SUCCESS, call(m_hllapi.func101, "A", 0, out len));

            UInt16 sizeMoveMaximize = WINDOWSTATUS.WHLL_SIZE | WINDOWSTATUS.WHLL_MOVE | WINDOWSTATUS.WHLL_MAXIMIZE;
            // The second set names only HIDE with a zero rectangle, yet the query shows HIDE with
            // MAXIMIZE and the rectangle 10, 20, 300, 200 kept from the first set.
            Assert.Equal(SUCCESS, windowStatus(pws(WINDOWSTATUSQUERY.WHLL_SET, sizeMoveMaximize, 10, 20, 300, 200)));
            Assert.Equal(SUCCESS, windowStatus(pws(WINDOWSTATUSQUERY.WHLL_SET, WINDOWSTATUS.WHLL_HIDE, 0, 0, 0, 0)));
            byte[] data = pws(WINDOWSTATUSQUERY.WHLL_QUERY, 0, 0, 0, 0, 0);
            Assert.Equal(SUCCESS, windowStatus(data));
            Assert.Equal(pws(WINDOWSTATUSQUERY.WHLL_QUERY, WINDOWSTATUS.WHLL_HIDE | WINDOWSTATUS.WHLL_MAXIMIZE, 10, 20, 300, 200), data);

            // After func102 ends window services, a query on A answers SESSION_NOT_EXIST.
            Assert.Equal(SUCCESS, call(m_hllapi.func102, "A", 0, out len));
            Assert.Equal((UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST, windowStatus(pws(WINDOWSTATUSQUERY.WHLL_QUERY, 0, 0, 0, 0, 0)));
        }
    }
}
