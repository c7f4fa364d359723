// A stand-in for the Flex terminal emulator: one session's presentation space (PS), OIA and window,
// answering the commands of the library's FunctionHelper computed from that state.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Quaberix.DALNOLIN.HLLAPI;

namespace FlexEmulator
{
    public class Session
    {
        const int INHIBIT_MILLISECONDS = 1500;
        const int INPUT_INHIBITED = 5;
        const String PROTECTED_ATTRIBUTE = "224";     // 0xE0: the protected bit 0x20 set
        const String UNPROTECTED_ATTRIBUTE = "192";   // 0xC0

        public char ShortName;
        public String LongName;
        public char Type;
        public int Rows;
        public int Columns;
        public int CodePage;

        /// <summary>Host notification mode (P, O or B), 0 when not started</summary>
        public char Notify;
        public bool PSUpdated;
        public bool OIAUpdated;
        public bool Reserved;

        private char[] m_ps;
        private List<int> m_fields = new List<int>();
        private HashSet<int> m_protected = new HashSet<int>();
        private int m_cursor;
        private DateTime m_inhibitedUntil = DateTime.MinValue;

        private short m_x, m_y, m_cx, m_cy;
        private bool m_visible = true;
        private ushort m_sizeState = WINDOWSTATUS.WHLL_RESTORE;

        public Session(String[] parts)
        {
            ShortName = parts[1][0];
            LongName = parts[2];
            Type = parts[3][0];
            Rows = int.Parse(parts[4]);
            Columns = int.Parse(parts[5]);
            CodePage = int.Parse(parts[6]);
            m_ps = new String(' ', Size).ToCharArray();
            m_cx = (short)(Columns * 8);
            m_cy = (short)(Rows * 16);
        }

        /// <summary>The reply error=rc</summary>
        public static String Error(HLLAPI_RETURN_CODE rc)
        {
            return "error=" + (int)rc;
        }

        /// <summary>Text sent through STRUCTCONVERSION.EncodeString</summary>
        public static String Decode(String strHex)
        {
            return Encoding.UTF8.GetString(STRUCTCONVERSION.string2Bytes(strHex));
        }

        public int Size
        {
            get { return Rows * Columns; }
        }

        /// <summary>Add a field: its attribute at row and column (1-based), then its text</summary>
        public void AddField(int row, int column, bool bProtected, String text)
        {
            int attr = (row - 1) * Columns + column - 1;
            m_fields.Add(attr);
            m_fields.Sort();
            if (bProtected)
            {
                m_protected.Add(attr);
            }
            text.CopyTo(0, m_ps, attr + 1, Math.Min(text.Length, Size - attr - 1));
        }

        public int InputInhibited
        {
            get { return DateTime.Now < m_inhibitedUntil ? INPUT_INHIBITED : 0; }
        }

        /// <summary>Index of the field holding pos (a position before the first field is in the last one), -1 when the PS has none</summary>
        private int fieldOf(int pos)
        {
            int f = m_fields.Count - 1;
            while (f >= 0 && m_fields[f] > pos)
            {
                f--;
            }
            return f >= 0 ? f : m_fields.Count - 1;
        }

        private int dataStart(int f)
        {
            return (m_fields[f] + 1) % Size;
        }

        private int fieldLength(int f)
        {
            return (m_fields[(f + 1) % m_fields.Count] - m_fields[f] - 1 + Size) % Size;
        }

        private String fieldText(int f)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < fieldLength(f); i++)
            {
                sb.Append(m_ps[(dataStart(f) + i) % Size]);
            }
            return sb.ToString();
        }

        /// <summary>Whether the operator may type at pos: in an unprotected field, not on its attribute</summary>
        private bool isInput(int pos)
        {
            int f = fieldOf(pos);
            return f < 0 || (m_fields[f] != pos && !m_protected.Contains(m_fields[f]));
        }

        /// <summary>The field that a HLLAPI code names from pos: T this, N/P next/previous, with P/U protected/unprotected</summary>
        private int findField(String code, int pos)
        {
            code = code.PadRight(2);
            int f = fieldOf(pos);
            if (f < 0 || code[0] == 'T')
            {
                return f;
            }
            int step = code[0] == 'N' ? 1 : -1;
            for (int t = f + step; t >= 0 && t < m_fields.Count; t += step)
            {
                if (code[1] == ' ' || (code[1] == 'P') == m_protected.Contains(m_fields[t]))
                {
                    return t;
                }
            }
            return -1;
        }

        private String oia()
        {
            String line = "4" + ShortName + " " + LongName + (InputInhibited != 0 ? " X SYSTEM" : " READY") + (Reserved ? " RESERVED" : "");
            return line.PadRight(Columns);
        }

        private String sendKey(String keys)
        {
            if (InputInhibited != 0)
            {
                return Error((HLLAPI_RETURN_CODE)INPUT_INHIBITED);
            }
            for (int i = 0; i < keys.Length; i++)
            {
                char c = keys[i];
                if (c == '@' && i + 1 < keys.Length && keys[++i] != '@')
                {
                    if (keys[i] == 'T')
                    {
                        tab();
                    }
                    else if (keys[i] == 'E')
                    {
                        m_inhibitedUntil = DateTime.Now.AddMilliseconds(INHIBIT_MILLISECONDS);
                        PSUpdated = OIAUpdated = true;
                    }
                    else
                    {
                        return Error(HLLAPI_RETURN_CODE.INVALID_PARAMETER);
                    }
                    continue;
                }
                if (!isInput(m_cursor))
                {
                    return Error((HLLAPI_RETURN_CODE)INPUT_INHIBITED);
                }
                m_ps[m_cursor] = c;
                m_cursor = (m_cursor + 1) % Size;
                PSUpdated = true;
            }
            return "0";
        }

        /// <summary>Move the cursor to the start of the next unprotected field</summary>
        private void tab()
        {
            int f = fieldOf(m_cursor);
            for (int k = 1; k <= m_fields.Count; k++)
            {
                int t = (f + k) % m_fields.Count;
                if (!m_protected.Contains(m_fields[t]) && fieldLength(t) > 0)
                {
                    m_cursor = dataStart(t);
                    return;
                }
            }
            m_cursor = 0;
        }

        /// <summary>Copy text into the PS at pos: 5 when a position is protected, 6 when it runs past the end</summary>
        private String copyString2PS(String text, int pos)
        {
            int n = Math.Min(text.Length, Size - pos);
            for (int i = 0; i < n; i++)
            {
                if (!isInput(pos + i))
                {
                    return "5";
                }
            }
            text.CopyTo(0, m_ps, pos, n);
            PSUpdated = true;
            return n < text.Length ? "6" : "0";
        }

        /// <summary>Copy text into the field holding pos, from its start: 5 when it is protected, 6 when truncated</summary>
        private String copyString2Field(String text, int pos)
        {
            int f = fieldOf(pos);
            if (f < 0)
            {
                return Error(HLLAPI_RETURN_CODE.TARGET_NOT_FOUND);
            }
            if (m_protected.Contains(m_fields[f]))
            {
                return "5";
            }
            int n = Math.Min(text.Length, fieldLength(f));
            for (int i = 0; i < n; i++)
            {
                m_ps[(dataStart(f) + i) % Size] = text[i];
            }
            PSUpdated = true;
            return n < text.Length ? "6" : "0";
        }

        private String searchField(String text, int pos)
        {
            int f = fieldOf(pos);
            int i = f < 0 ? -1 : fieldText(f).IndexOf(text, StringComparison.Ordinal);
            return i < 0 ? "-1" : ((dataStart(f) + i) % Size).ToString();
        }

        /// <summary>position-state or length-state of the field a code names: state 24 when there is none, 28 when its length is 0</summary>
        private String fieldInfo(String code, int pos, bool bLength)
        {
            int f = findField(code, pos);
            if (f < 0)
            {
                return "0-" + (int)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND;
            }
            int len = fieldLength(f);
            int state = len == 0 ? (int)HLLAPI_RETURN_CODE.TARGET_NOT_FOUND1 : 0;
            return (bLength ? len : dataStart(f)) + "-" + state;
        }

        /// <summary>Apply a WHLL_SET request to the window, then report the window in the PWSSTRUCT</summary>
        private String windowStatus(byte[] bytes)
        {
            PWSSTRUCT pws = STRUCTCONVERSION.fromBytes<PWSSTRUCT>(bytes);
            ushort status = (ushort)pws.Status;
            if (pws.Request == WINDOWSTATUSQUERY.WHLL_SET)
            {
                if ((status & WINDOWSTATUS.WHLL_SIZE) != 0)
                {
                    m_cx = pws.cx;
                    m_cy = pws.cy;
                }
                if ((status & WINDOWSTATUS.WHLL_MOVE) != 0)
                {
                    m_x = pws.X;
                    m_y = pws.Y;
                }
                m_visible = (status & WINDOWSTATUS.WHLL_HIDE) != 0 ? false : (status & WINDOWSTATUS.WHLL_SHOW) != 0 ? true : m_visible;
                foreach (ushort state in new ushort[] { WINDOWSTATUS.WHLL_MINIMIZE, WINDOWSTATUS.WHLL_MAXIMIZE, WINDOWSTATUS.WHLL_RESTORE })
                {
                    m_sizeState = (status & state) != 0 ? state : m_sizeState;
                }
            }
            pws.Status = (WSFLAGS)((m_visible ? WINDOWSTATUS.WHLL_SHOW : WINDOWSTATUS.WHLL_HIDE) | m_sizeState);
            pws.X = m_x;
            pws.Y = m_y;
            pws.cx = m_cx;
            pws.cy = m_cy;
            byte[] reply = new byte[bytes.Length];
            GCHandle handle = GCHandle.Alloc(reply, GCHandleType.Pinned);
            Marshal.StructureToPtr(pws, handle.AddrOfPinnedObject(), false);
            handle.Free();
            return Convert.ToHexString(reply);
        }

        /// <summary>Answer one command of the session's PS or window services pipe</summary>
        public String Answer(String command, String param)
        {
            // param: hex text, hex text and position, length and position, or position
            String[] args = param.Split(',');
            Func<String> text = () => Decode(args[0]);
            int pos;
            int.TryParse(args[args.Length - 1], out pos);
            String outside = Error(HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD);
            String notFound = Error(HLLAPI_RETURN_CODE.TARGET_NOT_FOUND);
            lock (this)
            {
                switch (command)
                {
                    case "GetOIASTATUS":
                    case "Wait":
                        return InputInhibited.ToString();
                    case "SendKey":
                        return sendKey(text());
                    case "CopyPS":
                        return new String(m_ps);
                    case "CopyOIA":
                        return oia();
                    case "SearchPS":
                        return pos < Size ? new String(m_ps).IndexOf(text(), pos, StringComparison.Ordinal).ToString() : "-1";
                    case "GetCursorPosition":
                        return m_cursor.ToString();
                    case "SetCursorPosition":
                        m_cursor = pos < Size ? pos : m_cursor;
                        return pos < Size ? "0" : ((int)HLLAPI_RETURN_CODE.POSITION_NOT_IN_FIELD).ToString();
                    case "CopyPS2String":
                        return pos < Size ? new String(m_ps, pos, Math.Min(int.Parse(args[0]), Size - pos)) : outside;
                    case "ReserveSession":
                    case "ReleaseSession":
                        Reserved = command == "ReserveSession";
                        OIAUpdated = true;
                        return InputInhibited.ToString();
                    case "QueryFieldAttribute":
                        return pos >= Size ? "-7" : m_fields.Count == 0 ? "0" : m_protected.Contains(m_fields[fieldOf(pos)]) ? PROTECTED_ATTRIBUTE : UNPROTECTED_ATTRIBUTE;
                    case "CopyString2PS":
                        return pos < Size ? copyString2PS(text(), pos) : outside;
                    case "CopyString2Field":
                        return pos < Size ? copyString2Field(text(), pos) : outside;
                    case "CopyField2String":
                        return pos >= Size ? outside : m_fields.Count == 0 ? notFound : fieldText(fieldOf(pos));
                    case "SearchField":
                        return searchField(text(), pos);
                    case "findFieldPosition":
                    case "findFieldLength":
                        return fieldInfo(text(), pos, command == "findFieldLength");
                    case "QueryWindowStatus":
                        return windowStatus(STRUCTCONVERSION.string2Bytes(param));
                    default:
                        return Error(HLLAPI_RETURN_CODE.INVALID_PARAMETER);
                }
            }
        }

        /// <summary>21 OIA updated, 22 PS updated, 23 both, 0 neither, since the last start or query</summary>
        public int QueryUpdates()
        {
            int updates = (PSUpdated ? 22 : 0) + (OIAUpdated ? 21 : 0);
            PSUpdated = OIAUpdated = false;
            return updates > 22 ? 23 : updates;
        }
    }
}
