using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Quaberix.DALNOLIN.HLLAPI
{
    /// <summary>
    /// HLLAPI function codes. HLLAPIClientManager sends several of these as decimal strings, for
    /// example "22" for QUERYSESSIONSTATUS, so existing values must not be renumbered. Numbers such
    /// as 16 and 19 have no constant.
    /// </summary>
    public static class FUNCTIONCODE
    {
        /*** Function Codes ***/
        public const ushort OEMFUNCTION = 0;
        public const ushort CONNECTPS = 1;
        public const ushort DISCONNECTPS = 2;
        public const ushort SENDKEY = 3;
        public const ushort WAIT = 4;
        public const ushort COPYPS = 5;
        public const ushort SEARCHPS = 6;
        public const ushort QUERYCURSORLOC = 7;
        public const ushort COPYPSTOSTR = 8;
        public const ushort SETSESSIONPARAMETERS = 9;
        public const ushort QUERYSESSIONS = 10;
        public const ushort RESERVE = 11;
        public const ushort RELEASE = 12;
        public const ushort COPYOIA = 13;
        public const ushort QUERYFIELDATTRIBUTE = 14;
        public const ushort COPYSTRTOPS = 15;
        public const ushort STORAGEMGR = 17;
        public const ushort PAUSE = 18;
        public const ushort QUERYSYSTEM = 20;
        public const ushort RESETSYSTEM = 21;
        public const ushort QUERYSESSIONSTATUS = 22;
        public const ushort STARTHOSTNOTIFICATION = 23;
        public const ushort QUERYHOSTUPDATE = 24;
        public const ushort STOPHOSTNOTIFICATION = 25;
        public const ushort SEARCHFIELD = 30;
        public const ushort FINDFIELDPOSITION = 31;
        public const ushort FINDFIELDLENGTH = 32;
        public const ushort COPYSTRINGTOFIELD = 33;
        public const ushort COPYFIELDTOSTRING = 34;
        public const ushort SETCURSOR = 40;
        public const ushort STARTCLOSEINTERCEPT = 41;
        public const ushort QUERYCLOSEINTERCEPT = 42;
        public const ushort STOPCLOSEINTERCEPT = 43;
        public const ushort STARTKSINTERCEPT = 50;
        public const ushort GETKEY = 51;
        public const ushort POSTINTERCEPTSTATUS = 52;
        public const ushort STOPKSINTERCEPT = 53;
        public const ushort LOCKWINDOWSERVICES = 61;
        public const ushort SENDFILE = 90;
        public const ushort RECEIVEFILE = 91;
        public const ushort CONVERT = 99;
        public const ushort CONNECTWINDOWSERVICES = 101;
        public const ushort DISCONNECTWINDOWSERVICES = 102;
        public const ushort QUERYWINDOWCOORDINATES = 103;
        public const ushort WINDOWSTATUS = 104;
        public const ushort CHANGEPSNAME = 106;
        public const ushort CONNECTSTRFLDS = 120;
        public const ushort DISCONSTRFLDS = 121;
        public const ushort QUERYCOMMBUFSIZ = 122;
        public const ushort ALLOCCOMMBUFF = 123;
        public const ushort FREECOMMBUFF = 124;
        public const ushort GETREQUESTCOMP = 125;
        public const ushort READSTRFLDS = 126;
        public const ushort WRITESTRFLDS = 127;

    }
    public static class STORAGEMANAGER
    {
        /*** Storage Manager Functions ***/
        public const byte WHLL_GETSTORAGE = 1;
        public const byte WHLL_FREESTORAGE = 2;
        public const byte WHLL_FREEALLSTORAGE = 3;
        public const byte WHLL_QUERYFREESTORAGE = 4;
        /*** End Storage Manager Functions ***/
    }
    public static class CONVERTROWCOLUMN
    {
        /*** Convert Functions ***/
        public const char WHLL_CONVERT_POSITION = 'P';
        public const char WHLL_CONVERT_ROW = 'R';
    }
    /// <summary>
    /// One bit per flag, so flags combine with OR; for example WHLL_SIZE | WHLL_MOVE = 0x0003. Bits
    /// 0x0020, 0x0040 and 0x0200 are not assigned.
    /// </summary>
    public static class WINDOWSTATUS
    {
        /*** Window Status Functions ***/
        public const ushort WHLL_NULL = 0x0000;
        public const ushort WHLL_SIZE = 0x0001;
        public const ushort WHLL_MOVE = 0x0002;
        public const ushort WHLL_ZORDER = 0x0004;
        public const ushort WHLL_SHOW = 0x0008;
        public const ushort WHLL_HIDE = 0x0010;
        public const ushort WHLL_ACTIVATE = 0x0080;
        public const ushort WHLL_DEACTIVATE = 0X0100;
        public const ushort WHLL_MINIMIZE = 0x0400;
        public const ushort WHLL_MAXIMIZE = 0x0800;
        public const ushort WHLL_RESTORE = 0x1000;
        /*** End Window Status Functions ***/
    }
    /// <summary>
    /// WHLL_SET shares the name and value 0x01 with CHANGEPSNAME.WHLL_SET, so always qualify these
    /// constants with their class name.
    /// </summary>
    public static class WINDOWSTATUSQUERY
    {
        /*** Window Status Query Functions ***/
        public const byte WHLL_SET = 0x01;
        public const byte WHLL_QUERY = 0x02;
        public const byte WHLL_QUERYEXT = 0x03;
        /*** End Window Status Query Functions ***/
    }
    /// <summary>
    /// 0x0003 is not a single bit, so these are whole selector values rather than combinable flags.
    /// </summary>
    public static class WINDOWSTATUSZORDER
    {
        /*** Window Status Z-order ***/
        public const ushort WHLL_FRONT = 0x0003;
        public const ushort WHLL_BACK = 0X0004;
        /*** End Window Status Z-order ***/
    }

    /// <summary>
    /// Each option has an on bit and an off bit, and all bits differ, so several options combine
    /// with OR; for example WHLL_SSP_ATTRB | WHLL_SSP_QUIET = 0x00200004. Bit 0x00000800 is
    /// unassigned. UInt32 is needed because WHLL_SSP_NEWOIA uses the top bit.
    /// </summary>
    public static class SSP
    {
        /*** Functions for Get Session Parm ***/
        public const UInt32 WHLL_SSP_NEWRET = 0x00000001;                   /*** Updated RETURN CODE Parmaters ***/
        public const UInt32 WHLL_SSP_OLDRET = 0x00000002;                   /*** old RETURN CODE Parmaters  ***/
        public const UInt32 WHLL_SSP_ATTRB = 0x00000004;                    /*** Attribute mode ***/
        public const UInt32 WHLL_SSP_NOATTRB = 0x00000008;                  /*** No attribute mode ***/
        public const UInt32 WHLL_SSP_NWAIT = 0x00000010;                    /*** Standard Wait ***/
        public const UInt32 WHLL_SSP_LWAIT = 0x00000020;                    /*** Standard Wait + Pause ***/
        public const UInt32 WHLL_SSP_TWAIT = 0x00000040;                    /*** Standard Wait + longer Pause ***/
        public const UInt32 WHLL_SSP_EAB = 0x00000080;                      /*** Wait till EAB ***/
        public const UInt32 WHLL_SSP_NOEAB = 0x00000100;                    /*** Don't Wait for EAB ***/
        public const UInt32 WHLL_SSP_AUTORESET = 0x00000200;                /*** Reset key lock on function calls ***/
        public const UInt32 WHLL_SSP_NORESET = 0x00000400;                  /*** Don't Reset key lock ***/
        public const UInt32 WHLL_SSP_SRCHALL = 0x00001000;                  /*** Search entire screen ***/
        public const UInt32 WHLL_SSP_SRCHFROM = 0x00002000;                 /*** Search from current assumed position ***/
        public const UInt32 WHLL_SSP_SRCHFRWD = 0x00004000;                 /*** Search forward from current position ***/
        public const UInt32 WHLL_SSP_SRCHBKWD = 0x00008000;                 /*** Search backwards from current position ***/
        public const UInt32 WHLL_SSP_FPAUSE = 0x00010000;                   /*** Use datastream method and pause times if not idle ***/
        public const UInt32 WHLL_SSP_IPAUSE = 0x00020000;                   /*** Ignore pause times ***/
        public const UInt32 WHLL_SSP_STRLEN = 0x00040000;                   /*** Do not exceed String length ***/
        public const UInt32 WHLL_SSP_STREOT = 0x00080000;                   /*** Stop at End of Text ***/
        public const UInt32 WHLL_SSP_NOQUIET = 0x00100000;                  /*** Include None Display Characters ***/
        public const UInt32 WHLL_SSP_QUIET = 0x00200000;                    /*** Ignore None Display Characters ***/
        public const UInt32 WHLL_SSP_TROFF = 0x00400000;                    /*** Datastream Trace off ***/
        public const UInt32 WHLL_SSP_TRON = 0x00800000;                     /*** Datastream Trace on ***/
        public const UInt32 WHLL_SSP_CONLOG = 0x01000000;                   /*** Log screen convert to file or debugger ***/
        public const UInt32 WHLL_SSP_CONPHYS = 0x02000000;                  /*** Convert Physical Presentation Space ***/
        public const UInt32 WHLL_SSP_NOXLATE = 0x04000000;                  /*** No Translate CODEPAGE to ASCII ***/
        public const UInt32 WHLL_SSP_XLATE = 0x08000000;                    /*** Translate CODEPAGE to ASCII ***/
        public const UInt32 WHLL_SSP_NOBLANK = 0x10000000;                  /*** No Blanks on Return ***/
        public const UInt32 WHLL_SSP_BLANK = 0x20000000;                    /*** Blanks on Return ***/
        public const UInt32 WHLL_SSP_OLDOIA = 0x40000000;                   /*** Return Original OIA Layout  ***/
        public const UInt32 WHLL_SSP_NEWOIA = 0x80000000;                   /*** Return new OIA Layout  ***/
        /*** End Functions for Get Session Parm ***/
    }

    public static class CHANGEPSNAME
    {
        /*** Change Presentation Space Name Functions ***/
        public const byte WHLL_SET = 0x01;
        public const byte WHLL_RESET = 0x02;
        /*** End Change Presentation Space Name Functions ***/
    }

    /// <summary>
    /// With Pack = 1 and the Unicode character set, char marshals as 2 bytes; adding two 1-byte
    /// fields gives 4, which matches Size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ShortName
    {
        public char shortName;      /* Short name used to access a session */
        /// <summary>
        /// GetServiceName treats 1 as in use; any other value counts as free.
        /// </summary>
        public byte used;         /*   or window services state  */
        /// <summary>
        /// A byte limits IDs to 0..255, matching the 256 entries of Workspace.WSID.
        /// </summary>
        public byte wsid;         /* Windows Services ID (owner) */
    }

    /// <summary>
    /// 94 ShortName records of 4 bytes make 376 bytes; adding 256 WSID bytes gives 632, the
    /// declared Size. Changing either SizeConst means changing Size too.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 632, CharSet = CharSet.Unicode, Pack = 1)]
    public struct Workspace
    {
        [MarshalAs(UnmanagedType.ByValArray,
            ArraySubType = UnmanagedType.Struct, SizeConst = 94)]
        public ShortName[] SessionShortNames;   /* Array of 94 ShortNames */

        [MarshalAs(UnmanagedType.ByValArray,
            ArraySubType = UnmanagedType.I1, SizeConst = 256)]
        public byte[] WSID;   /* Windows Services in use */
    }

    /// <summary>
    /// Pack = 1 leaves no padding, so the marshaled layout follows the field order exactly. No
    /// CharSet is given, so ShortName here marshals with the default character set rather than the
    /// Unicode set used by the ShortName struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PWSSTRUCT
    {
        public char ShortName;
        public byte Request;
        public WSFLAGS Status;
        public short X;
        public short Y;
        public short cx;
        public short cy;
        public ushort Order;
        public short reserve;
    }
}
