// Catalogue of the stand-in inside each SQLite file (__columns keeps the declared T-SQL column
// types, __procedures the procedure texts), SQL Server catalogue views, error mapping and the
// SQLite functions that back some T-SQL built-ins.
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

static class Catalog
{
    static string Hidden(string p = "") => $"{p}name NOT LIKE 'sqlite%' AND {p}name NOT LIKE '\\_\\_%' ESCAPE '\\'";

    // Run once per new file (a write: it must not run while another session holds the write lock).
    public const string Create = @"
PRAGMA journal_mode=WAL;
CREATE TABLE IF NOT EXISTS __columns(tbl TEXT NOT NULL COLLATE NOCASE, col TEXT NOT NULL COLLATE NOCASE, type TEXT NOT NULL, is_identity INTEGER NOT NULL DEFAULT 0, PRIMARY KEY(tbl, col));
CREATE TABLE IF NOT EXISTS __procedures(name TEXT PRIMARY KEY COLLATE NOCASE, definition TEXT NOT NULL);";

    // Per connection: SQL Server catalogue views as TEMP views (they never reach the file).
    public static string Setup(string db) => $@"
PRAGMA busy_timeout=30000;
CREATE TEMP VIEW IF NOT EXISTS sysobjects AS
  SELECT name COLLATE NOCASE AS name, rowid AS id, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS xtype, CASE type WHEN 'view' THEN 'V' ELSE 'U' END AS type,
         1 AS uid, 0 AS parent_obj, '2000-01-01 00:00:00.000' AS crdate
  FROM main.sqlite_master WHERE type IN ('table', 'view') AND {Hidden()}
  UNION ALL SELECT name, 1000000 + rowid, 'P', 'P', 1, 0, '2000-01-01 00:00:00.000' FROM main.__procedures;
CREATE TEMP VIEW IF NOT EXISTS ""sys.objects"" AS
  SELECT name, id AS object_id, type, CASE type WHEN 'U' THEN 'USER_TABLE' WHEN 'P' THEN 'SQL_STORED_PROCEDURE' ELSE 'VIEW' END AS type_desc, 1 AS schema_id FROM sysobjects;
CREATE TEMP VIEW IF NOT EXISTS ""sys.tables"" AS SELECT * FROM ""sys.objects"" WHERE type = 'U';
CREATE TEMP VIEW IF NOT EXISTS ""sys.procedures"" AS SELECT * FROM ""sys.objects"" WHERE type = 'P';
CREATE TEMP VIEW IF NOT EXISTS ""INFORMATION_SCHEMA.TABLES"" AS
  SELECT {Rewriter.Lit(db)} AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, CASE type WHEN 'V' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE
  FROM sysobjects WHERE type IN ('U', 'V');
CREATE TEMP VIEW IF NOT EXISTS ""INFORMATION_SCHEMA.COLUMNS"" AS
  SELECT {Rewriter.Lit(db)} AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name COLLATE NOCASE AS TABLE_NAME, p.name COLLATE NOCASE AS COLUMN_NAME,
         p.cid + 1 AS ORDINAL_POSITION, p.dflt_value AS COLUMN_DEFAULT, CASE WHEN p.""notnull"" = 1 OR p.pk = 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE,
         tsql_type(IFNULL(c.type, p.type), 0) AS DATA_TYPE, tsql_type(IFNULL(c.type, p.type), 1) AS CHARACTER_MAXIMUM_LENGTH,
         tsql_type(IFNULL(c.type, p.type), 2) AS NUMERIC_PRECISION, tsql_type(IFNULL(c.type, p.type), 3) AS NUMERIC_SCALE
  FROM main.sqlite_master m JOIN pragma_table_info(m.name) p LEFT JOIN main.__columns c ON c.tbl = m.name AND c.col = p.name
  WHERE m.type IN ('table', 'view') AND {Hidden("m.")};
CREATE TEMP VIEW IF NOT EXISTS ""INFORMATION_SCHEMA.ROUTINES"" AS
  SELECT {Rewriter.Lit(db)} AS ROUTINE_CATALOG, 'dbo' AS ROUTINE_SCHEMA, name AS ROUTINE_NAME, 'PROCEDURE' AS ROUTINE_TYPE, definition AS ROUTINE_DEFINITION FROM main.__procedures;
";

    /// <summary>Declared T-SQL type of a table column: from __columns, else from the SQLite DDL.</summary>
    public static SqlType Declared(Session s, string table, string column)
    {
        if (string.IsNullOrEmpty(table) || string.IsNullOrEmpty(column)) return null;
        var t = s.Scalar1("SELECT type FROM __columns WHERE tbl=@a AND col=@b", table, column) as string
             ?? s.Scalar1("SELECT type FROM pragma_table_info(@a) WHERE name=@b COLLATE NOCASE", table, column) as string;
        return string.IsNullOrWhiteSpace(t) ? null : SqlType.Parse(t);
    }

    /// <summary>Declared type of a column found by name alone (first table that has it).</summary>
    public static SqlType ColumnType(Session s, string column) =>
        s.Scalar1("SELECT type FROM __columns WHERE col=@a", column) is string t ? SqlType.Parse(t) : null;

    public static bool IsTextColumn(Session s, string column) =>
        s.Scalar1(@"SELECT p.type FROM sqlite_master m JOIN pragma_table_info(m.name) p
                    WHERE m.type IN ('table', 'view') AND p.name = @a COLLATE NOCASE AND (p.type LIKE '%char%' OR p.type LIKE '%text%' OR p.type LIKE 'sysname%') LIMIT 1", column) != null;

    /// <summary>SQLite error to the SQL Server error a client would expect.</summary>
    public static SqlError Map(SqliteException e, int line)
    {
        string m = e.Message;
        int a = m.IndexOf('\''), b = m.LastIndexOf('\'');
        if (a >= 0 && b > a) m = m.Substring(a + 1, b - a - 1);
        if (Environment.GetEnvironmentVariable("SQLSTANDIN_DEBUG") == "1") Console.Error.WriteLine("  sqlite: " + e.Message);
        string x = m.Split(':').Last().Trim();
        var (n, text) = m.Contains("no such table") ? (208, $"Invalid object name '{x}'.")
            : m.Contains("no such column") ? (207, $"Invalid column name '{x}'.")
            : m.Contains("UNIQUE constraint failed") ? (2627, $"Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key ({x}).")
            : m.Contains("NOT NULL constraint failed") ? (515, $"Cannot insert the value NULL into column '{x}'; column does not allow nulls.")
            : m.Contains("syntax error") ? (102, $"Incorrect syntax ({m}).")
            : e.SqliteErrorCode is 5 or 6 ? (1222, $"Lock request time out period exceeded ({m}).") : (0, null);
        if (text != null) return new SqlError(n, text, (byte)(n == 2627 ? 14 : n == 102 ? 15 : 16), line);
        return new SqlError(50000, "SQLite: " + m, 16, line);
    }
}

/// <summary>SQLite functions used by rewritten T-SQL (date arithmetic, CONVERT styles, ...).</summary>
static class Functions
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static DateTime? D(object v) => v == null || v is DBNull ? null : Conv.ToDateTime(v);

    static string Part(string p) => p.ToLowerInvariant() switch
    {
        "yy" or "yyyy" or "year" => "year", "mm" or "m" or "month" => "month", "dd" or "d" or "day" or "dy" or "y" => "day",
        "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute", "ss" or "s" or "second" => "second", "ms" or "millisecond" => "ms",
        _ => throw new SqlError(155, $"'{p}' is not a recognized datepart option (stand-in).")
    };
    static long Unit(string part) => part switch { "hour" => TimeSpan.TicksPerHour, "minute" => TimeSpan.TicksPerMinute, "second" => TimeSpan.TicksPerSecond, "ms" => TimeSpan.TicksPerMillisecond, _ => TimeSpan.TicksPerDay };

    public static void Register(SqliteConnection c, Session s)
    {
        c.CreateFunction("tsql_dateadd", (string part, object n, object d) =>
        {
            var dt = D(d); if (dt == null || n == null || n is DBNull) return null;
            int i = (int)Convert.ToDouble(n, Inv); string u = Part(part);
            var r = u == "year" ? dt.Value.AddYears(i) : u == "month" ? dt.Value.AddMonths(i) : dt.Value.AddTicks(i * Unit(u));
            return r.ToString(Conv.DateFormat, Inv);
        }, isDeterministic: true);
        c.CreateFunction("tsql_datediff", (string part, object a, object b) =>
        {
            DateTime? x = D(a), y = D(b); if (x == null || y == null) return (long?)null;
            DateTime p = x.Value, q = y.Value; string u = Part(part);
            return u == "year" ? q.Year - p.Year : u == "month" ? (q.Year - p.Year) * 12 + q.Month - p.Month : q.Ticks / Unit(u) - p.Ticks / Unit(u);
        }, isDeterministic: true);
        c.CreateFunction("tsql_datepart", (string part, object d) =>
        {
            var v = D(d); if (v == null) return (long?)null; var x = v.Value;
            return Part(part) switch { "year" => x.Year, "month" => x.Month, "day" => x.Day, "hour" => x.Hour, "minute" => x.Minute, "second" => x.Second, _ => x.Millisecond };
        }, isDeterministic: true);
        c.CreateFunction("tsql_style", (object v, long style) =>
        {
            if (v == null || v is DBNull) return null;
            if (v is not string str || !DateTime.TryParse(str, Inv, DateTimeStyles.None, out var d)) return Conv.ToStr(v);
            return d.ToString(style switch
            {
                101 => "MM/dd/yyyy", 103 => "dd/MM/yyyy", 105 => "dd-MM-yyyy", 108 => "HH:mm:ss", 112 => "yyyyMMdd",
                23 => "yyyy-MM-dd", 120 => "yyyy-MM-dd HH:mm:ss", 126 => "yyyy-MM-ddTHH:mm:ss.fff", _ => Conv.DateFormat
            }, Inv);
        }, isDeterministic: true);
        c.CreateFunction("tsql_objname", (string n) => n?.Split('.').Last().Trim('[', ']', '"', ' '), isDeterministic: true);
        c.CreateFunction("tsql_type", (string text, long what) =>
        {
            if (text == null) return null;
            var t = SqlType.Parse(text);
            string name = text.Split('(')[0].Trim().ToLowerInvariant();
            return what switch
            {
                0 => (object)(name == "integer" ? "int" : name),
                1 => t.IsText ? t.Len : null,
                2 => t.Base switch { "int" => 10, "bigint" => 19, "smallint" => 5, "tinyint" => 3, "decimal" => (int)t.Prec, "money" => 19, "float" => 53, _ => null },
                _ => t.Base switch { "int" or "bigint" or "smallint" or "tinyint" => 0, "decimal" => (int)t.Scale, "money" => 4, _ => null }
            };
        }, isDeterministic: true);
    }
}
