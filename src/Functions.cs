/*
 * Implements numbered HLLAPI-style entry points that reach host sessions over named pipes. Every
 * public function takes a ref UInt16, a byte buffer and two more ref UInt16 values; the last
 * usually receives the return code, which is also returned as the method value. Many functions
 * need the presentation-space pipe that func1 opens and func2 closes. They check IsPSConnected,
 * send a request through FunctionHelper or HLLAPIClientManager by blocking on
 * Task.Run(...).Result, and turn the text reply into a return code and output bytes, using
 * processGeneralErrorResponse for "error=" replies and func_CheckOIASTATUS for OIA flags. func9
 * fills the shared SessionParameters that func3 and func4 read, func23, func24 and func25 keep a
 * local list of host-notification registrations, and func101, func102 and func104 work on separate
 * window-service pipes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO.Pipes;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;


namespace Quaberix.DALNOLIN.HLLAPI
{
    /// <summary>
    /// One instance holds a single presentation-space connection in m_psClient, along with the
    /// session parameters and the notification registry. All methods share these fields with no
    /// locking. Every public method is synchronous: each pipe request is run on the thread pool and
    /// awaited by blocking on its Result.
    /// </summary>
    public sealed class Functions
    {
        /// <summary>
        /// Sizes the per-session arrays acNotifySessionFlag, hConnectedWinHandle and
        /// hInterceptedWinHandle, one slot per possible session.
        /// </summary>
        const int MAX_SESSION = 56;
        /// <summary>
        /// Upper bound on the keystroke string in func3. An explicit length in param3 must be
        /// between 1 and 255, and the end-of-text scan looks at no more than the first 255 bytes of
        /// the buffer.
        /// </summary>
        const int MAX_KEY_LEN = 255;
        /// <summary>
        /// Size of one record that func10 writes into its output buffer. Byte 0 holds the short
        /// name, bytes 1-8 the long name padded with zeros, byte 9 the presentation type character,
        /// and bytes 10-11 the size as a UInt16 in BitConverter byte order. Record s starts at
        /// offset 12*s, so n records need 12*n bytes.
        /// </summary>
        const int SESSION_LIST_ENTRY_LEN = 12;
        /// <summary>
        /// Exact length that func22 requires for both its buffer and param3. processResponse_func22
        /// fills bytes 0-16 with the short name, the 8-byte long name, the type, the CH low byte,
        /// then RO, CO and HP as byte pairs. Byte 17 keeps whatever the caller put there.
        /// </summary>
        const int SESSION_STATUS_LEN = 18;

        /// <summary>
        /// Update codes used by func24 to filter the notification reply. 23 passes both the P-mode
        /// and the O-mode test, so it is reported as 22 in mode P and as 21 in mode O. In mode B
        /// the raw value is returned.
        /// </summary>
        const UInt16 OIA_UPDATED = 21;
        const UInt16 PS_UPDATED = 22;
        const UInt16 PS_AND_OIA_UPDATED = 23;
        /// <summary>
        /// Returned directly by func99, outside the HLLAPI_RETURN_CODE enum. 9998 means param2[0]
        /// is a space or zero, and 9999 means param2[1] is neither 'P' nor 'R'.
        /// </summary>
        const UInt16 INVALID_SHORT_NAME = 9998;
        const UInt16 INVALID_COMMAND = 9999;

        /// <summary>
        /// cstr_Error is compared, ignoring case, against the whole reply and marks a failure with
        /// no code. cstr_Error_from_Server is a case-insensitive prefix for replies that carry a
        /// numeric code after the '='.
        /// </summary>
        const string cstr_Error = "error";
        const string cstr_Error_from_Server = "error=";
        /// <summary>
        /// This is a regular C# literal with escaped backslashes, so the separator is the four
        /// characters backslash, r, backslash, n, not a CR LF pair. Service replies must put that
        /// literal text between records for the split to find them.
        /// </summary>
        const string strDataSeperator = "\\r\\n";
        /// <summary>
        /// Within a record, attributes are separated by ';' and each one is key=value. The keys
        /// below are matched with case-insensitive StartsWith, so the order of the else-if tests
        /// decides which branch a key takes.
        /// </summary>
        const string strAttriSeperator = ";";
        const string strAttri_ShortName = "SN";
        const string strAttri_LongName = "LN";
        const string strAttriParas_Presentation = "ST";
        const string strAttriParas_Size = "SZ";
        const string strAttriParas_CH = "CH";
        const string strAttriParas_RO = "RO";
        const string strAttriParas_CO = "CO";
        const string strAttriParas_HP = "HP";

        /// <summary>
        /// Command names sent to the pipe servers. The OIA query is used by func1 and
        /// getInputinhibited, CMD_QUERY_SESSIONS by func10, CMD_PIPE_CONNECTION_STATUS by func21
        /// and CMD_SESSION_STATUS by func22. The two notification commands are used by func23 and
        /// func24, and CMD_QUERY_PS by func99.
        /// </summary>
        const string CMD_GET_OIA_STATUS = "GetOIASTATUS";
        const string CMD_QUERY_SESSIONS = "FQS";
        const string CMD_PIPE_CONNECTION_STATUS = "FRS";
        const string CMD_SESSION_STATUS = "FSS";
        const string CMD_START_NOTIFICATION = "FSTRNOTI";
        const string CMD_QUERY_NOTIFICATION = "FQURNOTI";
        const string CMD_QUERY_PS = "F99";

        /// <summary>
        /// Registry of pipe clients, looked up by a kind string ("PS" or "WS") and a one-character
        /// short name. It also sends the broadcast requests (QueryAllPipeServices) and the
        /// per-session requests (QueryPipeServer) that do not go through a held client.
        /// </summary>
        private HLLAPIClientManager m_hllapiClientManager;
        private Dictionary<string, PipeClient> m_WSConnectionDictionary = new Dictionary<string, PipeClient>();
        private String m_strPSConnectedSesShortName = "";
        /// <summary>
        /// Sends the individual screen requests over a pipe stream passed in on each call and
        /// returns the raw reply. These requests cover keys, copy, search, cursor, fields, reserve
        /// and release.
        /// </summary>
        private FunctionHelper m_functionHelper;

        /// <summary>
        /// Session parameters written by func9 through SetParameters and replaced with defaults by
        /// func21. func3 reads the string-length mode and the end-of-text byte from it, and func4
        /// reads the wait mode.
        /// </summary>
        private SessionParameters m_ssp;

        private bool m_bPSConnected;
        /// <summary>
        /// The presentation-space pipe created by func1. Every PS function sends through its
        /// ClientPipeStream. func2 removes it from the registry and sets it back to null.
        /// </summary>
        private PipeClient m_psClient;
        /// <summary>
        /// Reads the live pipe rather than m_bPSConnected. It is true only when a client exists and
        /// its IsConnected is true; otherwise the PS functions answer SESSION_NOT_EXIST.
        /// </summary>
        public bool IsPSConnected
        {
            get
            {
                if (m_psClient != null && m_psClient.IsConnected)
                {
                    return true;
                }
                return false;
            }
        }

        #region HLLAPIFunction

        IntPtr hNotifySesWnd = IntPtr.Zero;
        byte[] acNotifySessionFlag = new byte[MAX_SESSION]; // we can keep host notification session flag here
        IntPtr[] hConnectedWinHandle = new IntPtr[MAX_SESSION]; // Connected Win32 session window handle. This is need for future version
        IntPtr[] hInterceptedWinHandle = new IntPtr[MAX_SESSION]; // Intercepted Win32 session window handle. This is need for future version

        /// <summary>
        /// Host-notification state. func23 sets uNotifyUpdateType from the requested mode, and
        /// func21 resets all four fields to zero.
        /// </summary>
        UInt16 uStartHostNotify;
        Byte cNotifySesShortName = 0;
        Byte cNotifySesType = 0;
        UInt16 uNotifyUpdateType = 0;

        /// <summary>
        /// Host-notification registrations, each a copy of the param2 buffer that func23 received.
        /// Byte 0 is the session short name and byte 1 the mode P, O or B. func23 keeps one entry
        /// per short name, func24 reads the mode back, func25 removes an entry and func21 clears
        /// the list.
        /// </summary>
        System.Collections.Generic.List<byte[]>
           m_lstHostNotification = new List<byte[]>();

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public Functions()
        {
            //initial connect
            m_hllapiClientManager = new HLLAPIClientManager();
            // m_psClient stays null until func1 creates a client. Until then IsPSConnected is
            // false, and every PS function returns SESSION_NOT_EXIST.
            m_functionHelper = new FunctionHelper();

            m_ssp = new SessionParameters();

        }

        /// <summary>
        /// parse the error response from server and return a ushort return code
        /// </summary>
        /// <param name="strErrorFromServer"></param>
        /// <returns></returns>
        private UInt16 getReturnCode(string strErrorFromServer)
        {
            // Parses a server error of the form "error=N", so "error=12" yields 12. Null, empty
            // text or text without '=' yields 0, which func99 treats as having no error code. A
            // non-numeric or out-of-range N makes UInt16.Parse throw to the caller.
            if (!String.IsNullOrEmpty(strErrorFromServer))
            {
                string[] strTmp = strErrorFromServer.Split('=');
                if (strTmp.Length > 1)
                {
                    return UInt16.Parse(strTmp[1]);
                }
            }
            return 0;
        }

        /// <summary>
        /// parse return parameter value and parameter name
        /// </summary>
        /// <param name="strParamValuePair"></param>
        /// <returns></returns>
        private string getValue(string strParamValuePair)
        {
            // Returns the text between the first and second '='. For example, "EOT=@" gives "@"
            // and "TIMEOUT=5" gives "5". SetParameters uses it to check that exactly one value
            // character follows a name, and func99 uses it to read the row and column numbers.
            string[] strTmp = strParamValuePair.Split('=');
            if (strTmp.Length != 0)
            {
                return strTmp[1];
            }
            return "";

        }

        /// <summary>
        /// Asks the given pipe for its OIA flag and returns it as an int. It returns -1 when the
        /// reply is empty or when the request or int.Parse throws. Callers treat a negative value
        /// as no answer and pass any other value to func_CheckOIASTATUS.
        /// </summary>
        private int getInputinhibited(NamedPipeClientStream pipeClientStream)
        {
            int iFlag = -1;
            try
            {
                // Running the async request on the thread pool and blocking on Result keeps this
                // method synchronous. A failure surfaces as an exception, which the catch turns
                // into -1.
                string strRespFromPS = Task.Run<string>(async () =>
                     await HLLAPIClientManager.SendRequest2Pipe(pipeClientStream, CMD_GET_OIA_STATUS, "")).Result;

                if (!String.IsNullOrEmpty(strRespFromPS))
                {
                    iFlag = int.Parse(strRespFromPS);
                }

            }
            catch (Exception e)
            {
                return iFlag;
            }

            return iFlag;
        }

        /// <summary>
        /// Return OIA status according to input flag from the presentation space
        /// </summary>
        /// <param name="xFlag"></param>
        /// <returns></returns>
        private UInt16 func_CheckOIASTATUS(int xFlag)
        {
            // Maps the pipe's OIA flag to a return code. Flags -1, 2, 3 and 4 give
            // OIA_NOT_AVAILABLE, 1 gives OIA_UNKNOWN and 5 gives OIA_APPLICATION_AVAILABLE. 0 and
            // any unlisted value give OIA_SYSTEM_AVAILABLE, so a flag of 7 is reported the same
            // way as 0.
            UInt16 rc = 0;
            if (xFlag == -1)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.OIA_NOT_AVAILABLE;
            }
            else if (xFlag == 0)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.OIA_SYSTEM_AVAILABLE;
            }
            else if (xFlag == 1)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.OIA_UNKNOWN;
            }
            else if (xFlag == 2)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.OIA_NOT_AVAILABLE;
            }
            else if (xFlag == 3)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.OIA_NOT_AVAILABLE;
            }
            else if (xFlag == 4)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.OIA_NOT_AVAILABLE;
            }
            else if (xFlag == 5)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.OIA_APPLICATION_AVAILABLE;
            }
            else
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.OIA_SYSTEM_AVAILABLE;
            }

            return rc;
        }

        /// <summary>
        /// 
        /// fConnect
        /// 
        /// 
        /// Purpose: Connect to the presentation space named by the short name in param2[0]
        ///          and return the Operator Information Area (OIA) status of the system.
        /// 
        /// Output: rc - return code placed in param4 and as function value
        /// 
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func1(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Starts as ERROR_OCCURRED so that any path not setting it reports failure. Only
            // param2[0] is read, as the short name; Convert.ToChar maps the byte straight to a
            // char, so 65 gives 'A'. param1 and param3 are not used.
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
            Char cShortName = Convert.ToChar(param2[0]);

            // Only one presentation space can be connected per instance. A second connect
            // therefore fails before any pipe work, even for a different short name; func2 must
            // run first.
            if (this.IsPSConnected)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_ALREADY_CONNECTED;
                param4 = rc;
                return rc;
            }

            try
            {
                // A registered PS client for this short name that is still connected means another
                // connection holds the session, giving SESSION_IN_USE. A registered client that is
                // no longer connected is removed so that addPipeClient can register a fresh one.
                PipeClient pipeClient = m_hllapiClientManager.getExisting("PS", cShortName.ToString());
                if (pipeClient != null && pipeClient.IsConnected)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_IN_USE;
                    param4 = rc;
                    return rc;
                }
                else if (pipeClient != null && !pipeClient.IsConnected)
                {
                    m_hllapiClientManager.removePipeClient(pipeClient);
                    pipeClient = null;
                }

                // If addPipeClient returns null, or a client that already reports connected, the
                // result is SESSION_NOT_EXIST. Only a client that is not yet connected goes on to
                // startClientPipe, and a false result from that gives ERROR_OCCURRED.
                Task<PipeClient> task1 = Task.Run<PipeClient>(async
                    () => await m_hllapiClientManager.addPipeClient("PS", cShortName.ToString()));
                m_psClient = task1.Result;


                if (m_psClient != null && !m_psClient.IsConnected)
                {
                    Task<bool> task3 = Task.Run<bool>(async
                         () => await m_psClient.startClientPipe());
                    if (task3.Result)
                    {
                        m_bPSConnected = true;
                    }
                    else
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        param4 = rc;
                        return rc;
                    }
                }
                else
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
                    param4 = rc;
                    return rc;
                }
            }
            catch (Exception e)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                param4 = rc;
                return rc;
            }



            try
            {
                // With the pipe open, the OIA flag is fetched and mapped, so a successful connect
                // returns an OIA status code rather than plain SUCCESS. An empty reply gives
                // ERROR_OCCURRED, and so does a non-numeric one, because int.Parse throws into the
                // catch.
                Task<String> task2 = Task.Run<String>(async () =>
                     await HLLAPIClientManager.SendRequest2Pipe(m_psClient.ClientPipeStream, CMD_GET_OIA_STATUS, ""));

                String strRespFromPS = task2.Result;
                if (!String.IsNullOrEmpty(strRespFromPS))
                {
                    int iRespFlag = int.Parse(strRespFromPS);
                    rc = func_CheckOIASTATUS(iRespFlag);
                }
                else
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }

            }
            catch (Exception e)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
            }

            // param4 mirrors the function value on every path of func1, including the early
            // returns.
            param4 = rc;
            return rc;


        }


        /// <summary>
        /// fDisconnect - new for version 1.0.1.3
        /// 
        /// Purpose: Disconnect from the presentation session.
        /// 
        /// Output: rc - return code placed in param4 and as function value
        /// 
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func2(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Disconnects the presentation-space pipe. The finally block always removes the client
            // from the registry and clears m_psClient, so afterwards IsPSConnected is false and
            // func1 can connect again, even if the disconnect threw.
            UInt16 rc = 0;
            try
            {
                // Wait blocks until the disconnect completes. The bool it produces is not
                // inspected, so only an exception makes the return code ERROR_OCCURRED.
                Task<bool> task2 = Task.Run<bool>(async () =>
                     await m_psClient.disconnectClientPipe());
                task2.Wait();

            }
            catch (Exception e)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
            }
            finally
            {
                m_hllapiClientManager.removePipeClient(m_psClient);
                m_bPSConnected = false;
                m_psClient = null;
            }
            param4 = rc;
            return rc;
        }

        /// <summary>
        /// Send key strokes to host session display space
        /// 
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func3(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;

            if (this.IsPSConnected)
            {

                UInt16 uTmpLen = 0;
                // The key length comes from func9's STRLEN/STREOT setting. In length mode param3
                // must be 1 to 255; in end-of-text mode the first byte equal to m_ssp.cEot ends
                // the string, so with cEot '@' the bytes "ENTER@" give a length of 5. These early
                // INVALID_PARAMETER returns do not write param4.
                if (m_ssp.lStrLength != (UInt32)CONSTELLATION_STRLEN_VALUES.CONSTELLATION_NULL_TERM)
                {
                    uTmpLen = param3;
                    if (uTmpLen > MAX_KEY_LEN || uTmpLen <= 0)
                    {
                        return (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;
                    }
                }
                else
                {
                    bool found = false;


                    // The scan stops at 255 bytes or at the end of the buffer, whichever comes
                    // first. An end-of-text byte at index 0 gives an empty key string that is
                    // still sent, and finding none gives INVALID_PARAMETER.
                    for (int i = 0; i < MAX_KEY_LEN && i < param2.Length; i++)
                    {
                        if (param2[i] == m_ssp.cEot)
                        {
                            uTmpLen = (UInt16)i;
                            found = true;
                            break;
                        }
                    }
                    if (found == false)
                    {
                        return (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;
                    }
                }

                // The copy is one byte longer than the key text, leaving a trailing zero, but only
                // the first uTmpLen bytes are decoded. ASCII decoding turns any byte above 127
                // into '?'.
                Byte[] bytesKeys = new byte[uTmpLen + 1];
                for (int i = 0; i < uTmpLen; i++)
                {
                    bytesKeys[i] = param2[i];
                }


                string strKeys = Encoding.ASCII.GetString(bytesKeys, 0, uTmpLen);
                try
                {
                    Task<String> task = Task.Run<String>(async () =>
                            await m_functionHelper.SendKey(m_psClient.ClientPipeStream, strKeys));

                    String strRespFromPS = task.Result;
                    // A reply starting with "error=" in any case carries a code, which
                    // processGeneralErrorResponse validates. Any other non-empty reply is parsed
                    // as the return code; TryParse leaves rc at 0 if the reply is not a number in
                    // UInt16 range. An empty reply also leaves rc at 0.
                    if (!String.IsNullOrEmpty(strRespFromPS) && strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                    {
                        // it is a general error msg
                        int iHLLAPIReturnCode = -1;
                        String strEMsg = String.Empty;
                        if (!processGeneralErrorResponse(strRespFromPS, ref iHLLAPIReturnCode, ref strEMsg))
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        }
                        else
                        {
                            rc = (UInt16)iHLLAPIReturnCode;
                        }
                    }
                    else if (!String.IsNullOrEmpty(strRespFromPS))
                    {
                        UInt16.TryParse(strRespFromPS, out rc);

                    }
                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }

            }
            else
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            param4 = rc;
            return rc;
        }

        /// <summary>
        /// fWait - wait for input inhibit flag turn on or not
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func4(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (this.IsPSConnected)
            {
                UInt32 iTimeout = 0;

                // The wait mode from func9 picks a limit in seconds: LWAIT gives 1800, TWAIT 60,
                // and NWAIT or any other value 0. The multiplication below converts it to
                // milliseconds, so TWAIT becomes 60000.
                switch (m_ssp.lWaitParam)
                {
                    case (UInt32)CONSTELLATION_WAITPARAM.CONSTELLATION_LWAIT_VALUES:
                        iTimeout = 1800;
                        break;
                    case (UInt32)CONSTELLATION_WAITPARAM.CONSTELLATION_NWAIT_VALUES:
                        iTimeout = 0;
                        break;
                    case (UInt32)CONSTELLATION_WAITPARAM.CONSTELLATION_TWAIT_VALUES:
                        iTimeout = 60;
                        break;

                    default:
                        iTimeout = 0;
                        break;
                }

                iTimeout = iTimeout * 1000;

                // Polls getOIAX every 500 ms until it returns 0 or the limit has passed, so TWAIT
                // allows at most about 120 polls. The body runs at least once, so even NWAIT makes
                // one OIA request, and the sleep also follows the last poll. rc keeps the value
                // from the last poll, which may be an OIA status or ERROR_OCCURRED.
                var stopwatch = Stopwatch.StartNew();
                while (stopwatch.IsRunning)
                {

                    rc = (UInt16)getOIAX();

                    // Elapsed time includes each request's own duration, so slow pipe replies
                    // reduce the number of polls within the same limit.
                    if (stopwatch.Elapsed.TotalMilliseconds > iTimeout || rc == 0)
                    {
                        stopwatch.Stop();
                    }
                    Thread.Sleep(500);
                }
            }
            else
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            param4 = rc;
            return rc;

        }

        /// <summary>
        /// Get the OIA in sync
        /// </summary>
        /// <returns></returns>
        private UInt32 getOIAX()
        {
            // Makes one OIA poll for func4 through FunctionHelper.Wait. A numeric reply is mapped
            // by func_CheckOIASTATUS, and an empty reply returns 0, which ends func4's loop. Any
            // exception, including a non-numeric reply, returns ERROR_OCCURRED.
            UInt32 rc = 0;
            try
            {
                Task<String> task1 = Task.Run<String>(async () => await m_functionHelper.Wait(m_psClient.ClientPipeStream));

                String strRespFromPS = task1.Result;
                if (!String.IsNullOrEmpty(strRespFromPS))
                {
                    int iRespFlag = int.Parse(strRespFromPS);
                    rc = func_CheckOIASTATUS(iRespFlag);
                }
            }
            catch (Exception e)
            {
                rc = (UInt32)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
            }
            return rc;
        }

        /// <summary>
        /// Copy the presentation space
        /// 
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func5(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (this.IsPSConnected)
            {
                try
                {
                    // The OIA is read before the copy. A failed read, or a status of
                    // OIA_NOT_AVAILABLE (flags -1, 2, 3 and 4), stops with ERROR_OCCURRED.
                    // Otherwise the OIA status itself becomes the return code after the copy.
                    int iFlag = getInputinhibited(m_psClient.ClientPipeStream);
                    if (iFlag < 0)
                    {
                        //The session has failed to respond within the configurable timeout value.
                        rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                    }
                    else
                    {
                        int iSystemStatus = func_CheckOIASTATUS(iFlag);
                        if (iSystemStatus == (UInt16)HLLAPI_RETURN_CODE.OIA_NOT_AVAILABLE)
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        }
                        else
                        {

                            Task<String> task1 = Task.Run<String>(async () =>
                                await m_functionHelper.CopyPS(m_psClient.ClientPipeStream));

                            String strRespFromPS = task1.Result;
                            // The screen text is written as UTF-16 little-endian bytes, two per
                            // character, so a 1920-character screen sets param3 to 3840. If param2
                            // is shorter than that, CopyTo throws and the catch returns
                            // ERROR_OCCURRED.
                            byte[] tmpData = Encoding.Unicode.GetBytes(strRespFromPS);
                            param3 = (UInt16)tmpData.GetLength(0);
                            tmpData.CopyTo(param2, 0);
                            rc = (UInt16)iSystemStatus;
                        }
                    }
                }
                catch (Exception e)
                {

                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }

            }
            else
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            param4 = rc;
            return rc;
        }

        /// <summary>
        /// Search a string from a postion on presentation space (field based)
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func6(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;

            if (this.IsPSConnected)
            {
                // param3 is the target length in bytes and param4 the 1-based start position. The
                // target is decoded as ASCII, and the position is converted to 0-based before
                // sending.
                UInt16 uLen = param3;
                try
                {
                    string strTarget2Search = Encoding.ASCII.GetString(param2, 0, uLen);

                    int iStartPosition = param4 - 1;

                    // param3 is cleared before the request, so it reads 0 unless a match is found.
                    // On success it holds the 1-based position: a reply of "159" sets it to 160.
                    param3 = 0;

                    Task<String> task1 = Task.Run<String>(async () =>
                        await m_functionHelper.SearchPS(m_psClient.ClientPipeStream, strTarget2Search, iStartPosition));

                    String strRespFromPS = task1.Result;
                    // Server error replies are checked first so that "error=N" text never reaches
                    // int.Parse. A valid N becomes the return code, and an invalid one gives
                    // ERROR_OCCURRED.
                    if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                    {
                        // it is a general error msg
                        int iHLLAPIReturnCode = -1;
                        String strEMsg = String.Empty;
                        if (!processGeneralErrorResponse(strRespFromPS, ref iHLLAPIReturnCode, ref strEMsg))
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        }
                        else
                        {
                            rc = (UInt16)iHLLAPIReturnCode;
                        }
                    }
                    else if (!String.IsNullOrEmpty(strRespFromPS))
                    {


                        // A negative position means no match and gives TARGET_NOT_FOUND. A
                        // non-numeric reply makes int.Parse throw, which the catch turns into
                        // ERROR_OCCURRED.
                        int iPos = int.Parse(strRespFromPS);
                        if (iPos < 0)
                        {
                            //search target not found
                            rc = (UInt16)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND;
                        }
                        else
                        {
                            param3 = (UInt16)(iPos + 1);
                        }
                    }
                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }

            }
            else
            {
                param3 = 0;
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            param4 = rc;

            return rc;
        }

        /// <summary>
        /// Get cursor position
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func7(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (!this.IsPSConnected)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            else
            {
                try
                {
                    // The helper returns the 0-based cursor offset, and param3 receives it plus
                    // one: offset 0 becomes position 1 and offset 80 becomes 81, with rc SUCCESS.
                    // A reply that is not an integer gives ERROR_OCCURRED and leaves param3
                    // unchanged.
                    Task<String> task1 = Task.Run<String>(async () =>
                        await m_functionHelper.GetCursorPosition(m_psClient.ClientPipeStream));

                    String strRespFromPS = task1.Result;
                    if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                    {
                        // it is a general error msg
                        int iHLLAPIReturnCode = -1;
                        String strEMsg = String.Empty;
                        if (!processGeneralErrorResponse(strRespFromPS, ref iHLLAPIReturnCode, ref strEMsg))
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        }
                        else
                        {
                            rc = (UInt16)iHLLAPIReturnCode;
                        }
                    }

                    else
                    {
                        int iTmpPos = 0;
                        if (!int.TryParse(strRespFromPS, out iTmpPos))
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        }
                        else
                        {
                            param3 = (UInt16)(iTmpPos + 1);
                            rc = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;
                        }
                    }
                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }
            }

            param4 = rc;
            return rc;

        }

        /// <summary>
        /// copy specified length of data from a postion of presentation space
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func8(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (!this.IsPSConnected)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            else
            {
                try
                {
                    // param3 is the requested length and param4 the 1-based start; both are read
                    // before param3 is cleared, so it stays 0 on every error path. Position 0
                    // becomes -1 and is refused with POSITION_NOT_IN_FIELD. A length below 1 or
                    // above the buffer size gives INVALID_PARAMETER.
                    int iLen = param3;

                    int iStartPos = param4 - 1;

                    param3 = 0;
                    if (iStartPos < 0)
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD;
                    }
                    else if (iLen < 1 || iLen > param2.Length)
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;
                    }
                    else
                    {
                        Task<String> task1 = Task.Run<String>(async () =>
                            await m_functionHelper.CopyPS2String(m_psClient.ClientPipeStream, iLen, iStartPos));

                        String strRespFromPS = task1.Result;
                        if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                        {
                            // it is a general error msg
                            int iHLLAPIReturnCode = -1;
                            String strEMsg = String.Empty;
                            if (!processGeneralErrorResponse(strRespFromPS, ref iHLLAPIReturnCode, ref strEMsg))
                            {
                                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                            }
                            else
                            {
                                rc = (UInt16)iHLLAPIReturnCode;
                            }
                        }
                        else
                        {
                            // The text goes out as UTF-16 bytes, and param3 gets their count,
                            // twice the character count, so a 40-character reply fills 80 bytes.
                            // The OIA is then read again and its status becomes the return code;
                            // if that read fails, rc stays 0.
                            byte[] tmpData = Encoding.Unicode.GetBytes(strRespFromPS);
                            param3 = (UInt16)tmpData.GetLength(0);
                            tmpData.CopyTo(param2, 0);

                            int iFlag = getInputinhibited(m_psClient.ClientPipeStream);
                            if (iFlag >= 0)
                            {
                                rc = func_CheckOIASTATUS(iFlag);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }

            }

            param4 = rc;
            return rc;


        }

        /// <summary>
        /// Set a session parameter
        /// 
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func9(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            // Parses a list of session parameter names from param2, whose length is param3. Names
            // are separated by commas, spaces or zero bytes, and each is applied by SetParameters.
            // param3 returns how many were applied, and param4 the code of the last name that
            // failed, or 0 if all succeeded.
            byte[] ch = new byte[param3 + 1];
            int i = 0;
            int j = 0;
            UInt16 rc = 0;
            UInt16 cnt = 0;

            UInt32 len = param3;

            // check the length of pass in parameters.

            if (len == 0)
            {
                return (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;
            }

            // The working copy has one extra zero byte at index len. Because the loop runs while i
            // <= len, that zero acts as a final separator and flushes the last name. Array.Copy
            // throws out of func9 if param2 holds fewer than len bytes.
            byte[] acTmpBuff = new byte[len + 1];
            acTmpBuff[len] = 0;
            Array.Copy(param2, acTmpBuff, len);

            i = 0;
            j = 0;
            rc = 0;
            cnt = 0;
            // Trace for "STRLEN,TWAIT" with len 12: bytes collect in ch until the comma, "STRLEN"
            // is applied with j at 6, then "TWAIT" is flushed by the zero at index 12, and param3
            // ends at 2. Runs of separators such as ", " are skipped because j is 0. A failing
            // name does not stop the loop, and cnt counts only successes.
            while (i <= len)
            {
                char chTmp = Convert.ToChar(acTmpBuff[i]);

                if (chTmp != ',' && chTmp != ' ' && chTmp != 0)
                {
                    ch[j] = acTmpBuff[i];
                    i++;
                    j++;
                }
                else
                {
                    if (j == 0)
                    {
                        i++;
                        continue;
                    }
                    else if (j > 0)
                    {
                        ch[j] = 0;
                        // ch is zero-terminated at j, but SetParameters decodes only the first j
                        // bytes, so the terminator does not affect the name.
                        UInt16 rcParam = SetParameters(ch, j);
                        if (rcParam == 0)
                        {
                            cnt++;
                        }
                        else
                        {
                            rc = rcParam;
                        }
                        j = 0;
                        i++;
                        continue;
                    }
                }
            }


            param3 = cnt;
            param4 = rc;
            return rc;


        }



        /// <summary>
        /// Verify if string param matched known in the parameter string array
        /// </summary>
        /// <param name="strParam"></param>
        /// <returns></returns>
        private int searchParameter(String strParam)
        {

            // Resolves a name to a match index. Exact, case-sensitive equality with a ParamStr
            // entry gives that entry's index; otherwise a prefix match with ParamStr1 gives 100
            // plus its index; otherwise the result is -1. So "TWAIT" gives 18, "TIMEOUT=5" gives
            // 102 and "twait" gives -1. SetParameters compares the result with SSP_PARAM values,
            // so both arrays must keep the order of that enum.
            int iMatch = -1;

            for (int i = 0; i < (int)SSP_PARAM.MAX_SSP_STR; i++)
            {
                if (strParam.Equals(ParamStr[i], StringComparison.CurrentCulture))
                {
                    iMatch = i;
                    break;
                }
            }

            if (iMatch == -1)
            {
                for (int i = 0; i < (int)SSP_PARAM.MAX_SSP_STR1; i++)
                {
                    if (strParam.StartsWith(ParamStr1[i]))
                    {
                        iMatch = 100 + i;
                        break;
                    }
                }

            }

            return iMatch;
        }

        /// <summary>
        /// 
        /// set the parameters matched in the ParamStr[] array
        /// </summary>
        /// <param name="acParamBuff"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private UInt16 SetParameters(byte[] acParamBuff, int len)
        {

            // Decodes the name as ASCII and applies it to m_ssp; an unknown name returns
            // INVALID_PARAMETER. Most cases set one field to a fixed constant. Paired names such
            // as TWAIT, LWAIT and NWAIT overwrite the same field, so the last one in func9's list
            // wins.
            UInt16 rc = 0;
            String strRead = Encoding.ASCII.GetString(acParamBuff, 0, len);

            int iMatch = searchParameter(strRead);


            if (iMatch < 0)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;
                return rc;
            }

            // An index with no case below falls to the default and returns 0. func9 then counts
            // the name as applied even though m_ssp is unchanged.
            switch (iMatch)
            {
                case (int)SSP_PARAM.SSP_STRLEN:
                    m_ssp.lStrLength = (UInt32)CONSTELLATION_STRLEN_VALUES.CONSTELLATION_LENGTH_SPEC;
                    break;
                case (int)SSP_PARAM.SSP_STREOT:
                    m_ssp.lStrLength = (UInt32)CONSTELLATION_STRLEN_VALUES.CONSTELLATION_NULL_TERM;
                    break;
                case (int)SSP_PARAM.SSP_SRCHALL:
                    m_ssp.lSrchType = (UInt32)CONSTELLATION_SRCHTYPE_VALUES.CONSTELLATION_SRCHALL_VALUES;
                    break;

                case (int)SSP_PARAM.SSP_SRCHFROM:
                    m_ssp.lSrchType = (UInt32)CONSTELLATION_SRCHTYPE_VALUES.CONSTELLATION_SRCHFROM_VALUES;
                    break;

                case (int)SSP_PARAM.SSP_SRCHFRWD:
                    m_ssp.lSrchDirection = (UInt32)CONSTELLATION_SRCHDIR_VALUES.CONSTELLATION_SRCHFRWD_VALUES;
                    break;

                case (int)SSP_PARAM.SSP_SRCHBKWD:
                    m_ssp.lSrchDirection = (UInt32)CONSTELLATION_SRCHDIR_VALUES.CONSTELLATION_SRCHBKWD_VALUES;
                    break;

                case (int)SSP_PARAM.SSP_NOATTRB:
                    m_ssp.lIsAttrb = (UInt32)CONSTELLATION_ISATTRB_VALUES.CONSTELLATION_NOATTRB_VALUES;
                    break;

                case (int)SSP_PARAM.SSP_ATTRB:
                    m_ssp.lIsAttrb = (UInt32)CONSTELLATION_ISATTRB_VALUES.CONSTELLATION_ATTRB_VALUES;
                    break;

                case (int)SSP_PARAM.SSP_FPAUSE:
                    m_ssp.lPauseType = (UInt32)CONSTELLATION_PAUSETYPE_VALUES.CONSTELLATION_FPAUSE_VALUES;
                    break;

                case (int)SSP_PARAM.SSP_IPAUSE:
                    m_ssp.lPauseType = (UInt32)CONSTELLATION_PAUSETYPE_VALUES.CONSTELLATION_IPAUSE_VALUES;
                    break;

                case (int)SSP_PARAM.SSP_NOQUIET:
                    m_ssp.lIsMsgDisp = (UInt32)CONSTELLATION_ISMSGDISP_VALUES.CONSTELLATION_NOQUIET_VALUES;
                    break;

                case (int)SSP_PARAM.SSP_QUIET:
                    m_ssp.lIsMsgDisp = (UInt32)CONSTELLATION_ISMSGDISP_VALUES.CONSTELLATION_QUIET_VALUES;
                    break;

                case (int)SSP_PARAM.SSP_AUTORESET:
                    m_ssp.lIsReset = (UInt32)CONSTELLATION_ISRESET_VALUES.CONSTELLATION_AUTORESET_VALUES;
                    break;

                case (int)SSP_PARAM.SSP_NORESET:
                    m_ssp.lIsReset = (UInt32)CONSTELLATION_ISRESET_VALUES.CONSTELLATION_NORESET_VALUES;
                    break;

                case (int)SSP_PARAM.SSP_CONLOG:
                    m_ssp.lFocus = (UInt32)CONSTELLATION_FOCUS_VALUES.CONSTELLATION_CONLOG;
                    break;

                case (int)SSP_PARAM.SSP_CONPHYS:
                    m_ssp.lFocus = (UInt32)CONSTELLATION_FOCUS_VALUES.CONSTELLATION_CONPHYS;
                    break;
                case (int)SSP_PARAM.SSP_TROFF:
                    m_ssp.lIsTraceOn = (UInt32)CONSTELLATION_TRACE_VALUES.CONSTELLATION_TRACE_OFF;
                    break;
                case (int)SSP_PARAM.SSP_TRON:
                    m_ssp.lIsTraceOn = (UInt32)CONSTELLATION_TRACE_VALUES.CONSTELLATION_TRACE_ON;
                    break;
                case (int)SSP_PARAM.SSP_TWAIT:
                    m_ssp.lWaitParam = (UInt32)CONSTELLATION_WAITPARAM.CONSTELLATION_TWAIT_VALUES;
                    break;
                case (int)SSP_PARAM.SSP_LWAIT:
                    m_ssp.lWaitParam = (UInt32)CONSTELLATION_WAITPARAM.CONSTELLATION_LWAIT_VALUES;
                    break;
                case (int)SSP_PARAM.SSP_NWAIT:
                    m_ssp.lWaitParam = (UInt32)CONSTELLATION_WAITPARAM.CONSTELLATION_NWAIT_VALUES;
                    break;
                case (int)SSP_PARAM.SSP_NOEAB:
                    m_ssp.lIsEAB = (UInt32)CONSTELLATION_ISEAB.CONSTELLATION_NO_EAB;
                    break;
                case (int)SSP_PARAM.SSP_EAB:
                    m_ssp.lIsEAB = (UInt32)CONSTELLATION_ISEAB.CONSTELLATION_EAB;
                    break;
                case (int)SSP_PARAM.SSP_NOXLATE:
                    m_ssp.lIsXlate = (UInt32)CONSTELLATION_XLATE_VALUES.CONSTELLATION_NOXLATE_VALUES;
                    break;
                case (int)SSP_PARAM.SSP_XLATE:
                    m_ssp.lIsXlate = (UInt32)CONSTELLATION_XLATE_VALUES.CONSTELLATION_XLATE_VALUES;
                    break;
                case (int)SSP_PARAM.SSP_NOBLANK:
                    m_ssp.lBlank = (UInt32)CONSTELLATION_BLANK_VALUES.CONSTELLATION_NOBLANK_VALUES;
                    break;
                case (int)SSP_PARAM.SSP_BLANK:
                    m_ssp.lBlank = (UInt32)CONSTELLATION_BLANK_VALUES.CONSTELLATION_BLANK_VALUES;
                    break;
                case (int)SSP_PARAM.SSP_OLDOIA:
                    m_ssp.lOIAImage = (UInt32)CONSTELLATION_OIA_VALUES.CONSTELLATION_OLDOIA_VALUES;
                    break;
                case (int)SSP_PARAM.SSP_NEWOIA:
                    m_ssp.lOIAImage = (UInt32)CONSTELLATION_OIA_VALUES.CONSTELLATION_NEWOIA_VALUES;
                    break;
                case (int)SSP_PARAM.SSP_DISPLAY:
                    m_ssp.lNoDisplay = (UInt32)CONSTELLATION_NODISPLAY_VALUES.CONSTELLATION_DISPLAY_VALUES;
                    break;
                case (int)SSP_PARAM.SSP_NODISPLAY:
                    m_ssp.lNoDisplay = (UInt32)CONSTELLATION_NODISPLAY_VALUES.CONSTELLATION_NODISPLAY_VALUES;
                    break;

                // The value after '=' must be exactly one character, and that character is taken
                // as the last byte of the name. For "EOT=@" with len 5, cEot becomes the byte at
                // index 4. Because func9 splits on commas and spaces, neither can be set here, and
                // "EOT=" alone has an empty value and gives INVALID_PARAMETER.
                case (int)SSP_PARAM.SSP_EOT:
                    {
                        string strValue = getValue(strRead);

                        if (!String.IsNullOrEmpty(strValue) && strValue.Length == 1)
                        {
                            m_ssp.cEot = acParamBuff[len - 1];
                        }
                        else
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;

                        }
                    }
                    break;

                // Follows the same one-character rule as EOT, and the last byte becomes the escape
                // character, so "ESC=&" stores '&'.
                case (int)SSP_PARAM.SSP_ESCAPE:
                    {
                        string strValue = getValue(strRead);
                        if (!String.IsNullOrEmpty(strValue) && strValue.Length == 1)
                        {
                            m_ssp.cEscape = Convert.ToChar(acParamBuff[len - 1]);
                        }
                        else
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;
                        }
                    }
                    break;

                // Follows the same one-character rule. The character is kept in cTimeout and
                // mapped to seconds in wTimeout: '0' and '1' give 30, and each digit up to '9'
                // adds 30, so '4' gives 120 and '9' gives 270. 'J' through 'N' continue from 300
                // to 420, so 'L' gives 360. Any other character, lowercase letters included, gives
                // 0.
                case (int)SSP_PARAM.SSP_TIMEOUT:
                    {
                        string strValue = getValue(strRead);

                        if (String.IsNullOrEmpty(strValue) || strValue.Length != 1)
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;
                        }
                        else
                        {

                            m_ssp.cTimeout = Convert.ToChar(acParamBuff[len - 1]);

                            switch (m_ssp.cTimeout)
                            {

                                case '1':
                                case '0':
                                    m_ssp.wTimeout = 30;
                                    break;
                                case '2':
                                    m_ssp.wTimeout = 60;
                                    break;
                                case '3':
                                    m_ssp.wTimeout = 90;
                                    break;
                                case '4':
                                    m_ssp.wTimeout = 120;
                                    break;
                                case '5':
                                    m_ssp.wTimeout = 150;
                                    break;
                                case '6':
                                    m_ssp.wTimeout = 180;
                                    break;
                                case '7':
                                    m_ssp.wTimeout = 210;
                                    break;
                                case '8':
                                    m_ssp.wTimeout = 240;
                                    break;
                                case '9':
                                    m_ssp.wTimeout = 270;
                                    break;
                                case 'J':
                                    m_ssp.wTimeout = 300;
                                    break;
                                case 'K':
                                    m_ssp.wTimeout = 330;
                                    break;
                                case 'L':
                                    m_ssp.wTimeout = 360;
                                    break;
                                case 'M':
                                    m_ssp.wTimeout = 390;
                                    break;
                                case 'N':
                                    m_ssp.wTimeout = 420;
                                    break;
                                default:
                                    m_ssp.wTimeout = 0;
                                    break;


                            }
                        }


                    }
                    break;

                default:
                    break;
            }

            return rc;

        }

        /// <summary>
        /// Asks every pipe service for its sessions and fills param2 with 12-byte records. param3
        /// gets the number of records that had more than one attribute. An empty reply leaves
        /// param2 and param3 untouched and returns 0, and a parse failure returns ERROR_OCCURRED.
        /// </summary>
        public UInt16 func10(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            UInt16 rc = 0;
            try
            {
                Task<String> task1 = Task.Run<String>(async () =>
                     await m_hllapiClientManager.QueryAllPipeServices(CMD_QUERY_SESSIONS, "", ""));
                string strRespFromPS = task1.Result;

                if (!String.IsNullOrEmpty(strRespFromPS))
                {

                    int returnVal = processResponse_func10(strRespFromPS, param2);

                    if (returnVal < 0)
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                    }
                    else
                    {
                        param3 = (ushort)returnVal;
                    }
                }
            }
            catch (Exception e)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
            }

            param4 = rc;
            return rc;
        }

        /// <summary>
        /// Trace for the record "SN=A;LN=SESS1;ST=D;SZ=1920" at index 0: byte 0 is 'A', bytes 1-8
        /// are "SESS1" plus three zeros, byte 9 is 'D', and bytes 10-11 are 0x80 and 0x07 on a
        /// little-endian machine. Long names are cut at 8 bytes. Any exception, such as a write
        /// past param2 or a non-numeric size, returns -1.
        /// </summary>
        private int processResponse_func10(String strResponse, byte[] param2)
        {
            try
            {
                string[] services = strResponse.Split(new string[] { strDataSeperator }, StringSplitOptions.None);

                int sessionCount = 0;

                if (services.Length != 0)
                {
                    string strShortName = string.Empty;
                    // each obj is for one service
                    for (int s = 0; s < services.Length; s++)
                    {
                        // Record s writes its bytes at offset 12*s, whatever the running
                        // sessionCount is, so records fill the buffer in reply order.
                        string[] attributes = services[s].Split(new string[] { strAttriSeperator }, StringSplitOptions.None);
                        if (attributes.Length > 1)
                        {
                            sessionCount++;
                        }

                        //each string carries one attribute for this service
                        for (int p = 0; p < attributes.Length; p++)
                        {
                            // The attribute is split on every '=', but only the first two parts
                            // are used, so "LN=A=B" stores just "A".
                            string[] attriParas = attributes[p].Split(new char[] { '=' });


                            // Keys are tested in the order SN, LN, ST, SZ, and attributes with any
                            // other key are ignored. Only the first character of an SN or ST value
                            // is stored, so "ST=Display" stores 'D'.
                            if (attriParas[0].StartsWith(strAttri_ShortName, StringComparison.CurrentCultureIgnoreCase)
                                 && attriParas.Length != 0 && !String.IsNullOrEmpty(attriParas[1]))
                            {
                                char[] tmpChar = attriParas[1].ToCharArray();
                                if (tmpChar != null && tmpChar.Length != 0)
                                {

                                    param2[SESSION_LIST_ENTRY_LEN * s] = Convert.ToByte(tmpChar[0]);
                                }
                            }
                            else if (attriParas[0].StartsWith(strAttri_LongName, StringComparison.CurrentCultureIgnoreCase)
                                     && attriParas.Length != 0 && !String.IsNullOrEmpty(attriParas[1]))

                            {
                                byte[] bytesLongName = Encoding.ASCII.GetBytes(attriParas[1]);
                                for (int m = 0; m < 8; m++)
                                {
                                    if (m > bytesLongName.Length - 1)
                                    {
                                        param2[SESSION_LIST_ENTRY_LEN * s + (m + 1)] = 0x00;
                                    }
                                    else
                                    {
                                        param2[SESSION_LIST_ENTRY_LEN * s + (m + 1)] = bytesLongName[m];
                                    }
                                }


                            }
                            else if (attriParas[0].StartsWith(strAttriParas_Presentation, StringComparison.CurrentCultureIgnoreCase)
                                     && attriParas.Length != 0 && !String.IsNullOrEmpty(attriParas[1]))
                            {
                                char[] tmpChar = attriParas[1].ToCharArray();
                                if (tmpChar != null && tmpChar.Length != 0)
                                {
                                    param2[SESSION_LIST_ENTRY_LEN * s + (9)] = Convert.ToByte(tmpChar[0]);
                                }
                            }
                            else if (attriParas[0].StartsWith(strAttriParas_Size, StringComparison.CurrentCultureIgnoreCase)
                                     && attriParas.Length != 0 && !String.IsNullOrEmpty(attriParas[1]))
                            {
                                // The size is parsed as a UInt16, so it must lie between 0 and
                                // 65535. BitConverter writes it in the machine's byte order, which
                                // puts the low byte first on little-endian hardware.
                                byte[] tmpSize = BitConverter.GetBytes(UInt16.Parse(attriParas[1]));

                                param2[SESSION_LIST_ENTRY_LEN * s + (10)] = tmpSize[0];
                                param2[SESSION_LIST_ENTRY_LEN * s + (11)] = tmpSize[1];
                            }

                        }
                    }
                }


                return sessionCount;
            }


            catch (Exception e)
            {

            }
            return -1;


        }

        /// <summary>
        /// Connect the window service pipe of a session
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func101(ref ushort param1, byte[] param2, ref ushort param3, ref ushort param4)
        {

            // Opens a window-service pipe for the short name in param2[0]. It follows func1's
            // registry steps under the "WS" kind and does not touch m_psClient or IsPSConnected.
            // On success the return code is the OIA status read through the new pipe.
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;
            Char cShortName = Convert.ToChar(param2[0]);
            PipeClient wsClient = null;

            try
            {
                // A registered WS client that is still connected gives SESSION_IN_USE. One that is
                // no longer connected is removed so that addPipeClient can register a fresh one.
                wsClient = m_hllapiClientManager.getExisting("WS", cShortName.ToString());
                if (wsClient != null && wsClient.IsConnected)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_IN_USE;
                    param4 = rc;
                    return rc;
                }
                else if (wsClient != null && !wsClient.IsConnected)
                {
                    m_hllapiClientManager.removePipeClient(wsClient);
                    wsClient = null;
                }

                Task<PipeClient> task1 = Task.Run<PipeClient>(async () =>
                        await m_hllapiClientManager.addPipeClient("WS", cShortName.ToString()));

                wsClient = task1.Result;

                if (wsClient != null && !wsClient.IsConnected)
                {
                    Task<bool> task3 = Task.Run<bool>(async () =>
                        await wsClient.startClientPipe());

                    if (!task3.Result)
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        param4 = rc;
                        return rc;
                    }

                }
                else
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
                    param4 = rc;
                    return rc;
                }

                if (wsClient != null && wsClient.IsConnected)
                {
                    // A failed OIA read gives -1, which func_CheckOIASTATUS maps to
                    // OIA_NOT_AVAILABLE rather than ERROR_OCCURRED. If the pipe reports not
                    // connected after starting, rc stays SUCCESS.
                    int iFlag = getInputinhibited(wsClient.ClientPipeStream);
                    rc = func_CheckOIASTATUS(iFlag);
                }
            }
            catch (Exception e)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
            }

            param4 = rc;
            return rc;
        }


        /// <summary>
        /// Disconnect the window service pipe of a session
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func102(ref ushort param1, byte[] param2, ref ushort param3, ref ushort param4)
        {
            // Closes the WS pipe registered for the short name in param2[0]. A zero byte, or no
            // registered client, gives SESSION_NOT_EXIST. The finally block removes the client
            // from the registry even when the disconnect throws.
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;

            if (param2[0] == 0)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
                param4 = rc;
                return rc;
            }

            Char cShortName = Convert.ToChar(param2[0]);
            PipeClient wsClient = null;

            wsClient = m_hllapiClientManager.getExisting("WS", cShortName.ToString());
            if (wsClient != null)
            {
                try
                {
                    Task<bool> task2 = Task.Run<bool>(async () =>
                            await wsClient.disconnectClientPipe());
                    task2.Wait();

                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }
                finally
                {
                    m_hllapiClientManager.removePipeClient(wsClient);
                    wsClient = null;
                }
            }
            else
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }


            param4 = rc;
            return rc;
        }

        public UInt16 func103(ref ushort param1, byte[] param2, ref ushort param3, ref ushort param4)
        {
            // Returns LIMITATION_NOT_SUPPORTED in both param4 and the function value, with no pipe
            // request.
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;

            param4 = rc;
            return rc;
        }

        public UInt16 func104(ref ushort param1, byte[] param2, ref ushort param3, ref ushort param4)
        {
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;

            PWSSTRUCT tmpPWS = new PWSSTRUCT();
            PipeClient wsClient = null;

            try
            {
                // param2 must deserialize into a PWSSTRUCT, or the result is INVALID_PARAMETER.
                // Its ShortName picks a WS pipe that must be registered and connected, normally by
                // func101; otherwise the result is SESSION_NOT_EXIST.
                tmpPWS = STRUCTCONVERSION.fromBytes<PWSSTRUCT>(param2);
            }
            catch (Exception e)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;
                param4 = rc;
                return rc;
            }

            if (tmpPWS.ShortName == (char)0)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            else
            {
                wsClient = m_hllapiClientManager.getExisting("WS", tmpPWS.ShortName.ToString());

                if (wsClient == null || !wsClient.IsConnected)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
                }
            }


            if (rc != (UInt16)HLLAPI_RETURN_CODE.SUCCESS)
            {
                param4 = rc;
                return rc;
            }


            try
            {


                // The buffer is copied before the request, so the request carries the caller's
                // bytes as they were at this point. The converted reply then overwrites param2
                // from offset 0, and param3 gets its byte count.
                Byte[] bytWS = new byte[param2.Length];
                param2.CopyTo(bytWS, 0);

                Task<String> task1 = Task.Run<String>(async () =>
                          await m_functionHelper.QueryWindowStatus(wsClient.ClientPipeStream, bytWS));

                // If the converted reply is longer than param2, CopyTo throws and the result is
                // ERROR_OCCURRED.
                Byte[] bytes = STRUCTCONVERSION.string2Bytes(task1.Result);
                bytes.CopyTo(param2, 0);
                param3 = (UInt16)bytes.Length;

                rc = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;
            }
            catch (Exception e)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
            }

            param4 = rc;
            return rc;
        }

        public UInt16 func105(ref ushort param1, byte[] param2, ref ushort param3, ref ushort param4)
        {
            // Returns LIMITATION_NOT_SUPPORTED in both param4 and the function value, with no pipe
            // request.
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;

            param4 = rc;
            return rc;
        }




        /// <summary>
        /// Reserve the connected session for exclusive access.
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func11(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (this.IsPSConnected)
            {
                try
                {
                    // Reserves the connected session. The reply is an OIA flag parsed as UInt16,
                    // so a negative flag such as -1 throws and becomes ERROR_OCCURRED.
                    // OIA_NOT_AVAILABLE and OIA_APPLICATION_AVAILABLE are passed back as the
                    // return code, and any other status becomes SUCCESS. An empty reply gives
                    // ERROR_OCCURRED.
                    Task<String> task1 = Task.Run<String>(async () =>
                         await m_functionHelper.ReserveSession(m_psClient.ClientPipeStream));

                    String strRespFromPS = task1.Result;
                    if (!String.IsNullOrEmpty(strRespFromPS))
                    {
                        int iFlag = UInt16.Parse(strRespFromPS);
                        UInt16 tmpRe = func_CheckOIASTATUS(iFlag);

                        if (tmpRe == (UInt16)HLLAPI_RETURN_CODE.OIA_NOT_AVAILABLE)
                        {
                            rc = tmpRe;
                        }
                        else if (tmpRe == (UInt16)HLLAPI_RETURN_CODE.OIA_APPLICATION_AVAILABLE)
                        {
                            rc = tmpRe;
                        }
                        else
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;
                        }
                    }
                    else
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                    }
                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }

            }
            else
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            param4 = rc;
            return rc;
        }

        /// <summary>
        /// Release a previously reserved session.
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func12(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (this.IsPSConnected)
            {
                try
                {
                    // Any non-empty reply counts as SUCCESS, and its content is not read. An empty
                    // reply or a failed request gives ERROR_OCCURRED.
                    Task<string> task2 = Task.Run<string>(async () =>
                         await m_functionHelper.ReleaseSession(m_psClient.ClientPipeStream));


                    if (!String.IsNullOrEmpty(task2.Result))
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;
                    }
                    else
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                    }
                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }

            }
            else
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            param4 = rc;
            return rc;

        }

        /// <summary>
        /// Copy the OIA of the presentation space
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func13(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (this.IsPSConnected)
            {
                try
                {
                    // Follows the same sequence as func5. It reads the OIA flag and refuses with
                    // ERROR_OCCURRED when the read fails or maps to OIA_NOT_AVAILABLE. Otherwise
                    // it copies the OIA text into param2 as UTF-16 bytes, sets param3 to the byte
                    // count and returns the OIA status.
                    int iFlag = getInputinhibited(m_psClient.ClientPipeStream);
                    if (iFlag < 0)
                    {
                        //The session has failed to respond within the configurable timeout value.
                        rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                    }
                    else
                    {
                        int iSystemStatus = func_CheckOIASTATUS(iFlag);
                        if (iSystemStatus == (UInt16)HLLAPI_RETURN_CODE.OIA_NOT_AVAILABLE)
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        }
                        else
                        {
                            Task<String> task1 = Task.Run<String>(async () =>
                             await m_functionHelper.CopyOIA(m_psClient.ClientPipeStream));

                            String strRespFromPS = task1.Result;
                            byte[] tmpData = Encoding.Unicode.GetBytes(strRespFromPS);
                            param3 = (UInt16)tmpData.GetLength(0);
                            tmpData.CopyTo(param2, 0);
                            rc = (UInt16)iSystemStatus;
                        }
                    }
                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }
            }
            else
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            param4 = rc;
            return rc;


        }

        public UInt16 func14(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (this.IsPSConnected)
            {
                // param4 is the 1-based position to inspect and is sent 0-based, so 81 goes out as
                // 80; position 0 gives POSITION_NOT_IN_FIELD. A helper result of 0 gives
                // TARGET_NOT_FOUND, -7 gives POSITION_NOT_IN_FIELD, and any other negative value
                // gives ERROR_OCCURRED. A positive value goes into param3 with rc 0.
                UInt16 uPos = param4;
                if (uPos < 1)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD;

                }
                else
                {
                    try
                    {
                        uPos = (UInt16)(uPos - 1);
                        Task<int> task1 = Task.Run<int>(async () =>
                            await m_functionHelper.QueryFieldAttribute(m_psClient.ClientPipeStream, uPos));

                        int iRe = task1.Result;
                        if (iRe == 0)
                        {
                            //invalid presentation space position
                            rc = (UInt16)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND;
                        }
                        else if (iRe < 0)
                        {
                            if (iRe == -7)
                            {
                                rc = (UInt16)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD;
                            }
                            else
                            {
                                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                            }
                        }
                        else
                        {

                            param3 = (UInt16)iRe;
                        }
                    }
                    catch (Exception e)
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                    }
                }



            }
            else
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            param4 = rc;
            return rc;


        }

        /// <summary>
        /// Copy a string into the presentation space
        /// 
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func15(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (this.IsPSConnected)
            {
                // param3 is the text length in bytes and param4 the 1-based target position. The
                // text is decoded as ASCII before the position check and outside the try, so a
                // length beyond param2 throws out of this method.
                UInt16 uLen = param3;

                string strCopy = Encoding.ASCII.GetString(param2, 0, uLen);

                int iStartPosition = param4;

                if (iStartPosition <= 0)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD;
                    param4 = rc;
                    return rc;
                }
                iStartPosition = iStartPosition - 1;
                try
                {
                    Task<String> task1 = Task.Run<String>(async () =>
                        await m_functionHelper.CopyString2PS(m_psClient.ClientPipeStream, strCopy, iStartPosition));

                    String strRespFromPS = task1.Result;
                    if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                    {
                        // it is a general error msg
                        int iHLLAPIReturnCode = -1;
                        String strEMsg = String.Empty;
                        if (!processGeneralErrorResponse(strRespFromPS, ref iHLLAPIReturnCode, ref strEMsg))
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        }
                        else
                        {
                            rc = (UInt16)iHLLAPIReturnCode;
                        }
                    }
                    else
                    {
                        // A numeric reply of 0 or more becomes the return code. A negative or
                        // non-numeric reply leaves rc at 0, which reads as success.
                        int iR = 0;
                        if (int.TryParse(strRespFromPS, out iR) && iR >= 0)
                        {
                            rc = (UInt16)iR;
                        }
                    }

                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }

            }
            else
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            param4 = rc;
            return rc;


        }

        /// <summary>
        /// Not supported
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func18(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Returns LIMITATION_NOT_SUPPORTED as the function value only, without writing param4.
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;

            return rc;


        }


        /// <summary>
        /// Fill the buffer with fixed sample session data
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func20(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Writes fixed text and zero padding into param2, regardless of any session. The 18
            // ASCII bytes go to offsets 0-17, and bytes 18 through 34 are set to zero, so param2
            // needs at least 35 bytes or an exception reaches the caller. No pipe is used, and
            // param4 is left unchanged.
            byte[] sampleData = Encoding.ASCII.GetBytes("123456789   US0001");
            sampleData.CopyTo(param2, 0);

            param2[18] = 0;

            for (int i = 19; i < 35; i++)
            {
                param2[i] = 0;
            }

            return 0;
        }

        private bool processGeneralErrorResponse(string strResponse, ref int returncode, ref string errorMsg)
        {
            // Validates an "error=N" reply. N must parse as an int, be 0 or more, and get a
            // non-empty result from RETURNCODE.Name; then returncode is N and the method returns
            // true. "error=abc", "error=-5", a bare "error" or null all return false with
            // returncode -1, and callers turn that into ERROR_OCCURRED. errorMsg is always
            // returned empty.
            bool bResult = false;
            returncode = -1;
            errorMsg = string.Empty;
            if (String.IsNullOrEmpty(strResponse))
            {
                return bResult;
            }
            try
            {
                string[] strarray = strResponse.Split('=');
                if (strarray.Length > 1)
                {
                    int irc = int.Parse(strarray[1]);
                    if (irc >= 0 && RETURNCODE.Name((ushort)irc).Length > 0)
                    {
                        //general error msg passed in
                        returncode = (UInt16)irc;
                        bResult = true;
                    }
                }
            }
            catch (Exception e)
            {

            }

            return bResult;
        }


        /// <summary>
        /// Reset the system
        /// 
        /// Purpose:  Close all pipe clients, clear the host notification registrations
        ///           and reset the session parameters to their defaults.
        /// 
        /// Output:   rc - return code placed in param4 and as function value
        /// 
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func21(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {



            // Resets this instance: it clears the notification fields and registry, restores
            // default session parameters, closes every registered pipe client, then asks all pipe
            // services for their connection status. The fields and m_ssp are reset before the try,
            // so they stay reset even if closeAll or the query throws. The registry list is
            // cleared only after closeAll returns.
            UInt16 rc = 0;


            uStartHostNotify = 0;

            hNotifySesWnd = IntPtr.Zero;
            cNotifySesShortName = 0;
            cNotifySesType = 0;
            uNotifyUpdateType = 0;

            m_ssp = new SessionParameters();


            try
            {
                m_hllapiClientManager.closeAll();
                m_lstHostNotification.Clear();


                Task<String> task1 = Task.Run<String>(async () =>
                                 await m_hllapiClientManager.QueryAllPipeServices(CMD_PIPE_CONNECTION_STATUS, "", ""));
                string strRespFromPS = task1.Result;
                // The reply is compared with "error" ignoring case. An "error=N" reply does not
                // match and is ignored like any other text, leaving the result 0.
                if (strRespFromPS.ToUpper() == cstr_Error.ToUpper())
                {
                    param4 = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                    return param4;
                }

            }
            catch (Exception e)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
            }
            param4 = rc;
            return rc;


        }

        /// <summary>
        /// Query the status of a session
        /// 
        /// The session short name is taken from param2[0], or from the connected
        /// presentation space when param2[0] is 0. Both the buffer length and
        /// param3 must be the length of the session status record.
        /// 
        /// Output: param2 - session status record
        ///         param4 - return code
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func22(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            UInt16 rc = 0;

            string shortName = string.Empty;
            // param2 and param3 must both equal 18, the status record length; otherwise the result
            // is INVALID_PARAMETER. The short name comes from param2[0] when non-zero, otherwise
            // from the connected presentation space, and otherwise it is sent empty.
            if (param2.Length != SESSION_STATUS_LEN || param3 != SESSION_STATUS_LEN)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;

            }
            else
            {
                try
                {
                    string strShortName = "";
                    if (param2[0] > 0)
                    {
                        Char cShortName = Convert.ToChar(param2[0]);
                        strShortName = cShortName.ToString();
                    }
                    else if (this.IsPSConnected)
                    {
                        strShortName = m_psClient.HLLAPIShortName;
                    }

                    Task<string> task1 = Task.Run<string>(async () =>
                         await m_hllapiClientManager.QueryPipeServer(CMD_SESSION_STATUS, strShortName, "", ""));


                    string strRespFromPS = task1.Result;
                    // A reply of exactly "error", or one that processResponse_func22 cannot parse,
                    // gives ERROR_OCCURRED. An empty reply leaves param2 untouched with rc 0.
                    if (strRespFromPS.ToUpper() == cstr_Error.ToUpper())
                    {
                        param4 = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        return param4;
                    }


                    if (!String.IsNullOrEmpty(strRespFromPS))
                    {
                        if (!processResponse_func22(strRespFromPS, param2))
                        {
                            param4 = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                            return param4;
                        }
                    }

                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }


            }
            param4 = rc;
            return rc;

        }
        private bool processResponse_func22(String strResponse,
                                            byte[] param2)
        {
            try
            {
                // Writes one status record per reply record at offset 18 times its index. With
                // func22's 18-byte buffer only the first record fits, and a write past the end
                // throws and returns false. For "SN=B;LN=HOST;ST=D;CH=2;RO=24;CO=80;HP=3" on a
                // little-endian machine: byte 0 is 'B', 1-8 are "HOST" plus four zeros, 9 is 'D',
                // 10 is 2, 11-12 are 24 and 0, 13-14 are 80 and 0, and 15-16 are 3 and 0.
                string[] services = strResponse.Split(new string[] { strDataSeperator }, StringSplitOptions.None);
                if (services.Length != 0)
                {
                    string strShortName = string.Empty;
                    // each obj is for one service

                    int paramDataLength = SESSION_STATUS_LEN;
                    for (int s = 0; s < services.Length; s++)
                    {

                        string[] attributes = services[s].Split(new string[] { strAttriSeperator }, StringSplitOptions.None);

                        //each string carries one attribute for this service
                        for (int p = 0; p < attributes.Length; p++)
                        {
                            string[] paras = attributes[p].Split(new char[] { '=' });

                            if (paras[0].StartsWith(strAttri_ShortName, StringComparison.CurrentCultureIgnoreCase)
                                 && paras.Length != 0 && !String.IsNullOrEmpty(paras[1]))
                            {
                                char[] tmpChar = paras[1].ToCharArray();
                                if (tmpChar != null && tmpChar.Length != 0)
                                {

                                    param2[paramDataLength * s] = Convert.ToByte(tmpChar[0]);
                                }
                            }
                            else if (paras[0].StartsWith(strAttri_LongName, StringComparison.CurrentCultureIgnoreCase)
                                     && paras.Length != 0 && !String.IsNullOrEmpty(paras[1]))
                            {
                                byte[] bytesLongName = Encoding.ASCII.GetBytes(paras[1]);
                                for (int m = 0; m < 8; m++)
                                {
                                    if (m > bytesLongName.Length - 1)
                                    {
                                        param2[paramDataLength * s + (m + 1)] = 0x00;
                                    }
                                    else
                                    {
                                        param2[paramDataLength * s + (m + 1)] = bytesLongName[m];
                                    }
                                }


                            }
                            else if (paras[0].StartsWith(strAttriParas_Presentation, StringComparison.CurrentCultureIgnoreCase)
                                     && paras.Length != 0 && !String.IsNullOrEmpty(paras[1]))
                            {
                                char[] tmpChar = paras[1].ToCharArray();
                                if (tmpChar != null && tmpChar.Length != 0)
                                {
                                    param2[paramDataLength * s + (9)] = Convert.ToByte(tmpChar[0]);
                                }
                            }
                            else if (paras[0].StartsWith(strAttriParas_CH, StringComparison.CurrentCultureIgnoreCase)
                                && paras.Length != 0 && !String.IsNullOrEmpty(paras[1]))
                            {
                                // CH keeps only the low byte of its UInt16 value, so on a
                                // little-endian machine 300 would store 44. RO, CO and HP keep
                                // both bytes.
                                byte[] tmpBytes = BitConverter.GetBytes(UInt16.Parse(paras[1]));
                                param2[(paramDataLength) * s + (10)] = tmpBytes[0];
                            }
                            else if (paras[0].StartsWith(strAttriParas_RO, StringComparison.CurrentCultureIgnoreCase)
                                    && paras.Length != 0 && !String.IsNullOrEmpty(paras[1]))
                            {
                                byte[] tmpBytes = BitConverter.GetBytes(UInt16.Parse(paras[1]));
                                param2[paramDataLength * s + 11] = tmpBytes[0];
                                param2[paramDataLength * s + 12] = tmpBytes[1];
                            }
                            else if (paras[0].StartsWith(strAttriParas_CO, StringComparison.CurrentCultureIgnoreCase)
                                    && paras.Length != 0 && !String.IsNullOrEmpty(paras[1]))
                            {
                                byte[] tmpBytes = BitConverter.GetBytes(UInt16.Parse(paras[1]));

                                param2[paramDataLength * s + 13] = tmpBytes[0];
                                param2[paramDataLength * s + 14] = tmpBytes[1];
                            }
                            else if (paras[0].StartsWith(strAttriParas_HP, StringComparison.CurrentCultureIgnoreCase)
                                    && paras.Length != 0 && !String.IsNullOrEmpty(paras[1]))
                            {
                                byte[] tmpBytes = BitConverter.GetBytes(UInt16.Parse(paras[1]));

                                param2[paramDataLength * s + 15] = tmpBytes[0];
                                param2[paramDataLength * s + 16] = tmpBytes[1];
                            }
                        }

                    }
                }
                return true;
            }


            catch (Exception e)
            {

            }

            return false;
        }


        /// <summary>
        /// fStartHostNotify - new for version 1.0.1.3
        /// 
        /// Purpose: The fSTRTHNFY function is used to obtain event notification from the host environment.
        /// 
        /// Input:  param2[0] - session short name
        ///         param2[1] - notification mode (P, O or B)
        ///        
        /// Output: param4 - return code, 0 on success
        ///
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func23(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // param2[0] is the short name and param2[1] the mode, matched ignoring case. P, O or B
            // set uNotifyUpdateType; anything else returns INVALID_PARAMETER before any pipe
            // request. The mode is sent to the session as given, not uppercased.
            string strShortName = ((Char)param2[0]).ToString();
            string strNotificationMode = ((Char)param2[1]).ToString();

            UInt16 returnCode = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;
            switch (strNotificationMode.ToUpper())
            {
                case "P":
                    this.uNotifyUpdateType = (UInt16)HS_NOTI_UPDATE.CONSTELLATION_ADD_ON_HLLAPI_HNPC;
                    break;
                case "O":
                    this.uNotifyUpdateType = (UInt16)HS_NOTI_UPDATE.CONSTELLATION_ADD_ON_HLLAPI_HNDC;
                    break;
                case "B":
                    this.uNotifyUpdateType = (UInt16)HS_NOTI_UPDATE.CONSTELLATION_ADD_ON_HLLAPI_HNBC;
                    break;
                default:

                    returnCode = (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;

                    param4 = returnCode;
                    return returnCode;
            }

            if (String.IsNullOrEmpty(strShortName) || strShortName.Length > 1)
            {
                returnCode = (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;

                param4 = returnCode;
                return returnCode;
            }

            try
            {
                Task<String> task1 = Task.Run<String>(async () =>
                                 await m_hllapiClientManager.QueryPipeServer(CMD_START_NOTIFICATION,
                                                                             strShortName, strNotificationMode, ""));

                string strRespFromPS = task1.Result;
                // Only a reply starting with "error=" changes the code. Any other reply, including
                // an empty one, counts as success and leads to registration below.
                if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                {
                    // it is a general error msg
                    int iHLLAPIReturnCode = -1;
                    String strEMsg = String.Empty;
                    if (!processGeneralErrorResponse(strRespFromPS, ref iHLLAPIReturnCode, ref strEMsg))
                    {
                        returnCode = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                    }
                    else
                    {
                        returnCode = (UInt16)iHLLAPIReturnCode;
                    }



                }



            }
            catch (Exception)
            {
                returnCode = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
            }
            // On success a copy of the whole param2 buffer is stored. An existing entry with the
            // same short-name byte only gets its mode byte updated, so starting "AP" then "AB"
            // leaves one entry for A with mode B.
            if (returnCode == 0)
            {
                //save the host notification registration status for future reference
                Byte[] bytes = new byte[param2.Length];
                param2.CopyTo(bytes, 0);
                bool find = false;
                foreach (Byte[] item in m_lstHostNotification)
                {
                    if (item[0] == bytes[0])
                    {
                        item[1] = bytes[1]; // update notification mode
                        find = true;
                        break;
                    }
                }

                if (!find)
                {
                    m_lstHostNotification.Add(bytes);
                }

            }
            param4 = returnCode;
            return returnCode;
        }


        /// <summary>
        /// fstophn - new for version 1.0.1.3
        /// 
        /// Purpose: Stop host notification for a session by removing its registration.
        ///
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func25(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Stops notification in the local registry only; no pipe request is sent. The short
            // name is param2[0], or the connected presentation space's short name when that byte
            // is a space or param2 is null or empty. The first match, searched from the end, is
            // removed; no match gives NOTIFICATION_NOT_SET.
            UInt16 returnCode = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;
            string strShortName = String.Empty;
            if (param2 != null && param2.Length != 0)
            {
                Char cShortName = Convert.ToChar(param2[0]);
                strShortName = cShortName.ToString();
            }

            if (String.IsNullOrEmpty(strShortName) || String.IsNullOrWhiteSpace(strShortName))
            {
                if (this.IsPSConnected)
                {
                    strShortName = m_psClient.HLLAPIShortName;
                }
            }

            // A name that is still empty, blank or longer than one character gives
            // SESSION_NOT_EXIST. For example, a space in param2[0] with no connected presentation
            // space ends here.
            if (String.IsNullOrEmpty(strShortName) || strShortName.Trim().Length == 0 || strShortName.Length > 1)
            {
                returnCode = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
                param4 = returnCode;
                return returnCode;
            }

            bool bFound = false;

            //delete item from Hostnotification list
            for (int i = m_lstHostNotification.Count - 1; i >= 0; i--)
            {

                Byte[] data = m_lstHostNotification[i];
                Char cShortNamestr = Convert.ToChar(data[0]);
                string tmpShortName = cShortNamestr.ToString();
                if (tmpShortName == strShortName)
                {
                    bFound = true;
                    m_lstHostNotification.Remove(data);
                    break;
                }
            }
            if (!bFound)
            {
                returnCode = (UInt16)HLLAPI_RETURN_CODE.NOTIFICATION_NOT_SET;
            }

            param4 = returnCode;
            return returnCode;


        }


        /// <summary>
        /// fQuery host notification function
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func24(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Resolves the short name as func25 does, then looks up the mode that func23
            // registered for it. If there is none it returns NOTIFICATION_NOT_SET without a pipe
            // request, so func23 must have succeeded for that session first.
            UInt16 returnCode = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;


            string strShortName = string.Empty;
            string strNotificationMode = string.Empty;
            if (param2 != null && param2.Length != 0)
            {
                Char cShortName = Convert.ToChar(param2[0]);
                strShortName = cShortName.ToString();
            }

            if (String.IsNullOrEmpty(strShortName) || String.IsNullOrWhiteSpace(strShortName))
            {
                if (this.IsPSConnected)
                {
                    strShortName = m_psClient.HLLAPIShortName;
                }
            }

            if (String.IsNullOrEmpty(strShortName) || strShortName.Trim().Length == 0 || strShortName.Length > 1)
            {
                returnCode = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
                param4 = returnCode;
                return returnCode;
            }

            bool bFound = false;
            //check if host notification in our repository
            foreach (Byte[] data in m_lstHostNotification)
            {

                Char cShortNamestr = Convert.ToChar(data[0]);
                Char cNotificationMode = Convert.ToChar(data[1]);
                string tmpShortName = cShortNamestr.ToString();
                string tmpMode = cNotificationMode.ToString();

                if (tmpShortName == strShortName)
                {
                    strNotificationMode = tmpMode;
                    bFound = true;
                    break;
                }
            }

            if (!bFound)
            {
                returnCode = (UInt16)HLLAPI_RETURN_CODE.NOTIFICATION_NOT_SET;
                param4 = returnCode;
                return returnCode;
            }

            try
            {
                // The stored mode is sent with the query in whatever case func23 received it, and
                // the switch below uppercases it to choose the filter.
                Task<String> task1 = Task.Run<String>(async () =>
                                 await m_hllapiClientManager.QueryPipeServer(CMD_QUERY_NOTIFICATION,
                                                                             strShortName, strNotificationMode, ""));


                string strRespFromPS = task1.Result;
                if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                {
                    // it is a general error msg
                    int iHLLAPIReturnCode = -1;
                    String strEMsg = String.Empty;
                    if (!processGeneralErrorResponse(strRespFromPS, ref iHLLAPIReturnCode, ref strEMsg))
                    {
                        returnCode = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                    }
                    else
                    {
                        returnCode = (UInt16)iHLLAPIReturnCode;
                    }
                }
                else
                {

                    // Filtering a reply of 23: mode P returns 22, mode O returns 21, and mode B
                    // returns 23 unchanged. In P or O mode, a reply that does not cover the mode,
                    // such as 21 in mode P, returns SUCCESS. A non-numeric or negative reply
                    // throws in UInt16.Parse and gives ERROR_OCCURRED.
                    UInt16 tmpRe = UInt16.Parse(strRespFromPS);
                    switch (strNotificationMode.ToUpper())
                    {
                        case "P":
                            if (tmpRe == PS_AND_OIA_UPDATED ||
                                tmpRe == PS_UPDATED
                                )
                            {
                                returnCode = PS_UPDATED;
                            }
                            else
                            {
                                returnCode = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;
                            }
                            break;
                        case "O":
                            if (tmpRe == PS_AND_OIA_UPDATED ||
                                tmpRe == OIA_UPDATED)
                            {
                                returnCode = OIA_UPDATED;
                            }
                            else
                            {
                                returnCode = (UInt16)HLLAPI_RETURN_CODE.SUCCESS;
                            }
                            break;
                        case "B":
                            returnCode = tmpRe;
                            break;
                        default:


                            returnCode = (UInt16)HLLAPI_RETURN_CODE.INVALID_PARAMETER;
                            break;

                    }




                }

            }
            catch (Exception e)
            {
                returnCode = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
            }
            param4 = returnCode;
            return returnCode;
        }


        /// <summary>
        /// Search a string on presentation space (field based)
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func30(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (this.IsPSConnected)
            {
                // param3 is the target length and param4 the 1-based start. param3 is cleared
                // before the position check, so it is 0 on every path except success, where it
                // holds the 1-based position of the match.
                UInt16 uLen = param3;
                string strTarget2Search = Encoding.ASCII.GetString(param2, 0, uLen);

                param3 = 0;
                int iStartPosition = param4;
                if (iStartPosition <= 0)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD;
                    param4 = rc;
                    return rc;
                }
                iStartPosition = iStartPosition - 1;
                try
                {

                    Task<String> task1 = Task.Run<String>(async () =>
                                     await m_functionHelper.SearchField(m_psClient.ClientPipeStream, strTarget2Search, iStartPosition));
                    String strRespFromPS = task1.Result;
                    if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                    {
                        // it is a general error msg
                        int iHLLAPIReturnCode = -1;
                        String strEMsg = String.Empty;
                        if (!processGeneralErrorResponse(strRespFromPS, ref iHLLAPIReturnCode, ref strEMsg))
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        }
                        else
                        {
                            rc = (UInt16)iHLLAPIReturnCode;
                        }
                    }
                    else if (!String.IsNullOrEmpty(strRespFromPS) && strRespFromPS.All(char.IsDigit))
                    {
                        int iPos = 0;
                        if (!int.TryParse(strRespFromPS, out iPos))
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        }
                        else
                        {
                            iPos = iPos + 1;
                            param3 = (UInt16)iPos;
                        }
                    }
                    else
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND;
                    }


                }
                catch (Exception e)
                {
                    param3 = 0;
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }
            }
            else
            {
                param3 = 0;
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;

            }
            param4 = rc;
            return rc;

        }


        /// <summary>
        /// Find field position
        /// find field item index on live presentation space
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func31(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (this.IsPSConnected)
            {
                // Takes the same inputs as func30. The helper's reply has the form position-state,
                // such as "120-0", and is split on '-'.
                UInt16 uLen = param3;
                string strTarget2Search = Encoding.ASCII.GetString(param2, 0, uLen);

                param3 = 0;
                int iStartPosition = param4;
                if (iStartPosition <= 0)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD;
                }
                else
                {
                    iStartPosition = iStartPosition - 1;
                    try
                    {

                        Task<String> task1 = Task.Run<String>(async () =>
                                         await m_functionHelper.findFieldPosition(m_psClient.ClientPipeStream, strTarget2Search, iStartPosition));



                        String strRespFromPS = task1.Result;
                        if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                        {
                            // it is a general error msg
                            int iHLLAPIReturnCode = -1;
                            String strEMsg = String.Empty;
                            if (!processGeneralErrorResponse(strRespFromPS, ref iHLLAPIReturnCode, ref strEMsg))
                            {
                                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                            }
                            else
                            {
                                rc = (UInt16)iHLLAPIReturnCode;
                            }
                        }
                        else
                        {
                            int iPos = 0;
                            if (!String.IsNullOrEmpty(strRespFromPS))
                            {
                                string[] tmpArray = strRespFromPS.Split(new char[] { '-' });
                                if (tmpArray.Length > 1)
                                {
                                    // TARGET_NOT_FOUND as the state sets that code.
                                    // TARGET_NOT_FOUND1 sets that code and returns the position in
                                    // param3 as sent, without adding one. State 0 returns the
                                    // position plus one, so "120-0" gives 121. A reply without
                                    // '-', or with a state matching none of these, leaves rc 0 and
                                    // param3 0.
                                    int iFoundState = 0;
                                    if (int.TryParse(tmpArray[1], out iFoundState))
                                    {

                                        if (iFoundState == (int)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND)
                                        {
                                            rc = (UInt16)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND;
                                        }
                                        else if (iFoundState == (int)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND1)
                                        {
                                            rc = (UInt16)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND1;
                                            if (!int.TryParse(tmpArray[0], out iPos))
                                            {
                                                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                                            }
                                            else
                                            {
                                                param3 = (UInt16)iPos;
                                            }
                                        }
                                        else if (iFoundState == 0)
                                        {
                                            if (!int.TryParse(tmpArray[0], out iPos))
                                            {
                                                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                                            }
                                            else
                                            {
                                                iPos = iPos + 1; //compute to real position in presentation space then return
                                                param3 = (UInt16)iPos;
                                            }

                                        }
                                    }
                                }



                            }
                        }
                    }
                    catch (Exception e)
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                    }
                }
            }
            else
            {
                param4 = 0;
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;

            }
            param4 = rc;
            return rc;
        }

        /// <summary>
        /// Query a field length on live presentation space
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func32(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (this.IsPSConnected)
            {
                // Returns a field length. The reply has the form length-state, so "8-0" sets
                // param3 to 8 with rc 0. TARGET_NOT_FOUND as the state sets that code and leaves
                // param3 at 0. TARGET_NOT_FOUND1 still stores the length but returns that code.
                // The value is a length, so unlike func31 no one is added.
                UInt16 uLen = param3;
                string strTarget2Search = Encoding.ASCII.GetString(param2, 0, uLen);

                param3 = 0;
                int iStartPosition = param4;
                if (iStartPosition <= 0)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD;
                }
                else
                {
                    iStartPosition = iStartPosition - 1;
                    try
                    {

                        Task<String> task1 = Task.Run<String>(async () =>
                                         await m_functionHelper.findFieldLength(m_psClient.ClientPipeStream, strTarget2Search, iStartPosition));

                        String strRespFromPS = task1.Result;
                        if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                        {
                            // it is a general error msg
                            int iHLLAPIReturnCode = -1;
                            String strEMsg = String.Empty;
                            if (!processGeneralErrorResponse(strRespFromPS, ref iHLLAPIReturnCode, ref strEMsg))
                            {
                                rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                            }
                            else
                            {
                                rc = (UInt16)iHLLAPIReturnCode;
                            }
                        }
                        else
                        {
                            int iPos = 0;
                            if (!String.IsNullOrEmpty(strRespFromPS))
                            {
                                string[] tmpArray = strRespFromPS.Split(new char[] { '-' });

                                if (tmpArray.Length > 1)
                                {
                                    int iStateFlag = 0;

                                    if (int.TryParse(tmpArray[1], out iStateFlag))
                                    {

                                        if (iStateFlag == (int)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND)
                                        {
                                            rc = (UInt16)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND;
                                        }
                                        else if (!int.TryParse(tmpArray[0], out iPos))
                                        {
                                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                                        }
                                        else
                                        {
                                            param3 = (UInt16)iPos;

                                            if (iStateFlag == (int)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND1)
                                            {
                                                rc = (UInt16)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND1;
                                            }

                                        }
                                    }
                                }

                            }
                        }
                    }
                    catch (Exception e)
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                    }
                }
            }
            else
            {
                param3 = 0;
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            param4 = rc;
            return rc;
        }


        /// <summary>
        /// Copy data to field
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func33(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (this.IsPSConnected)
            {
                // Works like func15 but writes into a field. param3 is the length of the ASCII
                // text and param4 the 1-based start, converted to 0-based. A numeric reply of 0 or
                // more becomes the return code.
                UInt16 uLen = param3;

                string strCopy = Encoding.ASCII.GetString(param2, 0, uLen);

                int iStartPosition = param4;
                if (iStartPosition <= 0)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD;
                    param4 = rc;
                    return rc;
                }
                iStartPosition = iStartPosition - 1;

                try
                {

                    Task<String> task1 = Task.Run<String>(async () =>
                             await m_functionHelper.CopyString2Field(m_psClient.ClientPipeStream, strCopy, iStartPosition));

                    String strRespFromPS = task1.Result;
                    if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                    {
                        // it is a general error msg
                        int iHLLAPIReturnCode = -1;
                        String strEMsg = String.Empty;
                        if (!processGeneralErrorResponse(strRespFromPS, ref iHLLAPIReturnCode, ref strEMsg))
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        }
                        else
                        {
                            rc = (UInt16)iHLLAPIReturnCode;
                        }
                    }
                    else
                    {
                        int iR = 0;
                        if (int.TryParse(strRespFromPS, out iR) && iR >= 0)
                        {
                            rc = (UInt16)iR;
                        }

                    }

                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }

            }
            else
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            param4 = rc;
            return rc;

        }


        /// <summary>
        /// Copy field to string (specified length of data into a field)
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func34(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;


            if (this.IsPSConnected)
            {
                // param3 is the exact number of bytes to fill in param2 and stays unchanged;
                // param4 is the 1-based start. The reply is ASCII-encoded, with non-ASCII
                // characters becoming '?'. A shorter reply is padded with zeros, and a longer one
                // is cut and returns OIA_MACHINE_TRUNCATED. For param3 10 and reply "ABC", param2
                // gets A, B, C and seven zeros. A param2 shorter than param3 gives ERROR_OCCURRED.
                UInt16 uLength = param3;

                int iStartPosition = param4;
                if (iStartPosition <= 0)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD;
                    param4 = rc;
                    return rc;
                }
                iStartPosition = iStartPosition - 1;

                try
                {



                    Task<String> task1 = Task.Run<String>(async () =>
                          await m_functionHelper.CopyField2String(m_psClient.ClientPipeStream, uLength, iStartPosition));

                    String strRespFromPS = task1.Result;
                    if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                    {
                        // it is a general error msg
                        int iHLLAPIReturnCode = -1;
                        String strEMsg = String.Empty;
                        if (!processGeneralErrorResponse(strRespFromPS, ref iHLLAPIReturnCode, ref strEMsg))
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        }
                        else
                        {
                            rc = (UInt16)iHLLAPIReturnCode;
                        }
                    }
                    else if (!String.IsNullOrEmpty(strRespFromPS))
                    {

                        byte[] bResult = Encoding.ASCII.GetBytes(strRespFromPS);
                        for (int i = 0; i < uLength; i++)
                        {
                            if (i >= bResult.Length)
                            {
                                param2[i] = 0x00;
                            }
                            else
                            {
                                param2[i] = bResult[i];
                            }
                        }

                        if (bResult.Length > uLength)
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.OIA_MACHINE_TRUNCATED;
                        }
                    }



                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }

            }
            else
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            param4 = rc;
            return rc;


        }

        /// <summary>
        /// Set cursor to specific position on presentation space
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func40(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            UInt16 rc = 0;
            

            if (!this.IsPSConnected)
            {
                rc = (UInt16)HLLAPI_RETURN_CODE.SESSION_NOT_EXIST;
            }
            else
            {
                try
                {                  
                    // param4 is the 1-based cursor position; 0 gives POSITION_NOT_IN_FIELD.
                    // Otherwise it is sent 0-based, so 81 goes out as 80. The reply must be an
                    // integer, which becomes the return code directly; anything else gives
                    // ERROR_OCCURRED.
                    UInt16 uPos = param4;
                    if (uPos <= 0)
                    {
                        rc = (UInt16)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD;
                    }
                    else
                    {                        
                        uPos = (UInt16)(uPos - 1);
                        Task<String> task1 = Task.Run<String>(async () =>
                                          await m_functionHelper.SetCursorPosition(m_psClient.ClientPipeStream, uPos));

                        String strRespFromPS = task1.Result;

                        int iR = 0;
                        bool bR = int.TryParse(strRespFromPS, out iR);
                        if (!bR)
                        {
                            rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                        }
                        else
                        {
                            rc = (UInt16)iR;
                        }
                    }
                }
                catch (Exception e)
                {
                    rc = (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }

            }
            param4 = rc;
            return rc;


        }

        /// <summary>
        /// 
        /// get presentation space copy based on seesion parameters (limitation table full presentation space inclusive attributes or not) based on Query Presentation Session function
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func41(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Returns LIMITATION_NOT_SUPPORTED without writing param4 or making a request.
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;
            return rc;

        }


        /// <summary>
        /// Query session attributes (Query Session Status function) without notify ralated information
        /// 
        /// 
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func43(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Returns LIMITATION_NOT_SUPPORTED without writing param4 or making a request.
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;
            return rc;
        }

        /// <summary>
        /// Send system request string to host
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func50(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Returns LIMITATION_NOT_SUPPORTED as the function value only, leaving param4
            // unchanged.
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;

            return rc;
        }

        /// <summary>
        /// query system event or system message (system request associated data)
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func51(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Returns LIMITATION_NOT_SUPPORTED as the function value only, leaving param4
            // unchanged.
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;

            return rc;
        }

        /// <summary>
        /// 
        /// for future use
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func52(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Returns LIMITATION_NOT_SUPPORTED as the function value only, leaving param4
            // unchanged.
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;

            return rc;
        }

        public UInt16 func53(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Returns LIMITATION_NOT_SUPPORTED as the function value only, leaving param4
            // unchanged.
            UInt16 rc = (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;
            return rc;
        }



        /// <summary>
        /// fHELP - new for version 1.0.1.3
        /// 
        /// Purpose: Determine the support for client functions.
        /// 
        /// Input:  NA
        /// 
        /// 
        /// Output: NA
        /// 
        /// 
        /// 
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func90(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            // Unlike most unsupported functions here, func90 and func91 also write the code into
            // param4.
            param4 = (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;
            return (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;
        }

        /// <summary>
        /// fGetSessionParameters - New for version 1.0.1.3
        /// 
        /// Purpose: Query the value of the session parameters per this call.
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func91(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {
            param4 = (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;
            return (UInt16)HLLAPI_RETURN_CODE.LIMITATION_NOT_SUPPORTED;
        }


        /// <summary>
        /// Convert between a presentation space position and row/column
        /// </summary>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        public UInt16 func99(ref UInt16 param1, byte[] param2, ref UInt16 param3, ref UInt16 param4)
        {

            // Converts between a 1-based presentation-space position and a row and column for the
            // session named in param2[0]. param2[1] picks the direction, matched case-sensitively:
            // 'P' for position to row/column and 'R' for the reverse. param4 carries data here,
            // never the return code. The method has no try/catch, so a failed pipe request or an
            // unparsable reply reaches the caller as an exception.
            if (param2[0] == (Byte)' ' || param2[0] == 0)
            {
                return INVALID_SHORT_NAME;
            }


            string strRespFromPS = string.Empty;
            string strShortName = "";

            if (param2[0] > 0)
            {
                char shortname = Convert.ToChar(param2[0]);
                strShortName = shortname.ToString();
            }


            string cmd = "";

            if (param2[1] > 0)
            {
                cmd = Convert.ToChar(param2[1]).ToString();
            }

            if (cmd == "P")
            {
                // In P mode, param4 is the 1-based position, sent 0-based as text; 0 is sent as 0.
                // The reply is read as two ';'-separated name=value parts, row first and then
                // column, so "x=2;y=5" sets param3 to 2 and param4 to 5.
                UInt16 uPos = param4;
                if (uPos > 0)
                {
                    uPos = (UInt16)(uPos - 1);
                }

                Task<String> task1 = Task.Run<String>(async () =>
                    await m_hllapiClientManager.QueryPipeServer(CMD_QUERY_PS,
                                                                strShortName, "P", uPos.ToString()));

                strRespFromPS = task1.Result;

                // A reply of exactly "error" gives ERROR_OCCURRED, and "error=N" with N above 0
                // returns N directly. Any other reply goes on to be parsed.
                if (strRespFromPS.ToUpper() == cstr_Error.ToUpper())
                {
                    return (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }
                else if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                {
                    //it is error message returned from hllapi

                    UInt16 tmpRc = getReturnCode(strRespFromPS);
                    if (tmpRc > 0)
                    {
                        return tmpRc;
                    }
                }
                if (!String.IsNullOrEmpty(strRespFromPS))
                {


                    UInt16 row = 0;
                    UInt16 col = 0;
                    string[] tmpValue = strRespFromPS.Split(new char[] { ';' });

                    if (tmpValue.Length != 0)
                    {
                        if (!String.IsNullOrEmpty(tmpValue[0]))
                        {
                            row = UInt16.Parse(getValue(tmpValue[0]));
                        }
                        if (!String.IsNullOrEmpty(tmpValue[1]))
                        {
                            col = UInt16.Parse(getValue(tmpValue[1]));
                        }
                    }

                    param3 = row;
                    param4 = col;
                }


                return 0;

            }
            else if (cmd == "R")
            {
                // In R mode, param3 is the row and param4 the column, sent as "row,col". The reply
                // is a 0-based position, returned 1-based in param4 with param3 cleared, so a
                // reply of 161 gives param4 162.
                UInt16 uRow = param3;

                UInt16 uCol = param4;


                Task<String> task1 = Task.Run<String>(async () =>
                    await m_hllapiClientManager.QueryPipeServer(CMD_QUERY_PS,
                                                                strShortName,
                                                                "R",
                                                                uRow.ToString() + "," + uCol.ToString()));

                strRespFromPS = task1.Result;

                // These are the same error checks as in P mode: exactly "error" gives
                // ERROR_OCCURRED, and "error=N" with N above 0 returns N.
                if (strRespFromPS.ToUpper() == cstr_Error.ToUpper())
                {
                    return (UInt16)HLLAPI_RETURN_CODE.ERROR_OCCURRED;
                }
                else if (strRespFromPS.ToUpper().StartsWith(cstr_Error_from_Server.ToUpper()))
                {
                    //it is error message returned from hllapi

                    UInt16 tmpRc = getReturnCode(strRespFromPS);
                    if (tmpRc > 0)
                    {
                        return tmpRc;
                    }
                }

                if (!String.IsNullOrEmpty(strRespFromPS))
                {
                    int iR = int.Parse(strRespFromPS);
                    param3 = 0;

                    param4 = (UInt16)(iR + 1);
                    return 0;
                }
            }
            else
            {
                return INVALID_COMMAND;
            }

            // Reached only in R mode when the reply is empty. param3 and param4 are then left as
            // the caller passed them, and 0 is returned.
            return 0;

        }
        #region variables

        /// <summary>
        /// Exact names for SetParameters, indexed 0 to 38 as the trailing comments show.
        /// searchParameter returns the index, so each entry's position must match its SSP_PARAM
        /// value. MAX_SSP_STR must equal the number of initializers, 39, for the array creation to
        /// compile.
        /// </summary>
        static string[] ParamStr = new string[(int)SSP_PARAM.MAX_SSP_STR] {
			/* 
				A set of parameter names.  CONSTELLATION HLLAPI presentation space only
					uses some of these parameters given below.
			*/
			"STRLEN",       //00
		    "STREOT",    //01
		    "SRCHALL",   //02
		    "SRCHFROM",  //03
		    "SRCHFRWD",  //04
		    "SRCHBKWD",  //05
		    "NOATTRB",   //06
		    "ATTRB",     //07
		    "FPAUSE",    //08
		    "IPAUSE",    //09
		    "NOQUIET",   //10
		    "QUIET",     //11
		    "AUTORESET", //12
		    "NORESET",   //13
		    "CONLOG",    //14
		    "CONPHYS",   //15
		    "TROFF",     //16
		    "TRON",      //17
		    "TWAIT",     //18
		    "LWAIT",     //19
		    "NWAIT",     //20
		    "NOEAB",     //21
		    "EAB",       //22
		    "NOXLATE",   //23
		    "XLATE",     //24
		    "NOBLANK",   //25
		    "BLANK",     //26
		    "OLDOIA",    //27
		    "NEWOIA",    //28
		    "DISPLAY",   //29
		    "NODISPLAY", //30
		    "WRITE_SUPER", //31
		    "WRITE_WRITE", //32
		    "WRITE_READ", //33
		    "WRITE_NONE", //34
		    "SUPER_WRITE", //35
		    "READ_WRITE", //36
		    "NOCFGSIZE", //37
		    "CFGSIZE"    //38
		};


        /// <summary>
        /// Prefix names whose value follows the '='. searchParameter reports a match here as 100
        /// plus the index: 100 for "EOT=", 101 for "ESC=" and 102 for "TIMEOUT=".
        /// </summary>
        static string[] ParamStr1 = new string[(int)SSP_PARAM.MAX_SSP_STR1] {
			/* 
				A set of parameter names.  Needed for CONSTELLATION
					HLLAPI presentation space.
			*/
			"EOT=",
		    "ESC=",
		    "TIMEOUT="
		};
        #endregion

    }
}
