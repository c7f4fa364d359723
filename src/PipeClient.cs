using System;
using System.IO.Pipes;
using System.Threading.Tasks;

namespace Quaberix.DALNOLIN.HLLAPI
{
    /// <summary>
    /// Client end of one named pipe of the Flex terminal emulator
    /// </summary>
    public class PipeClient
    {
        const int CONNECT_TIMEOUT = 2000;

        private NamedPipeClientStream m_clientPipeStream;

        public PipeClient(String pipeName)
        {
            m_clientPipeStream = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
        }

        public String HLLAPIShortName { get; set; }

        /// <summary>
        /// PS, WS, ...: the service this pipe was requested for
        /// </summary>
        public String RequestType { get; set; }

        public NamedPipeClientStream ClientPipeStream
        {
            get { return m_clientPipeStream; }
        }

        public bool IsConnected
        {
            get { return m_clientPipeStream.IsConnected; }
        }

        /// <summary>
        /// Connect to the pipe, waiting at most CONNECT_TIMEOUT milliseconds
        /// </summary>
        /// <returns>whether it connected</returns>
        public async Task<bool> startClientPipe()
        {
            try
            {
                await m_clientPipeStream.ConnectAsync(CONNECT_TIMEOUT);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public async Task<bool> disconnectClientPipe()
        {
            await m_clientPipeStream.DisposeAsync();
            return true;
        }
    }
}
