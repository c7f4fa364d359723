/*
 * Sends requests to local named-pipe services and returns each one-line reply. A service ID is
 * looked up by short name through MMFClient, then a pipe named "Flex-HLLAPI-Service_" plus that ID
 * is opened. One "paramN=" line is written, one reply line is read, and the pipe is disconnected.
 * QueryAllPipeServices repeats this for every ID marked in use and joins the replies.
 * addPipeClient uses QueryPipeServer's reply as the name of a new PipeClient and keeps it in a
 * list that getExisting searches and closeAll empties.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using System.IO.Pipes;

namespace Quaberix.DALNOLIN.HLLAPI
{
    public class HLLAPIClientManager
    {
        /// <summary>
        /// Holds the clients built by addPipeClient; getExisting searches it, and removePipeClient
        /// and closeAll take entries out.
        /// </summary>
        private List<PipeClient> m_pipeClients = new List<PipeClient>();

        /// <summary>
        /// Holds the pipe for the query in progress; both query methods create it and set it back
        /// to null once the query ends.
        /// </summary>
        private PipeClient m_service;

        /// <summary>
        ///  Query names of the pipe server
        /// </summary>
        /// <param name="sType">PS, WS, FT, F99, FSS</param>
        /// <param name="hllapiShortName"></param>
        /// <param name="param3"></param>
        /// <param name="param4"></param>
        /// <returns></returns>
        internal async Task<string> QueryPipeServer(string sType, string hllapiShortName, string param3, string param4)
        {
            string queryResponse = string.Empty;
            // A blank or unregistered short name gives 0, so the query goes to
            // "Flex-HLLAPI-Service_0"; an ID of 3 gives "Flex-HLLAPI-Service_3", since the byte is
            // appended as its decimal value.
            byte serviceName = GetServiceName(hllapiShortName);
            if (m_service == null)
            {
                m_service = new PipeClient("Flex-HLLAPI-Service_" + serviceName);
            }
            await m_service.startClientPipe();

            // If the connect did not succeed, nothing is sent and the method still disconnects and
            // returns an empty string.
            if (m_service.ClientPipeStream.IsConnected)
            {
                NamedPipeClientStream stream = m_service.ClientPipeStream;
                StreamWriter sw = new StreamWriter(stream);
                sw.AutoFlush = true;
                StreamReader reader = new StreamReader(stream);

                string fn = string.Empty;
                // The numeric codes match FUNCTIONCODE values: 22 QUERYSESSIONSTATUS, 99 CONVERT,
                // 9 SETSESSIONPARAMETERS, and 23 to 25 for starting, querying and stopping host
                // notification.
                if (sType == "PS")
                {
                    fn = "RequestPSService";
                }
                else if (sType == "WS")
                {
                    fn = "RequestWSService";
                }
                else if (sType == "FT")
                {
                    fn = "RequestFTService";
                }
                else if (sType == "FSS")
                {
                    fn = "22";
                }
                else if (sType == "F99")
                {
                    fn = "99";
                }
                else if (sType == "FSP")
                {
                    fn = "9";
                }
                else if (sType == "FSTRNOTI")
                {
                    fn = "23";
                }
                else if (sType == "FQURNOTI")
                {
                    fn = "24";
                }
                else if (sType == "FSTPNOTI")
                {
                    fn = "25";
                }
                else
                {
                    // An unknown request type closes the pipe and clears the field before
                    // returning, so nothing is written to the service.
                    await m_service.disconnectClientPipe();
                    m_service = null;
                    return string.Empty;
                }

                // For "PS", short name "A" and empty parameters, the line is
                // "param1=RequestPSService;param2=" plus the encoded "A", then ";param3=;param4=".
                await sw.WriteLineAsync("param1=" + fn + ";param2=" + toBytesString(hllapiShortName) + ";param3=" + param3 + ";param4=" + param4);

                // WaitForPipeDrain is only called on Windows; it waits until the server has read
                // the written bytes.
                if (OperatingSystem.IsWindows()) stream.WaitForPipeDrain();

                // ReadLineAsync returns null if the server closes the pipe without replying, so
                // callers can get null here.
                queryResponse = await reader.ReadLineAsync();
            }

            await m_service.disconnectClientPipe();
            m_service = null;

            return queryResponse;
        }

        internal async Task<string> QueryAllPipeServices(string sType, string param3, string param4)
        {
            string queryResponse = string.Empty;
            string hllapiShortName = string.Empty;

            MMFClient mmfClient = new MMFClient();
            // Each index is a service ID, and a value of 1 marks that service as in use; only
            // those are queried.
            byte[] wsid = mmfClient.GetWSIDs();
            for (int i = 0; i < wsid.Length; i++)
            {
                if (wsid[i] == 1)
                {
                    m_service = new PipeClient("Flex-HLLAPI-Service_" + i);
                    await m_service.startClientPipe();

                    if (m_service.ClientPipeStream.IsConnected)
                    {
                        NamedPipeClientStream stream = m_service.ClientPipeStream;
                        StreamWriter sw = new StreamWriter(stream);
                        sw.AutoFlush = true;
                        StreamReader reader = new StreamReader(stream);

                        string fn = string.Empty;
                        // Only FQS (QUERYSESSIONS, 10) and FRS (RESETSYSTEM, 21) are sent; any
                        // other type returns an empty string at the first connected service.
                        if (sType == "FQS")
                        {
                            fn = "10";
                        }
                        else if (sType == "FRS")
                        {
                            fn = "21";
                        }
                        else
                        {
                            await m_service.disconnectClientPipe();
                            m_service = null;
                            return string.Empty;
                        }

                        // hllapiShortName stays empty here, so param2 always carries the encoding
                        // of an empty string.
                        await sw.WriteLineAsync("param1=" + fn + ";param2=" + toBytesString(hllapiShortName) + ";param3=" + param3 + ";param4=" + param4);

                        if (OperatingSystem.IsWindows()) stream.WaitForPipeDrain();

                        string s = await reader.ReadLineAsync();
                        // Replies are joined with no separator, and a null reply adds nothing.
                        queryResponse += s;
                    }

                    await m_service.disconnectClientPipe();
                    m_service = null;
                    // Blocks the calling thread for 250 ms before the next service is tried.
                    System.Threading.Thread.Sleep(250);
                }
            }

            return queryResponse;
        }

        private byte GetServiceName(string hllapiShortName)
        {
            if (string.IsNullOrEmpty(hllapiShortName) || string.IsNullOrWhiteSpace(hllapiShortName))
            {
                return 0;
            }

            // Only the first character is used, so "AB" is looked up as 'A'.
            char shortName = hllapiShortName.ToCharArray()[0];

            MMFClient mmfClient = new MMFClient();
            ShortName shName = mmfClient.GetShortnameInfo(shortName);
            // The ID is returned only when the stored record has the same character and its used
            // flag is 1.
            if (shName.shortName == shortName && shName.used == 1)
            {
                return shName.wsid;
            }

            return 0;
        }

        public void closeAll()
        {
            // Runs backward because the finally block removes each client from the list during the
            // loop. Disconnect errors are ignored and the entry is always removed.
            for (int i = (m_pipeClients.Count - 1); i >= 0; i--)
            {
                PipeClient pipeClient = m_pipeClients[i];

                try
                {
                    if (pipeClient.IsConnected)
                    {
                        bool bRes = Task.Run(async () => { return await pipeClient.disconnectClientPipe(); }).Result;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    removePipeClient(pipeClient);
                }
            }
        }

        public PipeClient getExisting(string sType, string hllapiShortName)
        {
            foreach (PipeClient client in m_pipeClients)
            {
                // The first match wins; addPipeClient does not check for duplicates, so later
                // clients with the same key are never returned here.
                if (client.HLLAPIShortName == hllapiShortName && client.RequestType == sType)
                {
                    return client;
                }
            }

            return null;
        }

        public async Task<PipeClient> addPipeClient(string sType, string hllapiShortName)
        {
            string name = string.Empty;
            PipeClient job = null;

            // Waits synchronously for the reply, which becomes the new client's pipe name. An
            // empty, null or "Error" reply adds nothing and returns null.
            name = Task.Run(async () => { return await QueryPipeServer(sType, hllapiShortName, "", ""); }).Result;
            if (!(string.IsNullOrEmpty(name)) && name != "Error")
            {
                job = new PipeClient(name);
                job.HLLAPIShortName = hllapiShortName;
                job.RequestType = sType;
                m_pipeClients.Add(job);
            }

            return job;
        }

        public void removePipeClient(PipeClient client)
        {
            m_pipeClients.Remove(client);
        }

        private string toBytesString(string strParm)
        {
            return STRUCTCONVERSION.EncodeString(strParm);
        }

        public async static Task<string> SendRequest2Pipe(NamedPipeClientStream clientStream, string strCmd, string strParam)
        {
            // A missing or disconnected stream returns an empty string without writing.
            if(clientStream == null || !clientStream.IsConnected)
            {
                return "";
            }

            StreamWriter writer = new StreamWriter(clientStream);
            writer.AutoFlush = true;
            // This format carries only three parameters, with "command" as param1.
            await writer.WriteLineAsync("param1=command;param2=" + STRUCTCONVERSION.EncodeString(strCmd) + ";param3=" + strParam);
            if (OperatingSystem.IsWindows()) clientStream.WaitForPipeDrain();

            // Only commands starting with "Get", in any case, wait for a reply line; all others
            // return an empty string right after writing.
            if(strCmd.StartsWith("Get", StringComparison.CurrentCultureIgnoreCase)) {
                StreamReader reader = new StreamReader(clientStream);
                var dat = await reader.ReadLineAsync();
                if (dat == null)
                {
                    return "";
                }
                return dat;
            }

            return "";
        }
    }
}
