// Rewrites one ScriptDom fragment (statement, expression or predicate) to SQLite SQL text.
// Tokens are copied with small changes ([x] -> "x", N'..' -> '..', dbo. dropped, @var -> SQLite
// parameter, @@globals -> literals); fragments SQLite does not understand are rebuilt.
using System.Globalization;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn;

sealed class Rewriter : TSqlFragmentVisitor
{
    readonly Session s;
    readonly IList<TSqlParserToken> toks;
    readonly Dictionary<int, List<TSqlFragment>> starts = new();
    public readonly HashSet<string> UsedVars = new(StringComparer.OrdinalIgnoreCase);

    static readonly HashSet<string> Special = new(StringComparer.OrdinalIgnoreCase)
    {
        "GETDATE", "SYSDATETIME", "GETUTCDATE", "SYSUTCDATETIME", "ISNULL", "LEN", "DATALENGTH", "YEAR", "MONTH", "DAY",
        "SCOPE_IDENTITY", "IDENT_CURRENT", "NEWID", "CHARINDEX", "SUBSTRING", "DATEADD", "DATEDIFF", "DATEPART", "DATENAME",
        "ERROR_MESSAGE", "ERROR_NUMBER", "ERROR_SEVERITY", "ERROR_STATE", "ERROR_LINE", "ERROR_PROCEDURE",
        "OBJECT_ID", "DB_NAME", "CONCAT", "EOMONTH"
    };
    static readonly HashSet<string> TextFunctions = new(StringComparer.OrdinalIgnoreCase)
    { "UPPER", "LOWER", "LTRIM", "RTRIM", "TRIM", "REPLACE", "SUBSTRING", "CONCAT", "DB_NAME", "ERROR_MESSAGE", "NEWID" };

    public Rewriter(Session s, TSqlFragment root) { this.s = s; toks = root.ScriptTokenStream; root.Accept(this); }

    public override void Visit(TSqlFragment n)
    {
        bool special = n switch
        {
            NamedTableReference or CastCall or ConvertCall or TryCastCall or TryConvertCall or LeftFunctionCall or RightFunctionCall or SelectSetVariable => true,
            FunctionCall f => f.CallTarget == null && Special.Contains(f.FunctionName.Value),
            BinaryExpression b => b.BinaryExpressionType == BinaryExpressionType.Add && (IsText(b.FirstExpression) || IsText(b.SecondExpression)),
            QuerySpecification q => q.TopRowFilter != null,
            _ => false
        };
        if (!special || n.FirstTokenIndex < 0) return;
        if (!starts.TryGetValue(n.FirstTokenIndex, out var l)) starts[n.FirstTokenIndex] = l = new();
        l.Add(n);
    }

    public static string ParamName(string var) => "@" + var.TrimStart('@').ToLowerInvariant();
    public string Sql(TSqlFragment f) => Emit(f.FirstTokenIndex, f.LastTokenIndex, null).Trim();
    /// <summary>UPDATE/DELETE with a T-SQL FROM clause become "... WHERE rowid IN (SELECT alias.rowid FROM ...)".</summary>
    public string DmlSql(TSqlStatement st)
    {
        var (target, from, where) = st switch
        {
            UpdateStatement u => (u.UpdateSpecification.Target, u.UpdateSpecification.FromClause, u.UpdateSpecification.WhereClause),
            DeleteStatement d => (d.DeleteSpecification.Target, d.DeleteSpecification.FromClause, d.DeleteSpecification.WhereClause),
            _ => (null, null, null)
        };
        if (from == null || target is not NamedTableReference t) return Sql(st);
        string name = t.SchemaObject.BaseIdentifier.Value, table = name, alias = name;
        foreach (var r in from.TableReferences.SelectMany(Flatten).OfType<NamedTableReference>())
            if (name.Equals(r.Alias?.Value, StringComparison.OrdinalIgnoreCase) || name.Equals(r.SchemaObject.BaseIdentifier.Value, StringComparison.OrdinalIgnoreCase))
            { table = r.SchemaObject.BaseIdentifier.Value; alias = r.Alias?.Value ?? table; break; }
        string rows = $"rowid IN (SELECT {Session.Q(alias)}.rowid {E(from)} {(where == null ? "" : E(where))})";
        if (st is DeleteStatement) return $"DELETE FROM {Session.Q(table)} WHERE {rows}";
        var sets = ((UpdateStatement)st).UpdateSpecification.SetClauses.Cast<AssignmentSetClause>()
            .Select(c => $"{Session.Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value)} = {E(c.NewValue)}");
        return $"UPDATE {Session.Q(table)} AS {Session.Q(alias)} SET {string.Join(", ", sets)} WHERE {rows}";
    }

    static IEnumerable<TableReference> Flatten(TableReference r) => r is JoinTableReference j ? Flatten(j.FirstTableReference).Concat(Flatten(j.SecondTableReference)) : new[] { r };

    string E(TSqlFragment f) => Emit(f.FirstTokenIndex, f.LastTokenIndex, null).Trim();

    string Emit(int a, int b, TSqlFragment self)
    {
        var sb = new StringBuilder();
        for (int i = a; i <= b; i++)
        {
            if (starts.TryGetValue(i, out var list))
            {
                TSqlFragment best = null;
                foreach (var x in list)
                    if (x != self && x.LastTokenIndex <= b && (best == null || x.LastTokenIndex > best.LastTokenIndex)) best = x;
                if (best != null) { sb.Append(' ').Append(Rewrite(best)).Append(' '); i = best.LastTokenIndex; continue; }
            }
            var t = toks[i];
            if ((t.TokenType == TSqlTokenType.Identifier || t.TokenType == TSqlTokenType.QuotedIdentifier) && Ident(t).Equals("dbo", StringComparison.OrdinalIgnoreCase)
                && i < b && toks[i + 1].TokenType == TSqlTokenType.Dot) { i++; continue; }
            sb.Append(Tok(i));
        }
        return sb.ToString();
    }

    int NextSignificant(int i)
    {
        for (i++; i < toks.Count; i++)
            if (toks[i].TokenType is not (TSqlTokenType.WhiteSpace or TSqlTokenType.SingleLineComment or TSqlTokenType.MultilineComment)) return i;
        return i;
    }

    static string Ident(TSqlParserToken t) =>
        t.TokenType == TSqlTokenType.QuotedIdentifier && t.Text.StartsWith('[') ? t.Text.Substring(1, t.Text.Length - 2).Replace("]]", "]")
        : t.TokenType == TSqlTokenType.QuotedIdentifier ? t.Text.Substring(1, t.Text.Length - 2).Replace("\"\"", "\"") : t.Text;

    string Tok(int i)
    {
        var t = toks[i];
        switch (t.TokenType)
        {
            case TSqlTokenType.QuotedIdentifier: return Session.Q(Ident(t));
            case TSqlTokenType.UnicodeStringLiteral: return t.Text.Substring(1);
            case TSqlTokenType.SingleLineComment: case TSqlTokenType.MultilineComment: return " ";
            case TSqlTokenType.Semicolon: return " ";
            case TSqlTokenType.Variable:
                if (t.Text.StartsWith("@@")) return Global(t.Text);
                UsedVars.Add(t.Text);
                return ParamName(t.Text);
            case TSqlTokenType.Delete when toks[NextSignificant(i)].TokenType != TSqlTokenType.From: return "DELETE FROM";
            case TSqlTokenType.Insert when toks[NextSignificant(i)].TokenType != TSqlTokenType.Into: return "INSERT INTO";
            default: return t.Text;
        }
    }

    string Global(string name) => name.ToUpperInvariant() switch
    {
        "@@TRANCOUNT" => s.TranCount.ToString(),
        "@@ROWCOUNT" => s.RowCount.ToString(),
        "@@IDENTITY" => Lit(s.LastIdentity),
        "@@ERROR" => (s.LastError?.Number ?? 0).ToString(),
        "@@VERSION" => "'Microsoft SQL Server 2019 (stand-in on SQLite)'",
        "@@SERVERNAME" => "'localhost'",
        "@@SPID" => "55",
        _ => "NULL"
    };

    public static string Lit(object v) => v switch
    {
        null or DBNull => "NULL",
        string str => "'" + str.Replace("'", "''") + "'",
        DateTime or Guid => "'" + Conv.ToStr(v) + "'",
        bool b => b ? "1" : "0",
        byte[] bytes => "X'" + Convert.ToHexString(bytes) + "'",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => v.ToString()
    };

    /// <summary>Original text of a fragment.</summary>
    public static string Text(TSqlFragment f) => string.Concat(Enumerable.Range(f.FirstTokenIndex, f.LastTokenIndex - f.FirstTokenIndex + 1).Select(i => f.ScriptTokenStream[i].Text));
    public static string TypeOf(DataTypeReference t) => Text(t).Replace("[", "").Replace("]", "").Trim().ToLowerInvariant();

    string Rewrite(TSqlFragment n)
    {
        switch (n)
        {
            case NamedTableReference t:
                return Table(t.SchemaObject) + (t.Alias != null ? " AS " + Session.Q(t.Alias.Value) : "");
            case SelectSetVariable v: return E(v.Expression);
            case QuerySpecification q:
                {
                    var top = q.TopRowFilter;
                    return Emit(q.FirstTokenIndex, top.FirstTokenIndex - 1, q) + " " + Emit(top.LastTokenIndex + 1, q.LastTokenIndex, q) + " LIMIT " + E(top.Expression);
                }
            case CastCall c: return Cast(E(c.Parameter), TypeOf(c.DataType));
            case TryCastCall c: return Cast(E(c.Parameter), TypeOf(c.DataType));
            case ConvertCall c: return Cast(c.Style == null ? E(c.Parameter) : $"tsql_style({E(c.Parameter)}, {E(c.Style)})", TypeOf(c.DataType));
            case TryConvertCall c: return Cast(E(c.Parameter), TypeOf(c.DataType));
            case LeftFunctionCall l: return $"SUBSTR({E(l.Parameters[0])}, 1, {E(l.Parameters[1])})";
            case RightFunctionCall r: return $"SUBSTR({E(r.Parameters[0])}, -({E(r.Parameters[1])}))";
            case BinaryExpression b: return $"({E(b.FirstExpression)} || {E(b.SecondExpression)})";
            case FunctionCall f: return Function(f);
        }
        throw new InvalidOperationException(n.GetType().Name);
    }

    static string Table(SchemaObjectName o)
    {
        string schema = o.SchemaIdentifier?.Value, name = o.BaseIdentifier.Value;
        if (schema != null && schema.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)) return Session.Q("INFORMATION_SCHEMA." + name.ToUpperInvariant());
        if (schema != null && schema.Equals("sys", StringComparison.OrdinalIgnoreCase)) return Session.Q("sys." + name.ToLowerInvariant());
        return Session.Q(name);
    }

    static string Cast(string x, string typeText)
    {
        var t = SqlType.Parse(typeText);
        return t.Base switch
        {
            "int" or "bigint" or "smallint" or "tinyint" => $"CAST({x} AS INTEGER)",
            "bit" => $"(CAST({x} AS REAL) <> 0)",
            "decimal" => $"ROUND(CAST({x} AS REAL), {t.Scale})",
            "money" => $"ROUND(CAST({x} AS REAL), 4)",
            "float" => $"CAST({x} AS REAL)",
            "datetime" => $"strftime('%Y-%m-%d %H:%M:%f', {x})",
            "date" => $"date({x})",
            "uniqueidentifier" => $"UPPER(CAST({x} AS TEXT))",
            "varbinary" => $"CAST({x} AS BLOB)",
            _ => typeText.Contains('(') && t.Len > 0 ? $"SUBSTR(CAST({x} AS TEXT), 1, {t.Len})" : $"CAST({x} AS TEXT)"
        };
    }

    const string Now = "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')";
    const string NewId = "UPPER(hex(randomblob(4)) || '-' || hex(randomblob(2)) || '-4' || substr(hex(randomblob(2)), 2) || '-' || substr('89AB', 1 + (abs(random()) % 4), 1) || substr(hex(randomblob(2)), 2) || '-' || hex(randomblob(6)))";

    string Function(FunctionCall f)
    {
        var p = f.Parameters;
        string A(int i) => i < p.Count ? E(p[i]) : "NULL";
        string Part() => p.Count > 0 ? Lit(Text(p[0]).Trim('\'', ' ')) : "NULL";
        switch (f.FunctionName.Value.ToUpperInvariant())
        {
            case "GETDATE": case "SYSDATETIME": return Now;
            case "GETUTCDATE": case "SYSUTCDATETIME": return "strftime('%Y-%m-%d %H:%M:%f', 'now')";
            case "ISNULL": return $"IFNULL({A(0)}, {A(1)})";
            case "LEN": return $"LENGTH(RTRIM({A(0)}))";
            case "DATALENGTH": return $"LENGTH(CAST({A(0)} AS BLOB))";
            case "YEAR": return $"CAST(strftime('%Y', {A(0)}) AS INTEGER)";
            case "MONTH": return $"CAST(strftime('%m', {A(0)}) AS INTEGER)";
            case "DAY": return $"CAST(strftime('%d', {A(0)}) AS INTEGER)";
            case "SCOPE_IDENTITY": case "IDENT_CURRENT": return Lit(s.LastIdentity);
            case "NEWID": return NewId;
            case "CHARINDEX": return $"INSTR({A(1)}, {A(0)})";
            case "SUBSTRING": return $"SUBSTR({A(0)}, {A(1)}, {A(2)})";
            case "DATEADD": return $"tsql_dateadd({Part()}, {A(1)}, {A(2)})";
            case "DATEDIFF": return $"tsql_datediff({Part()}, {A(1)}, {A(2)})";
            case "DATEPART": return $"tsql_datepart({Part()}, {A(1)})";
            case "DATENAME": return $"CAST(tsql_datepart({Part()}, {A(1)}) AS TEXT)";
            case "ERROR_MESSAGE": return Lit(s.LastError?.Message);
            case "ERROR_NUMBER": return Lit(s.LastError?.Number);
            case "ERROR_SEVERITY": return Lit((int?)s.LastError?.Class);
            case "ERROR_STATE": return s.LastError == null ? "NULL" : "1";
            case "ERROR_LINE": return Lit(s.LastError?.Line);
            case "ERROR_PROCEDURE": return "NULL";
            case "OBJECT_ID": return $"(SELECT id FROM sysobjects WHERE name = tsql_objname({A(0)}))";
            case "DB_NAME": return Lit(s.Db);
            case "CONCAT": return "(" + string.Join(" || ", p.Select(x => $"IFNULL(CAST({E(x)} AS TEXT), '')")) + ")";
            case "EOMONTH": return $"date({A(0)}, 'start of month', '+1 month', '-1 day')";
        }
        throw new InvalidOperationException(f.FunctionName.Value);
    }

    /// <summary>Whether an expression is character data, so that + means concatenation.</summary>
    bool IsText(ScalarExpression e) => e switch
    {
        StringLiteral => true,
        ParenthesisExpression p => IsText(p.Expression),
        BinaryExpression b => b.BinaryExpressionType == BinaryExpressionType.Add && (IsText(b.FirstExpression) || IsText(b.SecondExpression)),
        CastCall c => SqlType.Parse(TypeOf(c.DataType)).IsText,
        ConvertCall c => SqlType.Parse(TypeOf(c.DataType)).IsText,
        LeftFunctionCall or RightFunctionCall => true,
        FunctionCall f when TextFunctions.Contains(f.FunctionName.Value) => true,
        FunctionCall f when f.FunctionName.Value.Equals("ISNULL", StringComparison.OrdinalIgnoreCase) || f.FunctionName.Value.Equals("COALESCE", StringComparison.OrdinalIgnoreCase)
            => f.Parameters.Any(IsText),
        CoalesceExpression c => c.Expressions.Any(IsText),
        SearchedCaseExpression c => c.WhenClauses.Any(w => IsText(w.ThenExpression)) || (c.ElseExpression != null && IsText(c.ElseExpression)),
        SimpleCaseExpression c => c.WhenClauses.Any(w => IsText(w.ThenExpression)) || (c.ElseExpression != null && IsText(c.ElseExpression)),
        VariableReference v => s.Vars.TryGetValue(v.Name, out var x) && (x.Type.IsText || x.Value is string),
        ColumnReferenceExpression c => c.MultiPartIdentifier != null && Catalog.IsTextColumn(s, c.MultiPartIdentifier.Identifiers.Last().Value),
        _ => false
    };
}
