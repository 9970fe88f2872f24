// Stand-in for SQL Server: a small TDS front that runs each stored-procedure call on PostgreSQL.
//
// It speaks just enough of the TDS protocol (version 7.4) for a SQL Server client that opens
// connections and calls stored procedures by name (RPC requests):
//   PRELOGIN (no encryption), LOGIN7 (opens a PostgreSQL connection with the same credentials),
//   RPC (procedure by name; INTN, FLTN, BITN, DATEN, DATETIMN and (N)(VAR)CHAR parameters).
// A call to SP_Foo(@A, @B, @Out OUTPUT) runs "SELECT * FROM sp_foo(a => $1, b => $2)"; output
// parameters are taken from the columns of the returned row, otherwise the rows go back as a
// result set. PostgreSQL errors come back as SQL Server error 50000.
//
// Environment: TDS_PORT (listen port on 127.0.0.1, default 1433), PGHOST (default 127.0.0.1),
// PGPORT (default 5432).

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

static class Program
{
    static int nextSpid = 51;

    static int Main()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        int port = EnvInt("TDS_PORT", 1433);
        string pgHost = Environment.GetEnvironmentVariable("PGHOST");
        if (string.IsNullOrEmpty(pgHost)) pgHost = "127.0.0.1";
        int pgPort = EnvInt("PGPORT", 5432);

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port} (PostgreSQL at {pgHost}:{pgPort})");
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            client.NoDelay = true;
            int spid = Interlocked.Increment(ref nextSpid);
            var thread = new Thread(() => new TdsConnection(client, pgHost, pgPort, spid).Run());
            thread.IsBackground = true;
            thread.Start();
        }
    }

    static int EnvInt(string name, int fallback)
    {
        string v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? fallback : int.Parse(v, CultureInfo.InvariantCulture);
    }
}

// One RPC parameter as the client sent it.
sealed class RpcParam
{
    public string Name;       // as sent, e.g. "@MobileNo"
    public bool Output;       // fByRefValue
    public byte Type;         // TDS type byte
    public int MaxLen;        // declared length (bytes; 0xFFFF for (n)varchar(max))
    public byte[] Collation;  // string types only
    public string Text;       // value in invariant text form, null for NULL
}

// A SQL Server error to send back (error token + DONE with the error bit).
sealed class TdsError : Exception
{
    public readonly int Number;
    public readonly byte Class;
    public TdsError(string message, int number = 50000, byte cls = 16) : base(message) { Number = number; Class = cls; }
}

sealed class TdsConnection
{
    // Packet types.
    const byte PktRpc = 3, PktReply = 4, PktAttention = 6, PktLogin7 = 16, PktPrelogin = 18;
    // Token types.
    const byte TokColMetadata = 0x81, TokReturnStatus = 0x79, TokReturnValue = 0xAC, TokError = 0xAA,
               TokLoginAck = 0xAD, TokEnvChange = 0xE3, TokRow = 0xD1,
               TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF;
    // Data types.
    const byte TInt = 0x26, TBit = 0x68, TFloat = 0x6D, TDate = 0x28, TDateTime = 0x6F,
               TNVarChar = 0xE7, TNChar = 0xEF, TVarChar = 0xA7, TChar = 0xAF;
    // DONE status bits.
    const ushort DoneFinal = 0, DoneMore = 0x1, DoneError = 0x2, DoneCount = 0x10, DoneAttn = 0x20;

    // SQL_Latin1_General_CP1_CI_AS: LCID 1033, case-insensitive, sort id 52 (code page 1252).
    static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly Encoding Ansi = Encoding.GetEncoding(1252);
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    readonly TcpClient client;
    readonly Stream net;
    readonly string pgHost;
    readonly int pgPort;
    readonly int spid;
    int packetSize = 4096;
    byte packetId;
    NpgsqlConnection pg;

    public TdsConnection(TcpClient client, string pgHost, int pgPort, int spid)
    {
        this.client = client;
        net = client.GetStream();
        this.pgHost = pgHost;
        this.pgPort = pgPort;
        this.spid = spid;
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                byte[] msg = ReadMessage(out byte type);
                if (msg == null) break;
                // This stub answers only PRELOGIN, LOGIN7, RPC and attention packets. An RPC sent
                // before a successful login, a SQL batch or any other packet gets the "Only
                // stored-procedure calls" error. SQL Server instead runs SQL batches as well.
                // Attention is answered with a DONE carrying the attention bit and nothing more,
                // because each call here has already finished by the time the next packet is read.
                if (type == PktPrelogin) Send(Prelogin());
                else if (type == PktLogin7) { if (!Login(msg)) break; }
                else if (type == PktRpc && pg != null) Send(Rpc(msg));
                else if (type == PktAttention) Send(Done(TokDone, DoneAttn, 0, 0));
                else Send(ErrorReply(new TdsError("Only stored-procedure calls are supported."), "", TokDone));
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        catch (Exception e) { Console.Error.WriteLine("connection " + spid + ": " + e); }
        finally
        {
            pg?.Dispose();
            client.Dispose();
        }
    }

    // ---- packets ----

    // Reads one whole message (all packets up to end-of-message); null at end of stream.
    byte[] ReadMessage(out byte type)
    {
        type = 0;
        var body = new MemoryStream();
        var header = new byte[8];
        while (true)
        {
            int got = 0;
            while (got < 8)
            {
                int n = net.Read(header, got, 8 - got);
                if (n == 0)
                {
                    if (got == 0 && body.Length == 0) return null;
                    throw new IOException("connection closed inside a packet");
                }
                got += n;
            }
            type = header[0];
            int length = (header[2] << 8) | header[3];
            if (length < 8) throw new IOException("bad packet length");
            var payload = new byte[length - 8];
            net.ReadExactly(payload, 0, payload.Length);
            body.Write(payload, 0, payload.Length);
            if ((header[1] & 0x01) != 0) return body.ToArray();
        }
    }

    // Sends a reply message split into packets of the negotiated size.
    void Send(byte[] payload)
    {
        int chunk = packetSize - 8;
        int pos = 0;
        do
        {
            int len = Math.Min(chunk, payload.Length - pos);
            bool last = pos + len >= payload.Length;
            var packet = new byte[len + 8];
            packet[0] = PktReply;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((len + 8) >> 8);
            packet[3] = (byte)(len + 8);
            packet[4] = (byte)(spid >> 8);
            packet[5] = (byte)spid;
            packet[6] = ++packetId;
            Buffer.BlockCopy(payload, pos, packet, 8, len);
            net.Write(packet, 0, packet.Length);
            pos += len;
        } while (pos < payload.Length);
        net.Flush();
    }

    // ---- PRELOGIN / LOGIN7 ----

    byte[] Prelogin()
    {
        // Options: VERSION, ENCRYPTION (not supported), INSTOPT (0 = matches), MARS (off).
        byte[][] data =
        {
            new byte[] { 16, 0, 0x03, 0xE8, 0, 0 },
            new byte[] { 2 },
            new byte[] { 0 },
            new byte[] { 0 },
        };
        // The ENCRYPTION option sends 2 (encryption not supported), so the client must go on
        // without TLS. SQL Server can negotiate encryption at this step.
        byte[] ids = { 0, 1, 2, 4 };
        var w = new Writer();
        int offset = ids.Length * 5 + 1;
        for (int i = 0; i < ids.Length; i++)
        {
            w.U8(ids[i]);
            w.U8((byte)(offset >> 8)); w.U8((byte)offset);
            w.U8((byte)(data[i].Length >> 8)); w.U8((byte)data[i].Length);
            offset += data[i].Length;
        }
        w.U8(0xFF);
        foreach (var d in data) w.Bytes(d);
        return w.ToArray();
    }

    bool Login(byte[] m)
    {
        uint tdsVersion = BitConverter.ToUInt32(m, 4);
        int requestedPacket = (int)BitConverter.ToUInt32(m, 8);
        string user = LoginString(m, 40);
        string password = LoginPassword(m, 44);
        string database = LoginString(m, 68);

        try
        {
            var csb = new NpgsqlConnectionStringBuilder
            {
                Host = pgHost,
                Port = pgPort,
                Username = user,
                Password = password,
                ApplicationName = "tds",
            };
            if (database.Length > 0) csb.Database = database;
            pg = new NpgsqlConnection(csb.ConnectionString);
            pg.Open();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine($"login failed for '{user}': {e.Message}");
            pg?.Dispose();
            pg = null;
            Send(ErrorReply(new TdsError($"Login failed for user '{user}'.", 18456, 14), "", TokDone));
            return false;
        }

        int newPacketSize = requestedPacket == 0 ? 4096 : Math.Clamp(requestedPacket, 512, 32767);
        var w = new Writer();
        EnvChange(w, 1, BVarChar(pg.Database), BVarChar("master"));
        EnvChange(w, 7, BVarByte(DefaultCollation), BVarByte(new byte[0]));
        EnvChange(w, 2, BVarChar("us_english"), BVarChar(""));

        var ack = new Writer();
        ack.U8(1);                                   // interface: SQL
        ack.U8((byte)(tdsVersion >> 24)); ack.U8((byte)(tdsVersion >> 16));
        ack.U8((byte)(tdsVersion >> 8)); ack.U8((byte)tdsVersion);
        ack.BVarChar("SQL Server");
        ack.Bytes(new byte[] { 16, 0, 0x03, 0xE8 }); // 16.0.1000
        w.U8(TokLoginAck); w.U16((ushort)ack.Length); w.Bytes(ack.ToArray());

        EnvChange(w, 4, BVarChar(newPacketSize.ToString(Inv)), BVarChar(packetSize.ToString(Inv)));
        w.Bytes(Done(TokDone, DoneFinal, 0, 0));
        Send(w.ToArray());
        packetSize = newPacketSize;
        return true;
    }

    static string LoginString(byte[] m, int at)
    {
        int offset = BitConverter.ToUInt16(m, at), chars = BitConverter.ToUInt16(m, at + 2);
        return Encoding.Unicode.GetString(m, offset, chars * 2);
    }

    static string LoginPassword(byte[] m, int at)
    {
        int offset = BitConverter.ToUInt16(m, at), chars = BitConverter.ToUInt16(m, at + 2);
        var bytes = new byte[chars * 2];
        for (int i = 0; i < bytes.Length; i++)
        {
            int b = m[offset + i] ^ 0xA5;
            bytes[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
        }
        return Encoding.Unicode.GetString(bytes);
    }

    static byte[] BVarChar(string s) { var w = new Writer(); w.BVarChar(s); return w.ToArray(); }
    static byte[] BVarByte(byte[] b) { var w = new Writer(); w.U8((byte)b.Length); w.Bytes(b); return w.ToArray(); }

    static void EnvChange(Writer w, byte kind, byte[] newValue, byte[] oldValue)
    {
        w.U8(TokEnvChange);
        w.U16((ushort)(1 + newValue.Length + oldValue.Length));
        w.U8(kind);
        w.Bytes(newValue);
        w.Bytes(oldValue);
    }

    // ---- RPC ----

    byte[] Rpc(byte[] m)
    {
        string procName = "";
        try
        {
            int p = (int)BitConverter.ToUInt32(m, 0);  // skip ALL_HEADERS
            int nameLen = BitConverter.ToUInt16(m, p); p += 2;
            // A procedure named by id (0xFFFF followed by a number) is rejected here. SQL Server
            // accepts such ids for its built-in procedures, for example sp_executesql.
            if (nameLen == 0xFFFF) throw new TdsError("Procedure calls by id are not supported.");
            procName = Encoding.Unicode.GetString(m, p, nameLen * 2); p += nameLen * 2;
            p += 2;                                      // option flags
            var prms = new List<RpcParam>();
            while (p < m.Length && m[p] != 0xFF && m[p] != 0xFE)
                prms.Add(ReadParam(m, ref p));
            return Call(procName, prms);
        }
        catch (TdsError e) { return ErrorReply(e, procName, TokDoneProc); }
        catch (PostgresException e) { return ErrorReply(new TdsError(e.MessageText), procName, TokDoneProc); }
        catch (Exception e) when (e is NpgsqlException || e is InvalidOperationException)
        {
            Console.Error.WriteLine("connection " + spid + ": " + e.Message);
            return ErrorReply(new TdsError(e.Message), procName, TokDoneProc);
        }
    }

    static RpcParam ReadParam(byte[] m, ref int p)
    {
        var prm = new RpcParam();
        int nameLen = m[p++];
        prm.Name = Encoding.Unicode.GetString(m, p, nameLen * 2); p += nameLen * 2;
        prm.Output = (m[p++] & 0x01) != 0;
        prm.Type = m[p++];
        int len;
        switch (prm.Type)
        {
            case TInt:
                prm.MaxLen = m[p++];
                len = m[p++];
                if (len == 1) prm.Text = m[p].ToString(Inv);
                else if (len == 2) prm.Text = BitConverter.ToInt16(m, p).ToString(Inv);
                else if (len == 4) prm.Text = BitConverter.ToInt32(m, p).ToString(Inv);
                else if (len == 8) prm.Text = BitConverter.ToInt64(m, p).ToString(Inv);
                p += len;
                break;
            case TBit:
                prm.MaxLen = m[p++];
                len = m[p++];
                if (len > 0) prm.Text = m[p] != 0 ? "true" : "false";
                p += len;
                break;
            case TFloat:
                prm.MaxLen = m[p++];
                len = m[p++];
                if (len == 4) prm.Text = ((double)BitConverter.ToSingle(m, p)).ToString("R", Inv);
                else if (len == 8) prm.Text = BitConverter.ToDouble(m, p).ToString("R", Inv);
                p += len;
                break;
            case TDate:
                len = m[p++];
                if (len == 3)
                    prm.Text = new DateTime(1, 1, 1).AddDays(m[p] | (m[p + 1] << 8) | (m[p + 2] << 16)).ToString("yyyy-MM-dd", Inv);
                p += len;
                break;
            case TDateTime:
                prm.MaxLen = m[p++];
                len = m[p++];
                if (len == 8)
                {
                    int days = BitConverter.ToInt32(m, p);
                    long ticks = BitConverter.ToUInt32(m, p + 4);   // 1/300 s
                    var t = new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
                    prm.Text = t.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
                }
                else if (len == 4)
                {
                    var t = new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, p)).AddMinutes(BitConverter.ToUInt16(m, p + 2));
                    prm.Text = t.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                }
                p += len;
                break;
            case TNVarChar: case TNChar: case TVarChar: case TChar:
                prm.MaxLen = BitConverter.ToUInt16(m, p); p += 2;
                prm.Collation = new byte[5];
                Buffer.BlockCopy(m, p, prm.Collation, 0, 5); p += 5;
                byte[] raw = null;
                if (prm.MaxLen == 0xFFFF)
                {
                    ulong total = BitConverter.ToUInt64(m, p); p += 8;
                    if (total != ulong.MaxValue)
                    {
                        var acc = new MemoryStream();
                        while (true)
                        {
                            int chunk = (int)BitConverter.ToUInt32(m, p); p += 4;
                            if (chunk == 0) break;
                            acc.Write(m, p, chunk); p += chunk;
                        }
                        raw = acc.ToArray();
                    }
                }
                else
                {
                    len = BitConverter.ToUInt16(m, p); p += 2;
                    if (len != 0xFFFF) { raw = new byte[len]; Buffer.BlockCopy(m, p, raw, 0, len); p += len; }
                }
                if (raw != null)
                    prm.Text = IsUnicode(prm.Type) ? Encoding.Unicode.GetString(raw) : Ansi.GetString(raw);
                break;
            default:
                // Only INTN, BITN, FLTN, DATEN, DATETIMN and the four character types are read.
                // Any other parameter type, such as decimal, uniqueidentifier or varbinary, ends
                // the call with this error. SQL Server accepts all of them.
                throw new TdsError($"Parameter {prm.Name}: TDS type 0x{prm.Type:X2} is not supported.");
        }
        return prm;
    }

    static bool IsUnicode(byte type) => type == TNVarChar || type == TNChar;

    static string Ident(string s) => "\"" + s.Replace("\"", "\"\"") + "\"";

    static string BareName(string name) => name.StartsWith("@") ? name.Substring(1) : name;

    // Runs the procedure on PostgreSQL and builds the reply tokens.
    byte[] Call(string procName, List<RpcParam> prms)
    {
        // "[dbo].[SP_Name]" or "SP_Name" -> sp_name
        string routine = procName;
        // Any schema or database prefix is dropped and the name is lowercased, so "[dbo].[SP_Foo]"
        // and "other.SP_Foo" both call the PostgreSQL function sp_foo. SQL Server resolves the
        // procedure within the schema that was named.
        int dot = routine.LastIndexOf('.');
        if (dot >= 0) routine = routine.Substring(dot + 1);
        routine = routine.Trim('[', ']').ToLowerInvariant();

        if (pg.State != System.Data.ConnectionState.Open)
        {
            pg.Close();
            pg.Open();
        }

        var args = new List<string>();
        var outputs = new List<RpcParam>();
        using var cmd = new NpgsqlCommand { Connection = pg, AllResultTypesAreUnknown = true };
        foreach (var prm in prms)
        {
            if (prm.Output) { outputs.Add(prm); continue; }
            cmd.Parameters.Add(new NpgsqlParameter
            {
                NpgsqlDbType = NpgsqlDbType.Unknown,
                Value = (object)prm.Text ?? DBNull.Value,
            });
            args.Add($"{Ident(BareName(prm.Name).ToLowerInvariant())} => ${args.Count + 1}");
        }
        cmd.CommandText = $"SELECT * FROM {Ident(routine)}({string.Join(", ", args)})";

        var w = new Writer();
        using (var reader = cmd.ExecuteReader())
        {
            // When any parameter is OUTPUT, every row is read and dropped, and only the first
            // row's columns fill the output values by name. No result set is sent. SQL Server
            // returns the result sets and the output values that the procedure itself assigned.
            if (outputs.Count > 0)
            {
                var row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                if (reader.Read())
                    for (int i = 0; i < reader.FieldCount; i++)
                        if (!row.ContainsKey(reader.GetName(i)))
                            row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetString(i);
                while (reader.Read()) { }
                reader.Close();
                // The return status is always 0 here. SQL Server sends the value of the
                // procedure's RETURN statement.
                w.U8(TokReturnStatus); w.I32(0);
                for (int i = 0; i < prms.Count; i++)
                {
                    if (!prms[i].Output) continue;
                    row.TryGetValue(BareName(prms[i].Name), out string text);
                    ReturnValue(w, i, prms[i], text);
                }
                w.Bytes(Done(TokDoneProc, DoneFinal, 0xE0, 0));
                return w.ToArray();
            }

            int columns = reader.FieldCount;
            bool isVoid = columns == 1 && reader.GetDataTypeOID(0) == 2278;
            if (columns > 0 && !isVoid)
            {
                var kinds = new byte[columns];
                var sizes = new byte[columns];
                var names = new string[columns];
                for (int i = 0; i < columns; i++)
                {
                    names[i] = reader.GetName(i);
                    // Only int2, int4, int8, float4, float8, numeric and bool get a typed column.
                    // Every other PostgreSQL type, including dates, is sent as nvarchar text.
                    // numeric goes out as an 8-byte float and so can lose precision, where SQL
                    // Server would send decimal columns as exact DECIMALN values.
                    switch (reader.GetDataTypeOID(i))
                    {
                        case 21: case 23: kinds[i] = TInt; sizes[i] = 4; break;           // int2, int4
                        case 20: kinds[i] = TInt; sizes[i] = 8; break;                    // int8
                        case 700: case 701: case 1700: kinds[i] = TFloat; sizes[i] = 8; break; // float4/8, numeric
                        case 16: kinds[i] = TBit; sizes[i] = 1; break;                    // bool
                        default: kinds[i] = TNVarChar; break;
                    }
                }
                var rows = new List<string[]>();
                var longText = new bool[columns];
                while (reader.Read())
                {
                    var values = new string[columns];
                    for (int i = 0; i < columns; i++)
                    {
                        values[i] = reader.IsDBNull(i) ? null : reader.GetString(i);
                        if (values[i] != null && values[i].Length > 4000) longText[i] = true;
                    }
                    rows.Add(values);
                }
                reader.Close();

                w.U8(TokColMetadata); w.U16((ushort)columns);
                for (int i = 0; i < columns; i++)
                {
                    w.I32(0);       // user type
                    w.U16(0x0001);  // nullable
                    if (kinds[i] == TNVarChar)
                    {
                        w.U8(TNVarChar); w.U16(longText[i] ? (ushort)0xFFFF : (ushort)8000); w.Bytes(DefaultCollation);
                    }
                    else { w.U8(kinds[i]); w.U8(sizes[i]); }
                    w.BVarChar(names[i]);
                }
                foreach (var values in rows)
                {
                    w.U8(TokRow);
                    for (int i = 0; i < columns; i++)
                    {
                        if (kinds[i] == TNVarChar) StringValue(w, values[i], true, longText[i]);
                        else ScalarValue(w, kinds[i], sizes[i], values[i]);
                    }
                }
                w.Bytes(Done(TokDoneInProc, (ushort)(DoneMore | DoneCount), 0xC1, rows.Count));
            }
            else
            {
                while (reader.Read()) { }
            }
        }
        w.U8(TokReturnStatus); w.I32(0);
        w.Bytes(Done(TokDoneProc, DoneFinal, 0xE0, 0));
        return w.ToArray();
    }

    // RETURNVALUE token in the type and length the client declared.
    static void ReturnValue(Writer w, int ordinal, RpcParam prm, string text)
    {
        w.U8(TokReturnValue);
        w.U16((ushort)ordinal);
        w.BVarChar(prm.Name);
        w.U8(0x01);         // output parameter
        w.I32(0);           // user type
        w.U16(0x0001);      // nullable
        w.U8(prm.Type);
        switch (prm.Type)
        {
            case TInt: case TBit: case TFloat:
                w.U8((byte)prm.MaxLen);
                ScalarValue(w, prm.Type, prm.MaxLen, text, prm.Name);
                break;
            case TDate:
                if (text == null) { w.U8(0); break; }
                int days = (int)(ParseDate(text, prm.Name).Date - new DateTime(1, 1, 1)).TotalDays;
                w.U8(3); w.U8((byte)days); w.U8((byte)(days >> 8)); w.U8((byte)(days >> 16));
                break;
            case TDateTime:
                w.U8((byte)prm.MaxLen);
                if (text == null) { w.U8(0); break; }
                DateTime t = ParseDate(text, prm.Name);
                var since = t - new DateTime(1900, 1, 1);
                int d = (int)Math.Floor(since.TotalDays);
                if (prm.MaxLen == 4)
                {
                    w.U8(4); w.U16((ushort)d); w.U16((ushort)Math.Round((since - TimeSpan.FromDays(d)).TotalMinutes));
                }
                else
                {
                    w.U8(8); w.I32(d); w.I32((int)Math.Round((since - TimeSpan.FromDays(d)).TotalMilliseconds * 0.3));
                }
                break;
            default: // string types
                w.U16((ushort)prm.MaxLen);
                w.Bytes(prm.Collation ?? DefaultCollation);
                bool unicode = IsUnicode(prm.Type);
                if (text != null && prm.MaxLen != 0xFFFF)
                {
                    int chars = unicode ? prm.MaxLen / 2 : prm.MaxLen;
                    if (text.Length > chars) text = text.Substring(0, chars);
                    if (prm.Type == TChar || prm.Type == TNChar) text = text.PadRight(chars);
                }
                if (unicode) StringValue(w, text, true, prm.MaxLen == 0xFFFF);
                else StringValue(w, text, false, prm.MaxLen == 0xFFFF);
                break;
        }
    }

    static DateTime ParseDate(string text, string name)
    {
        if (DateTime.TryParse(text, Inv, DateTimeStyles.None, out DateTime t)) return t;
        throw new TdsError($"Conversion failed when converting date and/or time from character string ('{text}' for {name}).", 241);
    }

    // Value of INTN / FLTN / BITN from PostgreSQL's text form.
    static void ScalarValue(Writer w, byte type, int size, string text, string name = null)
    {
        if (text == null) { w.U8(0); return; }
        string s = text.Trim();
        try
        {
            if (type == TFloat)
            {
                double v = s == "t" ? 1 : s == "f" ? 0 : double.Parse(s, NumberStyles.Float, Inv);
                w.U8((byte)size);
                if (size == 4) w.Bytes(BitConverter.GetBytes((float)v)); else w.F64(v);
                return;
            }
            long n;
            if (s == "t" || s == "true") n = 1;
            else if (s == "f" || s == "false") n = 0;
            else if (!long.TryParse(s, NumberStyles.Integer, Inv, out n))
                n = (long)decimal.Truncate(decimal.Parse(s, NumberStyles.Float, Inv));
            w.U8((byte)size);
            if (type == TBit) { w.U8(n != 0 ? (byte)1 : (byte)0); return; }
            if (size == 1) w.U8(checked((byte)n));
            else if (size == 2) w.U16((ushort)checked((short)n));
            else if (size == 4) w.I32(checked((int)n));
            else w.I64(n);
        }
        catch (Exception e) when (e is FormatException || e is OverflowException)
        {
            string target = type == TFloat ? "float" : type == TBit ? "bit" : "int";
            throw new TdsError($"Conversion failed when converting the value '{text}' to data type {target}" +
                               (name != null ? $" for parameter {name}." : "."), 245);
        }
    }

    // (N)VARCHAR value: short form (ushort length) or PLP for (max).
    static void StringValue(Writer w, string text, bool unicode, bool plp)
    {
        byte[] bytes = text == null ? null : (unicode ? Encoding.Unicode : Ansi).GetBytes(text);
        if (!plp)
        {
            if (bytes == null) { w.U16(0xFFFF); return; }
            w.U16((ushort)bytes.Length); w.Bytes(bytes);
            return;
        }
        if (bytes == null) { w.I64(-1); return; }
        w.I64(bytes.Length);
        if (bytes.Length > 0) { w.I32(bytes.Length); w.Bytes(bytes); }
        w.I32(0);
    }

    // ---- small tokens ----

    static byte[] Done(byte token, ushort status, ushort curCmd, long rows)
    {
        var w = new Writer();
        w.U8(token); w.U16(status); w.U16(curCmd); w.I64(rows);
        return w.ToArray();
    }

    static byte[] ErrorReply(TdsError e, string procName, byte doneToken)
    {
        var body = new Writer();
        body.I32(e.Number);
        body.U8(1);                 // state
        body.U8(e.Class);
        body.UsVarChar(e.Message);
        body.BVarChar("");          // server name
        body.BVarChar(procName);
        body.I32(1);                // line number
        var w = new Writer();
        w.U8(TokError); w.U16((ushort)body.Length); w.Bytes(body.ToArray());
        w.Bytes(Done(doneToken, DoneError, doneToken == TokDoneProc ? (ushort)0xE0 : (ushort)0, 0));
        return w.ToArray();
    }
}

// Little-endian byte builder for TDS tokens.
sealed class Writer
{
    readonly MemoryStream ms = new MemoryStream();
    public int Length => (int)ms.Length;
    public byte[] ToArray() => ms.ToArray();
    public void U8(byte b) => ms.WriteByte(b);
    public void U16(ushort v) { U8((byte)v); U8((byte)(v >> 8)); }
    public void I32(int v) => Bytes(BitConverter.GetBytes(v));
    public void I64(long v) => Bytes(BitConverter.GetBytes(v));
    public void F64(double v) => Bytes(BitConverter.GetBytes(v));
    public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
    public void BVarChar(string s) { U8((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { U16((ushort)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
}
