// Stand-in for SQL Server used to run AuditaNET here: a small TDS 7.4 server (no TLS) for
// System.Data.SqlClient that keeps each database in a plain SQLite file and interprets the
// T-SQL the project sends (parsed with ScriptDom, run on SQLite). It is not SQL Server and
// covers only what the project uses.
// Usage: dotnet SqlServer.dll <port> <dataFolder>   (database X lives in <dataFolder>/X.db)
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

static class Program
{
    static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 14333;
        string dir = Path.GetFullPath(args.Length > 1 ? args[1] : "sqldata");
        Directory.CreateDirectory(dir);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, data folder {dir}");
        int spid = 50;
        while (true)
        {
            var client = listener.AcceptTcpClient();
            int id = Interlocked.Increment(ref spid);
            new Thread(() => new Connection(client, dir, id).Run()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>One client connection: reads TDS messages and answers them.</summary>
sealed class Connection
{
    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly string dir;
    readonly int spid;
    int packetSize = 4096;
    Session session;
    readonly TdsWriter tw = new();

    public Connection(TcpClient c, string dir, int spid) { client = c; stream = c.GetStream(); this.dir = dir; this.spid = spid; c.NoDelay = true; }

    public void Run()
    {
        try
        {
            while (true)
            {
                var msg = ReadMessage(out byte type, out byte status);
                if (msg == null) break;
                if ((status & 0x08) != 0) session?.Reset();
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(msg); break;
                    case 0x01: session.Batch(Encoding.Unicode.GetString(msg, HeadersLength(msg), msg.Length - HeadersLength(msg)), tw); break;
                    case 0x03: Rpc(msg); break;
                    case 0x0E: TransactionRequest(msg); break;
                    case 0x06: tw.Done(0xFD, 0x20, 0, 0); break; // attention: acknowledge
                    default: tw.Message(true, 50000, 16, $"Unsupported TDS packet type 0x{type:X2}", null, 0); tw.Done(0xFD, 2, 0, 0); break;
                }
                var reply = tw.Take();
                if (reply.Length > 0) Send(reply);
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine($"spid {spid}: {e}"); }
        finally { session?.Dispose(); client.Close(); }
    }

    byte[] ReadExact(int n)
    {
        var b = new byte[n]; int got = 0;
        while (got < n) { int r = stream.Read(b, got, n - got); if (r <= 0) return null; got += r; }
        return b;
    }

    /// <summary>Reads packets until the end-of-message bit and returns the joined payload.</summary>
    byte[] ReadMessage(out byte type, out byte status)
    {
        type = 0; status = 0;
        var ms = new MemoryStream(); bool first = true;
        while (true)
        {
            var h = ReadExact(8);
            if (h == null) return null;
            if (first) { type = h[0]; status = h[1]; first = false; }
            var body = ReadExact(((h[2] << 8) | h[3]) - 8);
            if (body == null) return null;
            ms.Write(body);
            if ((h[1] & 0x01) != 0) return ms.ToArray();
        }
    }

    void Send(byte[] payload)
    {
        int max = packetSize - 8, off = 0; byte id = 1;
        do
        {
            int n = Math.Min(max, payload.Length - off);
            bool last = off + n >= payload.Length;
            var p = new byte[n + 8];
            p[0] = 0x04; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
            p[4] = (byte)(spid >> 8); p[5] = (byte)spid; p[6] = id++;
            Array.Copy(payload, off, p, 8, n);
            stream.Write(p);
            off += n;
        } while (off < payload.Length);
    }

    static int HeadersLength(byte[] m) => m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0;

    void PreLogin()
    {
        // VERSION, ENCRYPTION (0x02 = not supported, so no TLS), INSTOPT, THREADID, MARS
        var opts = new (byte id, byte[] data)[] { (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, Array.Empty<byte>()), (4, new byte[] { 0 }) };
        var ms = new MemoryStream(); int off = opts.Length * 5 + 1;
        foreach (var o in opts) { ms.WriteByte(o.id); ms.WriteByte((byte)(off >> 8)); ms.WriteByte((byte)off); ms.WriteByte(0); ms.WriteByte((byte)o.data.Length); off += o.data.Length; }
        ms.WriteByte(0xFF);
        foreach (var o in opts) ms.Write(o.data);
        Send(ms.ToArray());
    }

    void Login(byte[] m)
    {
        string Str(int at) { int off = BitConverter.ToUInt16(m, at), len = BitConverter.ToUInt16(m, at + 2); return Encoding.Unicode.GetString(m, off, len * 2); }
        int requested = BitConverter.ToInt32(m, 8);
        string db = Str(68);
        if (string.IsNullOrWhiteSpace(db)) db = "master";
        try { session = new Session(dir, db, spid); }
        catch (Exception e)
        {
            Console.Error.WriteLine($"spid {spid}: login to {db} failed: {e.Message}");
            tw.Message(true, 4060, 11, $"Cannot open database \"{db}\" requested by the login. {e.Message}", null, 1); tw.Done(0xFD, 2, 0, 0); return;
        }
        packetSize = Math.Clamp(requested, 512, 32767);
        tw.EnvChange(1, session.Db, "master");
        tw.Message(false, 5701, 0, $"Changed database context to '{session.Db}'.", null, 1);
        tw.EnvChangeBytes(7, TdsWriter.Collation, Array.Empty<byte>());
        tw.EnvChange(2, "us_english", "");
        tw.LoginAck();
        tw.EnvChange(4, packetSize.ToString(), packetSize.ToString());
        tw.Done(0xFD, 0, 0, 0);
    }

    void TransactionRequest(byte[] m)
    {
        int p = HeadersLength(m);
        int req = BitConverter.ToUInt16(m, p);
        try
        {
            switch (req)
            {
                case 5: session.Begin(tw); break;
                case 7: session.Commit(tw, all: true); break;
                case 8: session.Rollback(tw); break;
                default: break; // save point and DTC requests are accepted and ignored
            }
            tw.Done(0xFD, 0, 0, 0);
        }
        catch (SqlError e) { tw.Message(true, e.Number, e.Class, e.Message, null, 1); tw.Done(0xFD, 2, 0, 0); }
    }

    /// <summary>RPC request(s): sp_executesql (id 10) or a stored procedure by name.</summary>
    void Rpc(byte[] m)
    {
        var r = new RpcReader(m, HeadersLength(m));
        while (r.More)
        {
            var call = r.ReadCall();
            session.Rpc(call, tw);
            if (r.More) r.SkipSeparator();
        }
    }
}

sealed class RpcParam { public string Name; public SqlType Type; public object Value; public bool Output; }
sealed class RpcCall { public string Proc; public int ProcId; public List<RpcParam> Params = new(); }

/// <summary>Decodes RPC requests and their typed parameter values.</summary>
sealed class RpcReader
{
    readonly byte[] b; int p;
    public RpcReader(byte[] m, int start) { b = m; p = start; }
    public bool More => p < b.Length;
    public void SkipSeparator() { if (b[p] == 0x80 || b[p] == 0xFF || b[p] == 0xFE) p++; }

    byte U8() => b[p++];
    ushort U16() { var v = BitConverter.ToUInt16(b, p); p += 2; return v; }
    int I32() { var v = BitConverter.ToInt32(b, p); p += 4; return v; }
    byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(b, p, r, 0, n); p += n; return r; }
    string Chars(int n) { var s = Encoding.Unicode.GetString(b, p, n * 2); p += n * 2; return s; }

    public RpcCall ReadCall()
    {
        var c = new RpcCall();
        int len = U16();
        if (len == 0xFFFF) c.ProcId = U16(); else c.Proc = Chars(len);
        U16(); // option flags
        while (p < b.Length && b[p] != 0x80 && b[p] != 0xFF && b[p] != 0xFE)
        {
            var prm = new RpcParam { Name = Chars(U8()) };
            prm.Output = (U8() & 1) != 0;
            ReadTyped(prm);
            c.Params.Add(prm);
        }
        return c;
    }

    byte[] Plp()
    {
        ulong total = BitConverter.ToUInt64(b, p); p += 8;
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true) { int n = I32(); if (n == 0) break; ms.Write(b, p, n); p += n; }
        return ms.ToArray();
    }

    // SqlClient sends the nullable forms: INTN, BITN, FLTN, DECIMALN, MONEYN, DATETIMN, DATEN, ...
    void ReadTyped(RpcParam prm)
    {
        byte t = U8();
        object v = null; string type;
        int n;
        switch (t)
        {
            case 0x26:
                U8(); n = U8(); type = n switch { 1 => "tinyint", 2 => "smallint", 8 => "bigint", _ => "int" };
                v = n switch { 0 => null, 1 => (long)b[p], 2 => (long)BitConverter.ToInt16(b, p), 4 => (long)BitConverter.ToInt32(b, p), _ => BitConverter.ToInt64(b, p) };
                p += n; break;
            case 0x68: U8(); n = U8(); type = "bit"; if (n > 0) v = b[p] != 0; p += n; break;
            case 0x6D: U8(); n = U8(); type = "float"; v = n == 8 ? BitConverter.ToDouble(b, p) : n == 4 ? BitConverter.ToSingle(b, p) : null; p += n; break;
            case 0x6A: case 0x6C:
                {
                    U8(); byte prec = U8(), scale = U8(); type = $"decimal({prec},{scale})";
                    n = U8();
                    if (n > 0)
                    {
                        var mag = new System.Numerics.BigInteger(new ReadOnlySpan<byte>(b, p + 1, n - 1), isUnsigned: true);
                        decimal d = (decimal)mag / (decimal)Math.Pow(10, scale);
                        v = b[p] == 1 ? d : -d;
                    }
                    p += n; break;
                }
            case 0x6E:
                U8(); n = U8(); type = "money";
                if (n == 8) v = (((long)BitConverter.ToInt32(b, p) << 32) | BitConverter.ToUInt32(b, p + 4)) / 10000m;
                else if (n == 4) v = BitConverter.ToInt32(b, p) / 10000m;
                p += n; break;
            case 0x6F:
                U8(); n = U8(); type = "datetime";
                if (n == 8) v = new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, p)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, p + 4) / 0.3));
                else if (n == 4) v = new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, p)).AddMinutes(BitConverter.ToUInt16(b, p + 2));
                p += n; break;
            case 0x28: type = "date"; n = U8(); if (n == 3) v = DateTime.MinValue.AddDays(b[p] | (b[p + 1] << 8) | (b[p + 2] << 16)); p += n; break;
            case 0x2A: // datetime2
                {
                    byte scale = U8(); n = U8(); type = "datetime";
                    if (n > 0)
                    {
                        ulong units = 0; for (int i = 0; i < n - 3; i++) units |= (ulong)b[p + i] << (8 * i);
                        int days = b[p + n - 3] | (b[p + n - 2] << 8) | (b[p + n - 1] << 16);
                        v = DateTime.MinValue.AddDays(days).AddTicks((long)(units * Math.Pow(10, 7 - scale)));
                    }
                    p += n; break;
                }
            case 0x24: U8(); n = U8(); type = "uniqueidentifier"; if (n == 16) v = new Guid(Bytes(16)); else p += n; break;
            case 0xE7: case 0xA7: case 0xEF: case 0xAF: // nvarchar, varchar, nchar, char
                {
                    int max = U16(); p += 5; bool uni = t == 0xE7 || t == 0xEF;
                    byte[] data;
                    if (max == 0xFFFF) data = Plp(); else { n = U16(); data = n == 0xFFFF ? null : Bytes(n); }
                    type = (uni ? "nvarchar" : "varchar") + (max == 0xFFFF ? "(max)" : $"({(uni ? max / 2 : max)})");
                    if (data != null) v = (uni ? Encoding.Unicode : Encoding.Latin1).GetString(data);
                    break;
                }
            case 0xA5: case 0xAD:
                {
                    int max = U16(); type = "varbinary(max)";
                    if (max == 0xFFFF) v = Plp(); else { n = U16(); if (n != 0xFFFF) v = Bytes(n); }
                    break;
                }
            default: throw new SqlError(8016, $"The stand-in cannot read a parameter of TDS type 0x{t:X2}.");
        }
        prm.Type = SqlType.Parse(type); prm.Value = v;
    }
}
