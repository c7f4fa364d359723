using System;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;

namespace Quaberix.DALNOLIN.HLLAPI
{
    /// <summary>
    /// Sends the presentation space commands of Functions on a session pipe and returns their replies.
    /// A parameter of several values joins them with ','; text goes through STRUCTCONVERSION.EncodeString.
    /// </summary>
    public class FunctionHelper
    {
        /// <summary>
        /// Send a command and read its reply line: SendRequest2Pipe reads it only for commands named Get...
        /// </summary>
        private static async Task<String> request(NamedPipeClientStream clientStream, String strCmd, String strParam)
        {
            String strResp = await HLLAPIClientManager.SendRequest2Pipe(clientStream, strCmd, strParam);
            if (strCmd.StartsWith("Get", StringComparison.CurrentCultureIgnoreCase) || !clientStream.IsConnected)
            {
                return strResp;
            }
            return await new StreamReader(clientStream).ReadLineAsync() ?? "";
        }

        private static String textAt(String strText, int iPos)
        {
            return STRUCTCONVERSION.EncodeString(strText) + "," + iPos;
        }

        /// <returns>empty or a return code, or error=rc</returns>
        public Task<String> SendKey(NamedPipeClientStream clientStream, String strKeys)
        {
            return request(clientStream, "SendKey", STRUCTCONVERSION.EncodeString(strKeys));
        }

        /// <returns>the input inhibited flag</returns>
        public Task<String> Wait(NamedPipeClientStream clientStream)
        {
            return request(clientStream, "Wait", "");
        }

        public Task<String> CopyPS(NamedPipeClientStream clientStream)
        {
            return request(clientStream, "CopyPS", "");
        }

        /// <returns>0-based position, negative when not found</returns>
        public Task<String> SearchPS(NamedPipeClientStream clientStream, String strText, int iPos)
        {
            return request(clientStream, "SearchPS", textAt(strText, iPos));
        }

        /// <returns>0-based cursor position</returns>
        public Task<String> GetCursorPosition(NamedPipeClientStream clientStream)
        {
            return request(clientStream, "GetCursorPosition", "");
        }

        public Task<String> CopyPS2String(NamedPipeClientStream clientStream, int iLen, int iPos)
        {
            return request(clientStream, "CopyPS2String", iLen + "," + iPos);
        }

        /// <returns>the input inhibited flag</returns>
        public Task<String> ReserveSession(NamedPipeClientStream clientStream)
        {
            return request(clientStream, "ReserveSession", "");
        }

        public Task<String> ReleaseSession(NamedPipeClientStream clientStream)
        {
            return request(clientStream, "ReleaseSession", "");
        }

        public Task<String> CopyOIA(NamedPipeClientStream clientStream)
        {
            return request(clientStream, "CopyOIA", "");
        }

        /// <returns>the attribute byte, 0 when the PS has no fields, -7 when the position is outside the PS</returns>
        public async Task<int> QueryFieldAttribute(NamedPipeClientStream clientStream, UInt16 uPos)
        {
            return int.Parse(await request(clientStream, "QueryFieldAttribute", uPos.ToString()));
        }

        /// <returns>a return code or error=rc</returns>
        public Task<String> CopyString2PS(NamedPipeClientStream clientStream, String strText, int iPos)
        {
            return request(clientStream, "CopyString2PS", textAt(strText, iPos));
        }

        /// <returns>0-based position when found in the field at iPos</returns>
        public Task<String> SearchField(NamedPipeClientStream clientStream, String strText, int iPos)
        {
            return request(clientStream, "SearchField", textAt(strText, iPos));
        }

        /// <returns>position-state, state 0, 24 (not found) or 28 (field length 0)</returns>
        public Task<String> findFieldPosition(NamedPipeClientStream clientStream, String strCode, int iPos)
        {
            return request(clientStream, "findFieldPosition", textAt(strCode, iPos));
        }

        /// <returns>length-state, state 0, 24 (not found) or 28 (field length 0)</returns>
        public Task<String> findFieldLength(NamedPipeClientStream clientStream, String strCode, int iPos)
        {
            return request(clientStream, "findFieldLength", textAt(strCode, iPos));
        }

        /// <returns>a return code or error=rc</returns>
        public Task<String> CopyString2Field(NamedPipeClientStream clientStream, String strText, int iPos)
        {
            return request(clientStream, "CopyString2Field", textAt(strText, iPos));
        }

        public Task<String> CopyField2String(NamedPipeClientStream clientStream, UInt16 uLen, int iPos)
        {
            return request(clientStream, "CopyField2String", uLen + "," + iPos);
        }

        /// <returns>a return code</returns>
        public Task<String> SetCursorPosition(NamedPipeClientStream clientStream, UInt16 uPos)
        {
            return request(clientStream, "SetCursorPosition", uPos.ToString());
        }

        /// <returns>the PWSSTRUCT bytes back, in the form STRUCTCONVERSION.string2Bytes reads</returns>
        public Task<String> QueryWindowStatus(NamedPipeClientStream clientStream, byte[] bytesPWS)
        {
            return request(clientStream, "QueryWindowStatus", Convert.ToHexString(bytesPWS));
        }
    }
}
