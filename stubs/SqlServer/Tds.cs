// TDS 7.4 token writer and SQL Server type descriptions for the stand-in.
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>A SQL Server column/variable type parsed from its T-SQL text, e.g. "nvarchar(50)".</summary>
sealed class SqlType
{
    public string Base = "nvarchar"; // lower-case canonical name
    public int Len = -1;             // chars (n*) or bytes; -1 = max
    public byte Prec = 18, Scale;

    public static SqlType Parse(string text)
    {
        var t = new SqlType();
        text = (text ?? "nvarchar").Replace("[", "").Replace("]", "").Trim().ToLowerInvariant();
        if (text.StartsWith("dbo.") || text.StartsWith("sys.")) text = text.Substring(4);
        int p = text.IndexOf('(');
        string b = (p < 0 ? text : text.Substring(0, p)).Trim();
        var args = p < 0 ? Array.Empty<string>() : text.Substring(p + 1).TrimEnd(')', ' ').Split(',').Select(s => s.Trim()).ToArray();
        int Arg(int i, int d) => args.Length > i && int.TryParse(args[i], out var v) ? v : (args.Length > i && args[i] == "max" ? -1 : d);
        switch (b)
        {
            case "int": case "integer": t.Base = "int"; break;
            case "bigint": case "smallint": case "tinyint": case "bit": case "money": case "date": case "uniqueidentifier": t.Base = b; break;
            case "smallmoney": t.Base = "money"; break;
            case "decimal": case "numeric": case "dec": t.Base = "decimal"; t.Prec = (byte)Math.Clamp(Arg(0, 18), 1, 38); t.Scale = (byte)Math.Clamp(Arg(1, 0), 0, t.Prec); break;
            case "float": case "real": case "double": t.Base = "float"; break;
            case "datetime": case "smalldatetime": case "datetime2": case "datetimeoffset": t.Base = "datetime"; break;
            case "nvarchar": case "nchar": case "sysname": t.Base = "nvarchar"; t.Len = Arg(0, b == "sysname" ? 128 : 1); break;
            case "varchar": case "char": t.Base = "varchar"; t.Len = Arg(0, 1); break;
            case "varbinary": case "binary": t.Base = "varbinary"; t.Len = Arg(0, 1); break;
            case "image": t.Base = "varbinary"; break;
            case "text": t.Base = "nvarchar"; break; // SQLite TEXT (seeded by hand) holds UTF-8
            default: t.Base = "nvarchar"; break; // ntext, xml, time, unknown: sent as text
        }
        if (t.Len > 8000 || (t.Base == "nvarchar" && t.Len > 4000)) t.Len = -1;
        return t;
    }

    public bool IsText => Base == "nvarchar" || Base == "varchar";

    /// <summary>Character columns get COLLATE NOCASE in SQLite (SQL_Latin1_General_CP1_CI_AS compares case-insensitively).</summary>
    public static bool IsTextType(string text) { var b = Parse(text).Base; return b == "nvarchar" || b == "varchar" || b == "uniqueidentifier"; }
}

sealed class Column { public string Name; public SqlType Type; }

/// <summary>Builds a TDS token stream in memory.</summary>
sealed class TdsWriter
{
    readonly MemoryStream m = new();
    readonly BinaryWriter w;
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    static readonly Encoding Latin1 = Encoding.Latin1;
    public TdsWriter() { w = new BinaryWriter(m, Encoding.Unicode); }

    public byte[] Take() { var b = m.ToArray(); m.SetLength(0); return b; }
    public void Append(byte[] b) => w.Write(b);
    public void BVarChar(string s) { s ??= ""; w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { s ??= ""; w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

    void WithLength(byte token, Action body)
    {
        w.Write(token); long at = m.Position; w.Write((ushort)0); body();
        long end = m.Position; m.Position = at; w.Write((ushort)(end - at - 2)); m.Position = end;
    }

    public void EnvChange(byte type, string nv, string ov) => WithLength(0xE3, () => { w.Write(type); BVarChar(nv); BVarChar(ov); });
    public void EnvChangeBytes(byte type, byte[] nv, byte[] ov) => WithLength(0xE3, () =>
    { w.Write(type); w.Write((byte)nv.Length); w.Write(nv); w.Write((byte)ov.Length); w.Write(ov); });

    public void LoginAck() => WithLength(0xAD, () =>
    { w.Write((byte)1); w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); BVarChar("Microsoft SQL Server"); w.Write(new byte[] { 15, 0, 0x07, 0xD0 }); });

    public void Message(bool error, int number, byte cls, string text, string proc, int line) => WithLength(error ? (byte)0xAA : (byte)0xAB, () =>
    { w.Write(number); w.Write((byte)1); w.Write(cls); UsVarChar(text); BVarChar("localhost"); BVarChar(proc ?? ""); w.Write(line); });

    public void Done(byte token, ushort status, ushort curCmd, long count)
    { w.Write(token); w.Write(status); w.Write(curCmd); w.Write(count); }

    public void ReturnStatus(int v) { w.Write((byte)0x79); w.Write(v); }

    public void ReturnValue(ushort ordinal, string name, SqlType t, object v)
    {
        w.Write((byte)0xAC); w.Write(ordinal); BVarChar(name); w.Write((byte)1); w.Write(0); w.Write((ushort)0);
        TypeInfo(t); Value(t, v);
    }

    public void ColMetadata(IList<Column> cols)
    {
        w.Write((byte)0x81); w.Write((ushort)cols.Count);
        foreach (var c in cols) { w.Write(0); w.Write((ushort)0x0009); TypeInfo(c.Type); BVarChar(c.Name); }
    }

    public void Row(IList<Column> cols, object[] vals)
    {
        w.Write((byte)0xD1);
        for (int i = 0; i < cols.Count; i++) Value(cols[i].Type, vals[i]);
    }

    static int DecLen(int prec) => prec <= 9 ? 5 : prec <= 19 ? 9 : prec <= 28 ? 13 : 17;

    static readonly Dictionary<string, (byte token, byte len)> Fixed = new()
    {
        ["int"] = (0x26, 4), ["bigint"] = (0x26, 8), ["smallint"] = (0x26, 2), ["tinyint"] = (0x26, 1), ["bit"] = (0x68, 1),
        ["money"] = (0x6E, 8), ["float"] = (0x6D, 8), ["datetime"] = (0x6F, 8), ["uniqueidentifier"] = (0x24, 16)
    };

    void TypeInfo(SqlType t)
    {
        if (Fixed.TryGetValue(t.Base, out var f)) { w.Write(f.token); w.Write(f.len); return; }
        switch (t.Base)
        {
            case "decimal": w.Write((byte)0x6A); w.Write((byte)DecLen(t.Prec)); w.Write(t.Prec); w.Write(t.Scale); break;
            case "date": w.Write((byte)0x28); break;
            case "varbinary": w.Write((byte)0xA5); w.Write((ushort)(t.Len < 0 ? 0xFFFF : t.Len)); break;
            case "varchar": w.Write((byte)0xA7); w.Write((ushort)(t.Len < 0 ? 0xFFFF : t.Len)); w.Write(Collation); break;
            default: w.Write((byte)0xE7); w.Write((ushort)(t.Len < 0 ? 0xFFFF : t.Len * 2)); w.Write(Collation); break;
        }
    }

    void Value(SqlType t, object v)
    {
        if (v is DBNull) v = null;
        if (v == null && (Fixed.ContainsKey(t.Base) || t.Base is "decimal" or "date")) { w.Write((byte)0); return; }
        switch (t.Base)
        {
            case "int": case "bigint": case "smallint": case "tinyint":
                {
                    int n = Fixed[t.Base].len; long x = Conv.ToLong(v); w.Write((byte)n);
                    if (n == 8) w.Write(x); else if (n == 4) w.Write((int)x); else if (n == 2) w.Write((short)x); else w.Write((byte)x);
                    break;
                }
            case "bit": w.Write((byte)1); w.Write((byte)(Conv.ToLong(v) != 0 ? 1 : 0)); break;
            case "float": w.Write((byte)8); w.Write(Conv.ToDouble(v)); break;
            case "money": { long x = (long)Math.Round(Conv.ToDecimal(v) * 10000m); w.Write((byte)8); w.Write((int)(x >> 32)); w.Write((int)(x & 0xFFFFFFFF)); break; }
            case "decimal":
                {
                    decimal d = Math.Round(Conv.ToDecimal(v), t.Scale, MidpointRounding.AwayFromZero);
                    var raw = new BigInteger(Math.Abs(d) * (decimal)Math.Pow(10, t.Scale)).ToByteArray(isUnsigned: true, isBigEndian: false);
                    int len = DecLen(t.Prec); var mag = new byte[len - 1];
                    Array.Copy(raw, mag, Math.Min(raw.Length, mag.Length));
                    w.Write((byte)len); w.Write((byte)(d < 0 ? 0 : 1)); w.Write(mag);
                    break;
                }
            case "datetime":
                {
                    var dt = Conv.ToDateTime(v);
                    int days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
                    long ticks = (long)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
                    if (ticks >= 25920000) { ticks = 0; days++; }
                    w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
                    break;
                }
            case "date":
                {
                    int days = (int)(Conv.ToDateTime(v).Date - DateTime.MinValue).TotalDays;
                    w.Write((byte)3); w.Write((byte)days); w.Write((byte)(days >> 8)); w.Write((byte)(days >> 16));
                    break;
                }
            case "uniqueidentifier":
                w.Write((byte)16); w.Write((v is byte[] gb && gb.Length == 16 ? new Guid(gb) : v is Guid g ? g : Guid.Parse(Conv.ToStr(v))).ToByteArray());
                break;
            default:
                {
                    byte[] data = v == null ? null : t.Base == "varbinary" ? Conv.ToBytes(v) : (t.Base == "varchar" ? Latin1 : Encoding.Unicode).GetBytes(Conv.ToStr(v));
                    if (t.Len >= 0) { if (data == null) w.Write((ushort)0xFFFF); else { w.Write((ushort)data.Length); w.Write(data); } }
                    else if (data == null) w.Write(ulong.MaxValue);
                    else { w.Write((ulong)data.Length); if (data.Length > 0) { w.Write(data.Length); w.Write(data); } w.Write(0); }
                    break;
                }
        }
    }
}

/// <summary>Conversions between SQLite values, client values and SQL Server values.</summary>
static class Conv
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
    static readonly string[] DateFormats = { DateFormat, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF" };

    public static long ToLong(object v) => v switch
    {
        long l => l, int i => i, bool b => b ? 1 : 0, double d => (long)Math.Round(d), decimal m => (long)Math.Round(m),
        string s => s.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : s.Equals("false", StringComparison.OrdinalIgnoreCase) ? 0
            : long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out var l2) ? l2 : (long)Math.Round(double.Parse(s, Inv)),
        _ => Convert.ToInt64(v, Inv)
    };
    public static double ToDouble(object v) => v is string s ? double.Parse(s, Inv) : Convert.ToDouble(v, Inv);
    public static decimal ToDecimal(object v) => v switch
    {
        string s => decimal.Parse(s, NumberStyles.Float, Inv),
        double d => (decimal)d,
        _ => Convert.ToDecimal(v, Inv)
    };
    public static DateTime ToDateTime(object v)
    {
        if (v is DateTime dt) return dt;
        if (v is string s)
        {
            s = s.Trim();
            if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.None, out dt)) return dt;
            if (DateTime.TryParse(s, Inv, DateTimeStyles.None, out dt)) return dt;
            throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
        }
        if (v is long || v is double) return new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v));
        return Convert.ToDateTime(v, Inv);
    }
    public static string ToStr(object v) => v switch
    {
        string s => s, DateTime d => d.ToString(DateFormat, Inv), double d => d.ToString("R", Inv), bool b => b ? "1" : "0",
        byte[] b => "0x" + Convert.ToHexString(b), Guid g => g.ToString().ToUpperInvariant(), IFormattable f => f.ToString(null, Inv), _ => v.ToString()
    };
    public static byte[] ToBytes(object v) => v is byte[] b ? b : Encoding.UTF8.GetBytes(ToStr(v));

    /// <summary>Client value (from an RPC parameter or a variable) to a value SQLite can bind.</summary>
    public static object ToSqlite(object v) => v switch
    {
        null or DBNull => DBNull.Value,
        DateTime d => d.ToString(DateFormat, Inv),
        bool b => b ? 1L : 0L,
        decimal m => m == Math.Round(m) && Math.Abs(m) < long.MaxValue ? (object)(long)m : (double)m,
        Guid g => g.ToString().ToUpperInvariant(),
        int or short or byte or long => Convert.ToInt64(v),
        float f => (double)f,
        _ => v
    };

    /// <summary>Type of an expression column (SQLite gives long, double, string, byte[]), guessed from its values.</summary>
    public static SqlType Infer(IEnumerable<object> values)
    {
        var vs = values.Where(v => v != null).ToList();
        string t = vs.Count == 0 ? "int"
            : vs.All(v => v is long) ? (vs.All(v => (long)v is >= int.MinValue and <= int.MaxValue) ? "int" : "bigint")
            : vs.All(v => v is long or double) ? "float"
            : vs.All(v => v is byte[]) ? "varbinary(max)"
            : vs.Any(v => ToStr(v).Length > 4000) ? "nvarchar(max)" : "nvarchar(4000)";
        return SqlType.Parse(t);
    }
}
