// A stand-in for the Flex terminal emulator: reads its sessions from a data file, writes the workspace
// map file, and serves its service pipe and each session's PS and window services pipes until stopped.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Quaberix.DALNOLIN.HLLAPI;

namespace FlexEmulator
{
    public class Emulator
    {
        const int SHORT_NAMES = 94;

        private List<Session> m_sessions = new List<Session>();
        private int m_serviceId;
        private CancellationTokenSource m_stop = new CancellationTokenSource();

        public static String MapPath
        {
            get { return Path.Combine(Path.GetTempPath(), MMFClient.WORKSPACE_NAME); }
        }

        /// <summary>Read the sessions from the data file, write the workspace map and serve the pipes</summary>
        public static Emulator Start(String dataFile)
        {
            Emulator emulator = new Emulator();
            foreach (String line in File.ReadAllLines(dataFile))
            {
                String[] parts = line.Split(' ', 5);
                if (parts[0] == "service")
                {
                    emulator.m_serviceId = int.Parse(parts[1]);
                }
                else if (parts[0] == "session")
                {
                    emulator.m_sessions.Add(new Session(line.Split(' ')));
                }
                else if (parts[0] == "field")
                {
                    emulator.m_sessions.Last().AddField(int.Parse(parts[1]), int.Parse(parts[2]), parts[3] == "P", parts.Length > 4 ? parts[4] : "");
                }
            }
            emulator.writeMap();
            emulator.serve("Flex-HLLAPI-Service_" + emulator.m_serviceId, emulator.answerService);
            foreach (Session session in emulator.m_sessions)
            {
                Func<String, String> answer = line => session.Answer(field(line, 1, true), field(line, 2, false));
                emulator.serve(psPipe(session), answer);
                emulator.serve(wsPipe(session), answer);
            }
            return emulator;
        }

        public void Stop()
        {
            File.Delete(MapPath);
            m_stop.Cancel();
        }

        private static String psPipe(Session session)
        {
            return "Flex-HLLAPI-PS_" + session.ShortName;
        }

        private static String wsPipe(Session session)
        {
            return "Flex-HLLAPI-WS_" + session.ShortName;
        }

        /// <summary>The Workspace struct: a ShortName entry {short name, used, wsid} a session, then the WSID bytes</summary>
        private void writeMap()
        {
            byte[] map = new byte[Marshal.SizeOf<Workspace>()];
            int entry = Marshal.SizeOf<ShortName>();
            for (int i = 0; i < m_sessions.Count; i++)
            {
                BitConverter.GetBytes(m_sessions[i].ShortName).CopyTo(map, i * entry);
                map[i * entry + 2] = 1;
                map[i * entry + 3] = (byte)m_serviceId;
            }
            map[SHORT_NAMES * entry + m_serviceId] = 1;
            File.WriteAllBytes(MapPath, map);
        }

        /// <summary>Value i of a request line param1=..;param2=..;..., decoded from hex when asked</summary>
        private static String field(String line, int i, bool bHex)
        {
            String[] parts = line.Split(';');
            String value = i < parts.Length ? parts[i].Substring(parts[i].IndexOf('=') + 1) : "";
            return bHex ? Session.Decode(value) : value;
        }

        private void serve(String pipeName, Func<String, String> answer)
        {
            Task.Run(async () =>
            {
                while (!m_stop.IsCancellationRequested)
                {
                    NamedPipeServerStream server = new NamedPipeServerStream(pipeName, PipeDirection.InOut,
                        NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    try
                    {
                        await server.WaitForConnectionAsync(m_stop.Token);
                    }
                    catch (OperationCanceledException)
                    {
                        server.Dispose();
                        return;
                    }
                    _ = Task.Run(() => talk(server, answer));
                }
            });
        }

        /// <summary>Answer each request line of one connection with one line</summary>
        private async Task talk(NamedPipeServerStream server, Func<String, String> answer)
        {
            try
            {
                using (server)
                {
                    StreamReader reader = new StreamReader(server);
                    StreamWriter writer = new StreamWriter(server);
                    writer.AutoFlush = true;
                    String line;
                    while ((line = await reader.ReadLineAsync(m_stop.Token)) != null)
                    {
                        String reply;
                        try
                        {
                            reply = answer(line);
                        }
                        catch (Exception)
                        {
                            reply = Session.Error(HLLAPI_RETURN_CODE.ERROR_OCCURRED);
                        }
                        await writer.WriteLineAsync(reply);
                    }
                }
            }
            catch (Exception)
            {
                // the client went away or the emulator stops
            }
        }

        /// <summary>Answer a request of the service pipe: param1 the function, param2 the short name</summary>
        private String answerService(String line)
        {
            String fn = field(line, 0, false);
            String shortName = field(line, 1, true);
            String param3 = field(line, 2, false);
            String param4 = field(line, 3, false);
            Session session = m_sessions.FirstOrDefault(s => shortName.Length > 0 && s.ShortName == shortName[0]);

            if (fn == "10")
            {
                return String.Concat(m_sessions.Select(s =>
                    "SN=" + s.ShortName + ";LN=" + s.LongName + ";ST=" + s.Type + ";SZ=" + s.Size + "\\r\\n"));
            }
            if (fn == "21")
            {
                foreach (Session s in m_sessions)
                {
                    lock (s)
                    {
                        s.Notify = (char)0;
                        s.Reserved = false;
                    }
                }
                return "0";
            }
            if (session == null)
            {
                return (fn == "23" || fn == "24" || fn == "99") ? Session.Error(HLLAPI_RETURN_CODE.SESSION_NOT_EXIST) : "Error";
            }
            lock (session)
            {
                switch (fn)
                {
                    case "RequestPSService":
                        return psPipe(session);
                    case "RequestWSService":
                        return wsPipe(session);
                    case "22":
                        return "SN=" + session.ShortName + ";LN=" + session.LongName + ";ST=" + session.Type
                            + ";CH=0;RO=" + session.Rows + ";CO=" + session.Columns + ";HP=" + session.CodePage;
                    case "23":
                        if (param3.Length != 1 || !"POB".Contains(param3))
                        {
                            return Session.Error(HLLAPI_RETURN_CODE.INVALID_PARAMETER);
                        }
                        session.Notify = param3[0];
                        session.PSUpdated = session.OIAUpdated = false;
                        return "0";
                    case "24":
                        return session.Notify == 0 ? Session.Error(HLLAPI_RETURN_CODE.NOTIFICATION_NOT_SET) : session.QueryUpdates().ToString();
                    case "99":
                        return convert(session, param3, param4);
                    default:
                        return "Error";
                }
            }
        }

        /// <summary>P: 0-based position to 1-based row and column; R: row,column to the 0-based position</summary>
        private static String convert(Session session, String param3, String param4)
        {
            String outside = Session.Error(HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD);
            if (param3 == "P")
            {
                int pos = int.Parse(param4);
                return pos < session.Size ? "row=" + (pos / session.Columns + 1) + ";col=" + (pos % session.Columns + 1) : outside;
            }
            String[] rowCol = param4.Split(',');
            int row = int.Parse(rowCol[0]);
            int col = int.Parse(rowCol[1]);
            bool inside = row >= 1 && row <= session.Rows && col >= 1 && col <= session.Columns;
            return inside ? ((row - 1) * session.Columns + col - 1).ToString() : outside;
        }
    }
}
