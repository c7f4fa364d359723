using System;

namespace Quaberix.DALNOLIN.HLLAPI
{
    /// <summary>
    /// HLLAPI return codes, with EHLLAPI's documented values.
    /// SESSION_ALREADY_CONNECTED, OIA_UNKNOWN and LIMITATION_NOT_SUPPORTED have no EHLLAPI value:
    /// they take the library's own range, beside INVALID_SHORT_NAME 9998 and INVALID_COMMAND 9999 of Functions.
    /// </summary>
    public enum HLLAPI_RETURN_CODE : ushort
    {
        SUCCESS = 0,
        OIA_SYSTEM_AVAILABLE = 0,
        SESSION_NOT_EXIST = 1,
        INVALID_PARAMETER = 2,
        OIA_NOT_AVAILABLE = 4,
        OIA_APPLICATION_AVAILABLE = 5,
        OIA_MACHINE_TRUNCATED = 6,
        POSITION_NOT_IN_FIELD = 7,
        NOTIFICATION_NOT_SET = 8,
        ERROR_OCCURRED = 9,
        SESSION_IN_USE = 11,
        TARGET_NOT_FOUND = 24,
        TARGET_NOT_FOUND1 = 28,
        SESSION_ALREADY_CONNECTED = 9995,
        OIA_UNKNOWN = 9996,
        LIMITATION_NOT_SUPPORTED = 9997
    }

    public static class RETURNCODE
    {
        /// <summary>
        /// The name of a known return code, "" for any other value
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static String Name(UInt16 code)
        {
            return Enum.GetName(typeof(HLLAPI_RETURN_CODE), code) ?? "";
        }
    }

    /// <summary>
    /// Session parameters: each value is the index of its name in Functions.ParamStr,
    /// or 100 + the index in Functions.ParamStr1 for the ones that carry a value.
    /// </summary>
    public enum SSP_PARAM
    {
        SSP_STRLEN = 0,
        SSP_STREOT = 1,
        SSP_SRCHALL = 2,
        SSP_SRCHFROM = 3,
        SSP_SRCHFRWD = 4,
        SSP_SRCHBKWD = 5,
        SSP_NOATTRB = 6,
        SSP_ATTRB = 7,
        SSP_FPAUSE = 8,
        SSP_IPAUSE = 9,
        SSP_NOQUIET = 10,
        SSP_QUIET = 11,
        SSP_AUTORESET = 12,
        SSP_NORESET = 13,
        SSP_CONLOG = 14,
        SSP_CONPHYS = 15,
        SSP_TROFF = 16,
        SSP_TRON = 17,
        SSP_TWAIT = 18,
        SSP_LWAIT = 19,
        SSP_NWAIT = 20,
        SSP_NOEAB = 21,
        SSP_EAB = 22,
        SSP_NOXLATE = 23,
        SSP_XLATE = 24,
        SSP_NOBLANK = 25,
        SSP_BLANK = 26,
        SSP_OLDOIA = 27,
        SSP_NEWOIA = 28,
        SSP_DISPLAY = 29,
        SSP_NODISPLAY = 30,
        MAX_SSP_STR = 39,
        MAX_SSP_STR1 = 3,
        SSP_EOT = 100,
        SSP_ESCAPE = 101,
        SSP_TIMEOUT = 102
    }

    public enum CONSTELLATION_STRLEN_VALUES : uint { CONSTELLATION_LENGTH_SPEC, CONSTELLATION_NULL_TERM }
    public enum CONSTELLATION_SRCHTYPE_VALUES : uint { CONSTELLATION_SRCHALL_VALUES, CONSTELLATION_SRCHFROM_VALUES }
    public enum CONSTELLATION_SRCHDIR_VALUES : uint { CONSTELLATION_SRCHFRWD_VALUES, CONSTELLATION_SRCHBKWD_VALUES }
    public enum CONSTELLATION_ISATTRB_VALUES : uint { CONSTELLATION_NOATTRB_VALUES, CONSTELLATION_ATTRB_VALUES }
    public enum CONSTELLATION_PAUSETYPE_VALUES : uint { CONSTELLATION_FPAUSE_VALUES, CONSTELLATION_IPAUSE_VALUES }
    public enum CONSTELLATION_ISMSGDISP_VALUES : uint { CONSTELLATION_NOQUIET_VALUES, CONSTELLATION_QUIET_VALUES }
    public enum CONSTELLATION_ISRESET_VALUES : uint { CONSTELLATION_AUTORESET_VALUES, CONSTELLATION_NORESET_VALUES }
    public enum CONSTELLATION_FOCUS_VALUES : uint { CONSTELLATION_CONLOG, CONSTELLATION_CONPHYS }
    public enum CONSTELLATION_TRACE_VALUES : uint { CONSTELLATION_TRACE_OFF, CONSTELLATION_TRACE_ON }
    public enum CONSTELLATION_WAITPARAM : uint { CONSTELLATION_TWAIT_VALUES, CONSTELLATION_LWAIT_VALUES, CONSTELLATION_NWAIT_VALUES }
    public enum CONSTELLATION_ISEAB : uint { CONSTELLATION_NO_EAB, CONSTELLATION_EAB }
    public enum CONSTELLATION_XLATE_VALUES : uint { CONSTELLATION_NOXLATE_VALUES, CONSTELLATION_XLATE_VALUES }
    public enum CONSTELLATION_BLANK_VALUES : uint { CONSTELLATION_NOBLANK_VALUES, CONSTELLATION_BLANK_VALUES }
    public enum CONSTELLATION_OIA_VALUES : uint { CONSTELLATION_OLDOIA_VALUES, CONSTELLATION_NEWOIA_VALUES }
    public enum CONSTELLATION_NODISPLAY_VALUES : uint { CONSTELLATION_DISPLAY_VALUES, CONSTELLATION_NODISPLAY_VALUES }

    /// <summary>
    /// Host notification update types: presentation space (P), OIA (O) or both (B)
    /// </summary>
    public enum HS_NOTI_UPDATE : ushort
    {
        CONSTELLATION_ADD_ON_HLLAPI_HNPC = 1,
        CONSTELLATION_ADD_ON_HLLAPI_HNDC = 2,
        CONSTELLATION_ADD_ON_HLLAPI_HNBC = 3
    }

    /// <summary>
    /// The status word of PWSSTRUCT: a combination of the WINDOWSTATUS constants
    /// </summary>
    [Flags]
    public enum WSFLAGS : ushort
    {
    }
}
