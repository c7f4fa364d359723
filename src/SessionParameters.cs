/*
 * Holds one field per session parameter. Every enum used here starts at 0, so each numeric field
 * begins at 0, the first setting of its group, whether or not it has an initializer.
 */
using System;

namespace Quaberix.DALNOLIN.HLLAPI
{
    /// <summary>
    /// Session parameters set by func9, holding EHLLAPI's defaults when made
    /// </summary>
    public class SessionParameters
    {
        public UInt32 lStrLength = (UInt32)CONSTELLATION_STRLEN_VALUES.CONSTELLATION_LENGTH_SPEC;
        public UInt32 lSrchType = (UInt32)CONSTELLATION_SRCHTYPE_VALUES.CONSTELLATION_SRCHALL_VALUES;
        public UInt32 lSrchDirection = (UInt32)CONSTELLATION_SRCHDIR_VALUES.CONSTELLATION_SRCHFRWD_VALUES;
        public UInt32 lIsAttrb = (UInt32)CONSTELLATION_ISATTRB_VALUES.CONSTELLATION_NOATTRB_VALUES;
        public UInt32 lPauseType = (UInt32)CONSTELLATION_PAUSETYPE_VALUES.CONSTELLATION_FPAUSE_VALUES;
        public UInt32 lIsMsgDisp = (UInt32)CONSTELLATION_ISMSGDISP_VALUES.CONSTELLATION_NOQUIET_VALUES;
        public UInt32 lIsReset = (UInt32)CONSTELLATION_ISRESET_VALUES.CONSTELLATION_AUTORESET_VALUES;
        /// <summary>
        /// This field has no initializer but still starts at 0, the same value as
        /// CONSTELLATION_CONLOG.
        /// </summary>
        public UInt32 lFocus;
        public UInt32 lIsTraceOn;
        /// <summary>
        /// There are three settings: 0 TWAIT, 1 LWAIT, 2 NWAIT.
        /// </summary>
        public UInt32 lWaitParam = (UInt32)CONSTELLATION_WAITPARAM.CONSTELLATION_TWAIT_VALUES;
        public UInt32 lIsEAB = (UInt32)CONSTELLATION_ISEAB.CONSTELLATION_NO_EAB;
        public UInt32 lIsXlate = (UInt32)CONSTELLATION_XLATE_VALUES.CONSTELLATION_NOXLATE_VALUES;
        public UInt32 lBlank;
        public UInt32 lOIAImage;
        public UInt32 lNoDisplay;
        public Byte cEot = 0;
        public Char cEscape = '@';
        /// <summary>
        /// cTimeout starts at '\0' and wTimeout at 0, the type defaults.
        /// </summary>
        public Char cTimeout;
        public UInt16 wTimeout;
    }
}
