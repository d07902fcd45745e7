// T-SQL interpreter of the stand-in: control flow, variables, transactions and procedures are
// run here; plain statements are rewritten to SQLite SQL (Rewriter.cs) and run on the database file.
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn;

sealed class SqlError : Exception
{
    public int Number, Line; public byte Class;
    public SqlError(int number, string message, byte cls = 16, int line = 1) : base(message) { Number = number; Class = cls; Line = line; }
}
sealed class ReturnSignal : Exception { public int Status; }
sealed class LoopSignal : Exception { public bool Break; }
sealed class Var { public SqlType Type; public object Value; }

/// <summary>State of one client session: its SQLite connection, transaction, variables.</summary>
sealed partial class Session : IDisposable
{
    readonly string dir, loginDb;
    readonly int spid;
    public string Db;
    SqliteConnection conn;
    int tranCount; long tranSeq; byte[] tranDesc = new byte[8];
    bool noCount;
    public long RowCount;
    public object LastIdentity;
    public SqlError LastError;
    public Dictionary<string, Var> Vars = new(StringComparer.OrdinalIgnoreCase);
    TdsWriter o;
    bool rpc; int depth;
    public int TranCount => tranCount;
    static readonly bool Debug = Environment.GetEnvironmentVariable("SQLSTANDIN_DEBUG") == "1";

    public Session(string dir, string db, int spid) { this.dir = dir; this.spid = spid; loginDb = db; Open(db); }

    void Open(string db)
    {
        if (db.Length == 0 || db.Length > 128 || db.Any(c => !(char.IsLetterOrDigit(c) || c is '_' or '-' or '.' or ' ')) || db.StartsWith('.'))
            throw new SqlError(911, $"Database '{db}' does not exist. Make sure that the name is entered correctly.");
        var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = Path.Combine(dir, db + ".db"), Pooling = false, DefaultTimeout = 30 }.ToString());
        c.Open();
        Functions.Register(c, this);
        conn?.Dispose();
        conn = c; Db = db;
        if (Convert.ToInt64(Scalar1("SELECT COUNT(*) FROM sqlite_master WHERE name IN ('__columns', '__procedures')")) < 2) Exec(Catalog.Create);
        Exec(Catalog.Setup(db));
    }

    public void Dispose() => conn?.Dispose();

    /// <summary>Connection reset requested by a pooled client (packet status 0x08).</summary>
    public void Reset()
    {
        if (tranCount > 0) { tranCount = 0; try { Exec("ROLLBACK"); } catch (SqlError) { } }
        Vars.Clear(); noCount = false; LastIdentity = null; LastError = null;
        if (!Db.Equals(loginDb, StringComparison.OrdinalIgnoreCase)) Open(loginDb);
    }

    // ---- entry points -------------------------------------------------------------------

    public void Batch(string sql, TdsWriter w)
    {
        o = w; rpc = false; depth = 0;
        try { RunScript(sql); w.Done(0xFD, 0, 0, 0); }
        catch (SqlError e) { Error(e); w.Done(0xFD, 2, 0, 0); }
    }

    public void Rpc(RpcCall call, TdsWriter w)
    {
        o = w; rpc = true; depth = 0;
        string name = call.Proc == null ? null : Unquote(call.Proc);
        try
        {
            int status = 0;
            if (call.ProcId == 10 || (name != null && name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)))
                status = ExecuteSql(call.Params);
            else if (call.ProcId != 0) throw new SqlError(2812, $"The stand-in does not support system procedure id {call.ProcId}.");
            else status = ExecProc(name, call.Params);
            w.ReturnStatus(status);
            ushort ord = 0;
            foreach (var p in call.Params) { if (p.Output) w.ReturnValue(ord, p.Name, p.Type, p.Value); ord++; }
            w.Done(0xFE, 0, 0, 0);
        }
        catch (SqlError e) { Error(e); w.Done(0xFE, 2, 0, 0); }
    }

    void Error(SqlError e)
    {
        o.Message(true, e.Number, e.Class, e.Message, null, e.Line);
        Console.Error.WriteLine($"spid {spid} [{Db}] error {e.Number}: {e.Message}");
    }

    /// <summary>sp_executesql: statement, declarations, then the named parameters.</summary>
    int ExecuteSql(List<RpcParam> ps)
    {
        if (ps.Count == 0 || ps[0].Value == null) throw new SqlError(8144, "sp_executesql needs a statement.");
        var saved = Vars;
        Vars = new(StringComparer.OrdinalIgnoreCase);
        foreach (var p in ps.Skip(2)) Vars[At(p.Name)] = new Var { Type = p.Type, Value = p.Value };
        depth++;
        try { RunScript((string)ps[0].Value); return 0; }
        catch (ReturnSignal r) { return r.Status; }
        finally
        {
            depth--;
            foreach (var p in ps.Skip(2)) if (p.Output && Vars.TryGetValue(At(p.Name), out var v)) p.Value = v.Value;
            Vars = saved;
        }
    }

    void RunScript(string sql)
    {
        try { foreach (var b in Parse(sql).Batches) foreach (var s in b.Statements) Run(s); }
        catch (ReturnSignal) when (depth == 0) { }
    }

    static TSqlScript Parse(string sql)
    {
        var f = (TSqlScript)new TSql160Parser(true).Parse(new StringReader(sql), out var errs);
        if (errs.Count > 0) throw new SqlError(102, $"Incorrect syntax (line {errs[0].Line}, column {errs[0].Column}): {errs[0].Message}", 15, errs[0].Line);
        return f;
    }

    static string At(string name) => name.StartsWith('@') ? name : "@" + name;
    static string Unquote(string name) => name.Split('.').Last().Trim('[', ']', '"', ' ');

    // ---- statements ---------------------------------------------------------------------

    byte DoneToken => rpc || depth > 0 ? (byte)0xFF : (byte)0xFD;
    void SendDone(ushort curCmd, long count) => o.Done(DoneToken, (ushort)(noCount ? 0x01 : 0x11), curCmd, count);

    void Run(TSqlStatement s)
    {
        try { RunStatement(s); }
        catch (SqliteException e) { throw Catalog.Map(e, s.StartLine); }
        catch (Exception e) when (e is not (SqlError or ReturnSignal or LoopSignal))
        {
            throw new SqlError(50000, $"The stand-in failed on this statement ({e.GetType().Name}: {e.Message}).", 16, s.StartLine);
        }
    }

    void RunStatement(TSqlStatement s)
    {
        switch (s)
        {
            case BeginEndBlockStatement b: foreach (var x in b.StatementList.Statements) Run(x); break;
            case IfStatement i:
                if (Pred(i.Predicate)) Run(i.ThenStatement); else if (i.ElseStatement != null) Run(i.ElseStatement);
                break;
            case WhileStatement wh:
                while (Pred(wh.Predicate))
                {
                    try { Run(wh.Statement); }
                    catch (LoopSignal l) { if (l.Break) break; }
                }
                break;
            case BreakStatement: throw new LoopSignal { Break = true };
            case ContinueStatement: throw new LoopSignal();
            case TryCatchStatement t:
                try { foreach (var x in t.TryStatements.Statements) Run(x); }
                catch (SqlError e)
                {
                    LastError = e;
                    foreach (var x in t.CatchStatements.Statements) Run(x);
                }
                break;
            case BeginTransactionStatement: Begin(o); break;
            case CommitTransactionStatement: Commit(o); break;
            case RollbackTransactionStatement: Rollback(o); break;
            case SaveTransactionStatement: break;
            case DeclareVariableStatement d:
                foreach (var v in d.Declarations)
                {
                    if (v.DataType == null) throw new SqlError(50000, "Table variables are not supported by the stand-in.");
                    Vars[v.VariableName.Value] = new Var { Type = SqlType.Parse(TypeText(v.DataType)), Value = v.Value == null ? null : Scalar(v.Value) };
                }
                break;
            case SetVariableStatement sv:
                {
                    var v = GetVar(sv.Variable.Name);
                    object val = Scalar(sv.Expression);
                    v.Value = sv.AssignmentKind switch
                    {
                        AssignmentKind.Equals => val,
                        AssignmentKind.AddEquals => v.Type.IsText ? Conv.ToStr(v.Value) + Conv.ToStr(val) : Conv.ToDecimal(v.Value) + Conv.ToDecimal(val),
                        AssignmentKind.SubtractEquals => Conv.ToDecimal(v.Value) - Conv.ToDecimal(val),
                        _ => throw new SqlError(50000, "Compound assignment not supported by the stand-in.")
                    };
                    break;
                }
            case SelectStatement sel: Select(sel); break;
            case InsertStatement or UpdateStatement or DeleteStatement: Dml(s); break;
            case CreateTableStatement ct: CreateTable(ct); break;
            case AlterTableAddTableElementStatement a: AlterAdd(a); break;
            case DropTableStatement dt:
                foreach (var n in dt.Objects)
                {
                    string t = n.BaseIdentifier.Value;
                    if (!dt.IsIfExists && Scalar1("SELECT 1 FROM sqlite_master WHERE type='table' AND name=@a UNION SELECT 1 FROM sqlite_temp_master WHERE name=@a", t) == null)
                        throw new SqlError(3701, $"Cannot drop the table '{t}', because it does not exist or you do not have permission.");
                    Exec($"DROP TABLE IF EXISTS {Q(t)}");
                    Exec("DELETE FROM __columns WHERE tbl=@a", t);
                }
                break;
            case ProcedureStatementBody p: CreateProcedure(p); break;
            case DropProcedureStatement dp:
                foreach (var n in dp.Objects)
                    if (Exec("DELETE FROM __procedures WHERE name=@a", n.BaseIdentifier.Value) == 0 && !dp.IsIfExists)
                        throw new SqlError(3701, $"Cannot drop the procedure '{n.BaseIdentifier.Value}', because it does not exist or you do not have permission.");
                break;
            case ExecuteStatement e: Execute(e); break;
            case ReturnStatement r: throw new ReturnSignal { Status = r.Expression == null ? 0 : (int)Conv.ToLong(Scalar(r.Expression) ?? 0L) };
            case PrintStatement pr: o.Message(false, 0, 0, Conv.ToStr(Scalar(pr.Expression) ?? ""), null, pr.StartLine); break;
            case RaiseErrorStatement re:
                {
                    string msg = Conv.ToStr(Scalar(re.FirstParameter) ?? "");
                    byte sev = (byte)Conv.ToLong(Scalar(re.SecondParameter) ?? 16L);
                    if (sev > 10) throw new SqlError(50000, msg, sev, re.StartLine);
                    o.Message(false, 50000, sev, msg, null, re.StartLine);
                    break;
                }
            case ThrowStatement th:
                if (th.ErrorNumber == null) throw LastError ?? new SqlError(10704, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
                throw new SqlError((int)Conv.ToLong(Scalar(th.ErrorNumber)), Conv.ToStr(Scalar(th.Message)), 16, th.StartLine);
            case PredicateSetStatement ps:
                if ((ps.Options & SetOptions.NoCount) != 0) noCount = ps.IsOn;
                break;
            case UseStatement u:
                {
                    string old = Db;
                    if (tranCount > 0) { tranCount = 0; Exec("ROLLBACK"); o.EnvChangeBytes(10, Array.Empty<byte>(), tranDesc); }
                    Open(u.DatabaseName.Value);
                    o.EnvChange(1, Db, old);
                    break;
                }
            case TruncateTableStatement tt: Exec($"DELETE FROM {Q(tt.TableName.BaseIdentifier.Value)}"); break;
            case CreateIndexStatement or CreateStatisticsStatement or UpdateStatisticsStatement or AlterIndexStatement or DropIndexStatement
                or SetOnOffStatement or SetTransactionIsolationLevelStatement or SetCommandStatement
                or GrantStatement or DenyStatement or RevokeStatement or AlterTableConstraintModificationStatement
                or CheckpointStatement: break; // accepted, nothing to do on SQLite
            default: throw new SqlError(50000, $"The stand-in does not support this statement ({s.GetType().Name}).", 16, s.StartLine);
        }
    }

    public Var GetVar(string name) =>
        Vars.TryGetValue(name, out var v) ? v : throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");

    // ---- transactions -------------------------------------------------------------------

    public void Begin(TdsWriter w)
    {
        o = w;
        if (tranCount == 0)
        {
            Exec("BEGIN IMMEDIATE");
            tranDesc = BitConverter.GetBytes(((long)spid << 32) | ++tranSeq);
            w.EnvChangeBytes(8, tranDesc, Array.Empty<byte>());
        }
        tranCount++;
    }

    public void Commit(TdsWriter w, bool all = false)
    {
        if (tranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        tranCount = all ? 0 : tranCount - 1;
        if (tranCount == 0) { Exec("COMMIT"); w.EnvChangeBytes(9, Array.Empty<byte>(), tranDesc); }
    }

    public void Rollback(TdsWriter w)
    {
        if (tranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        tranCount = 0;
        Exec("ROLLBACK");
        w.EnvChangeBytes(10, Array.Empty<byte>(), tranDesc);
    }

    // ---- SQLite helpers -----------------------------------------------------------------

    SqliteCommand Command(string sql, Rewriter rw, object[] args)
    {
        var c = conn.CreateCommand();
        c.CommandText = sql;
        if (Debug) Console.Error.WriteLine($"spid {spid} sqlite> {sql}");
        if (rw != null)
            foreach (var n in rw.UsedVars) c.Parameters.AddWithValue(Rewriter.ParamName(n), Conv.ToSqlite(GetVar(n).Value));
        for (int i = 0; i < args.Length; i++) c.Parameters.AddWithValue("@" + (char)('a' + i), Conv.ToSqlite(args[i]));
        return c;
    }

    public int Exec(string sql, params object[] args)
    {
        try { using var c = Command(sql, null, args); return c.ExecuteNonQuery(); }
        catch (SqliteException e) { throw Catalog.Map(e, 1); }
    }

    public object Scalar1(string sql, params object[] args)
    {
        try { using var c = Command(sql, null, args); var v = c.ExecuteScalar(); return v is DBNull ? null : v; }
        catch (SqliteException e) { throw Catalog.Map(e, 1); }
    }

    /// <summary>Value of a T-SQL expression (variables keep their client type).</summary>
    public object Scalar(ScalarExpression e)
    {
        if (e is VariableReference vr) return GetVar(vr.Name).Value;
        if (e is NullLiteral) return null;
        var rw = new Rewriter(this, e);
        using var c = Command("SELECT " + rw.Sql(e), rw, Array.Empty<object>());
        var v = c.ExecuteScalar();
        return v is DBNull ? null : v;
    }

    bool Pred(BooleanExpression e)
    {
        var rw = new Rewriter(this, e);
        // ScriptDom leaves the EXISTS keyword out of a top-level ExistsPredicate's tokens.
        string sql = (e is ExistsPredicate && e.ScriptTokenStream[e.FirstTokenIndex].TokenType != TSqlTokenType.Exists ? "EXISTS " : "") + rw.Sql(e);
        using var c = Command($"SELECT CASE WHEN {sql} THEN 1 ELSE 0 END", rw, Array.Empty<object>());
        return Convert.ToInt64(c.ExecuteScalar()) == 1;
    }

    static string TypeText(DataTypeReference t) => Rewriter.TypeOf(t);

    public static string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    // ---- SELECT / DML -------------------------------------------------------------------

    void Select(SelectStatement sel)
    {
        if (sel.Into != null) throw new SqlError(50000, "SELECT ... INTO is not supported by the stand-in.", 16, sel.StartLine);
        var rw = new Rewriter(this, sel);
        string sql = rw.Sql(sel);
        var spec = sel.QueryExpression as QuerySpecification;
        var elems = spec?.SelectElements;
        if (elems != null && elems.Any(x => x is SelectSetVariable))
        {
            using var c = Command(sql, rw, Array.Empty<object>());
            using var r = c.ExecuteReader();
            long n = 0;
            while (r.Read())
            {
                n++;
                for (int i = 0; i < elems.Count; i++)
                    if (elems[i] is SelectSetVariable ssv) GetVar(ssv.Variable.Name).Value = r.IsDBNull(i) ? null : r.GetValue(i);
            }
            RowCount = n;
            return;
        }
        // Names and types that SQLite cannot tell: unnamed expressions, CAST targets, variables.
        List<(string name, SqlType type)> hints = null;
        if (elems != null && elems.All(x => x is SelectScalarExpression))
            hints = elems.Cast<SelectScalarExpression>().Select(x => (
                x.ColumnName?.Value ?? (x.Expression is ColumnReferenceExpression ? null : ""),
                Hint(x.Expression))).ToList();
        Query(sql, rw, hints);
    }

    SqlType Hint(ScalarExpression e, bool top = true)
    {
        switch (e)
        {
            case ParenthesisExpression p: return Hint(p.Expression, top);
            case CastCall c: return SqlType.Parse(TypeText(c.DataType));
            case ConvertCall c: return SqlType.Parse(TypeText(c.DataType));
            case TryCastCall c: return SqlType.Parse(TypeText(c.DataType));
            case TryConvertCall c: return SqlType.Parse(TypeText(c.DataType));
            case VariableReference v: return Vars.TryGetValue(v.Name, out var x) ? x.Type : null;
            case GlobalVariableExpression g when g.Name.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase): return SqlType.Parse("numeric(38,0)");
            case FunctionCall f:
                switch (f.FunctionName.Value.ToUpperInvariant())
                {
                    case "GETDATE": case "GETUTCDATE": case "SYSDATETIME": case "DATEADD": return SqlType.Parse("datetime");
                    case "SCOPE_IDENTITY": case "IDENT_CURRENT": return SqlType.Parse("numeric(38,0)");
                    case "NEWID": return SqlType.Parse("uniqueidentifier");
                    case "ISNULL": case "COALESCE": case "MAX": case "MIN": return f.Parameters.Count > 0 ? Hint(f.Parameters[0], false) : null;
                    case "EOMONTH": return SqlType.Parse("date");
                    case "COUNT": return SqlType.Parse("int");
                    case "SUM": case "AVG":
                        var t = f.Parameters.Count > 0 ? Hint(f.Parameters[0], false) : null;
                        return t?.Base == "decimal" ? SqlType.Parse($"decimal(38,{t.Scale})") : t?.Base is "money" or "float" or "int" or "bigint" ? t : null;
                }
                return null;
            case ColumnReferenceExpression cr when cr.MultiPartIdentifier != null && !top: // inside functions only; plain columns come from SQLite
                return Catalog.ColumnType(this, cr.MultiPartIdentifier.Identifiers.Last().Value);
            default: return null;
        }
    }

    /// <summary>Runs a query and sends its result set (or row count) to the client.</summary>
    void Query(string sql, Rewriter rw, List<(string name, SqlType type)> hints)
    {
        using var c = Command(sql, rw, Array.Empty<object>());
        using var r = c.ExecuteReader();
        if (r.FieldCount == 0) { RowCount = r.RecordsAffected; SendDone(0xC1, Math.Max(0, r.RecordsAffected)); return; }
        int n = r.FieldCount;
        var declared = new SqlType[n];
        var schema = r.GetSchemaTable();
        for (int i = 0; i < n; i++)
        {
            var h = hints != null && hints.Count == n ? hints[i].type : null;
            declared[i] = h ?? Catalog.Declared(this, schema.Rows[i]["BaseTableName"] as string, schema.Rows[i]["BaseColumnName"] as string);
        }
        var rows = new List<object[]>();
        while (r.Read()) { var a = new object[n]; for (int i = 0; i < n; i++) a[i] = r.IsDBNull(i) ? null : r.GetValue(i); rows.Add(a); }
        var cols = new List<Column>();
        for (int i = 0; i < n; i++)
        {
            var t = declared[i] ?? Conv.Infer(rows.Select(x => x[i]));
            if (t.IsText && t.Len >= 0 && rows.Any(x => x[i] is string s && s.Length > t.Len)) t = SqlType.Parse(t.Base + "(max)");
            string name = hints != null && hints.Count == n && hints[i].name != null ? hints[i].name : r.GetName(i);
            cols.Add(new Column { Name = name, Type = t });
        }
        try
        {
            var w = new TdsWriter();
            w.ColMetadata(cols);
            foreach (var row in rows) w.Row(cols, row);
            o.Append(w.Take());
        }
        catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
        {
            throw new SqlError(245, "Conversion failed when sending a value of the result set: " + e.Message);
        }
        RowCount = rows.Count;
        SendDone(0xC1, rows.Count);
    }

    void Dml(TSqlStatement s)
    {
        var rw = new Rewriter(this, s);
        string sql = rw.DmlSql(s);
        int n;
        using (var c = Command(sql, rw, Array.Empty<object>())) n = c.ExecuteNonQuery();
        RowCount = n;
        if (s is InsertStatement && n > 0) LastIdentity = Scalar1("SELECT last_insert_rowid()");
        SendDone(s switch { InsertStatement => (ushort)0xC3, DeleteStatement => (ushort)0xC4, _ => (ushort)0xC5 }, n);
    }

    // ---- DDL ----------------------------------------------------------------------------

    void CreateTable(CreateTableStatement ct)
    {
        string table = ct.SchemaObjectName.BaseIdentifier.Value;
        bool temp = table.StartsWith('#');
        if (!temp && Scalar1("SELECT 1 FROM sqlite_master WHERE name=@a", table) != null)
            throw new SqlError(2714, $"There is already an object named '{table}' in the database.", 16, ct.StartLine);
        var defs = ct.Definition.ColumnDefinitions;
        string identity = defs.FirstOrDefault(d => d.IdentityOptions != null)?.ColumnIdentifier.Value;
        var parts = new List<string>();
        foreach (var d in defs) parts.Add(ColumnSql(d, identity));
        foreach (var tc in ct.Definition.TableConstraints)
            if (tc is UniqueConstraintDefinition u)
            {
                var cols = u.Columns.Select(x => x.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList();
                if (u.IsPrimaryKey && identity != null && cols.Count == 1 && cols[0].Equals(identity, StringComparison.OrdinalIgnoreCase)) continue;
                parts.Add((u.IsPrimaryKey && identity == null ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", cols.Select(Q)) + ")");
            }
        Exec($"CREATE {(temp ? "TEMP " : "")}TABLE {Q(table)} (\n  {string.Join(",\n  ", parts)}\n)");
        if (temp) return;
        Exec("DELETE FROM __columns WHERE tbl=@a", table);
        foreach (var d in defs)
            Exec("INSERT INTO __columns(tbl, col, type, is_identity) VALUES(@a, @b, @c, @d)", table, d.ColumnIdentifier.Value, ColumnType(d), d.IdentityOptions != null ? 1L : 0L);
    }

    static string ColumnType(ColumnDefinition d) => d.DataType == null ? "sql_variant" : TypeText(d.DataType);

    string ColumnSql(ColumnDefinition d, string identity)
    {
        string type = ColumnType(d);
        var sb = new System.Text.StringBuilder(Q(d.ColumnIdentifier.Value)).Append(' ');
        bool isIdentity = d.IdentityOptions != null;
        if (isIdentity) return sb.Append("INTEGER PRIMARY KEY AUTOINCREMENT").ToString();
        sb.Append(type.Replace("(max)", "(-1)"));
        foreach (var c in d.Constraints)
        {
            if (c is NullableConstraintDefinition nc && !nc.Nullable) sb.Append(" NOT NULL");
            if (c is UniqueConstraintDefinition uc) sb.Append(uc.IsPrimaryKey && identity == null ? " PRIMARY KEY" : " UNIQUE");
        }
        if (d.DefaultConstraint != null) sb.Append(" DEFAULT (").Append(new Rewriter(this, d.DefaultConstraint.Expression).Sql(d.DefaultConstraint.Expression)).Append(')');
        if (SqlType.IsTextType(type)) sb.Append(" COLLATE NOCASE");
        return sb.ToString();
    }

    void AlterAdd(AlterTableAddTableElementStatement a)
    {
        string table = a.SchemaObjectName.BaseIdentifier.Value;
        foreach (var d in a.Definition.ColumnDefinitions)
        {
            Exec($"ALTER TABLE {Q(table)} ADD COLUMN {ColumnSql(d, "")}");
            Exec("INSERT OR REPLACE INTO __columns(tbl, col, type, is_identity) VALUES(@a, @b, @c, 0)", table, d.ColumnIdentifier.Value, ColumnType(d));
        }
    }

    // ---- procedures ---------------------------------------------------------------------

    void CreateProcedure(ProcedureStatementBody p)
    {
        string name = p.ProcedureReference.Name.BaseIdentifier.Value;
        string text = Rewriter.Text(p);
        bool exists = Scalar1("SELECT 1 FROM __procedures WHERE name=@a", name) != null;
        if (p is CreateProcedureStatement && exists) throw new SqlError(2714, $"There is already an object named '{name}' in the database.", 16, p.StartLine);
        if (p is AlterProcedureStatement && !exists) throw new SqlError(208, $"Invalid object name '{name}'.", 16, p.StartLine);
        Exec("INSERT OR REPLACE INTO __procedures(name, definition) VALUES(@a, @b)", name, text);
    }

    void Execute(ExecuteStatement e)
    {
        var spec = e.ExecuteSpecification;
        if (spec.ExecutableEntity is ExecutableStringList sl)
        {
            string text = string.Concat(sl.Strings.Select(x => Conv.ToStr(Scalar(x) ?? "")));
            var saved = Vars; Vars = new(StringComparer.OrdinalIgnoreCase); depth++;
            try { RunScript(text); } finally { depth--; Vars = saved; }
            return;
        }
        var pr = (ExecutableProcedureReference)spec.ExecutableEntity;
        var name = pr.ProcedureReference?.ProcedureReference?.Name?.BaseIdentifier.Value
            ?? Conv.ToStr(GetVar(pr.ProcedureReference.ProcedureVariable.Name).Value);
        var args = pr.Parameters.Select(p => new RpcParam
        {
            Name = p.Variable?.Name,
            Value = p.ParameterValue is ColumnReferenceExpression cr ? cr.MultiPartIdentifier.Identifiers.Last().Value : Scalar(p.ParameterValue),
            Type = p.ParameterValue is VariableReference v ? GetVar(v.Name).Type : null,
            Output = p.IsOutput
        }).ToList();
        int status = Unquote(name).Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) ? ExecuteSql(args) : ExecProc(name, args);
        for (int i = 0; i < args.Count; i++)
            if (args[i].Output && pr.Parameters[i].ParameterValue is VariableReference v) GetVar(v.Name).Value = args[i].Value;
        if (spec.Variable != null) GetVar(spec.Variable.Name).Value = (long)status;
    }

    /// <summary>Runs a stored procedure with positional or named arguments; returns its status.</summary>
    int ExecProc(string name, List<RpcParam> args)
    {
        name = Unquote(name);
        var def = Scalar1("SELECT definition FROM __procedures WHERE name=@a", name) as string
            ?? throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
        var body = Parse(def).Batches[0].Statements.OfType<ProcedureStatementBody>().First();
        var vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        var bound = new Dictionary<RpcParam, string>();
        for (int i = 0; i < body.Parameters.Count; i++)
        {
            var pp = body.Parameters[i];
            string pn = At(pp.VariableName.Value);
            var a = args.FirstOrDefault(x => !string.IsNullOrEmpty(x.Name) && At(x.Name).Equals(pn, StringComparison.OrdinalIgnoreCase))
                ?? (i < args.Count && string.IsNullOrEmpty(args[i].Name) ? args[i] : null);
            if (a == null && pp.Value == null)
                throw new SqlError(201, $"Procedure or function '{name}' expects parameter '{pn}', which was not supplied.");
            if (a != null) bound[a] = pn;
            vars[pn] = new Var { Type = SqlType.Parse(TypeText(pp.DataType)), Value = a != null ? a.Value : Scalar(pp.Value) };
        }
        foreach (var a in args)
            if (!bound.ContainsKey(a)) throw new SqlError(8144, $"Procedure or function {name} has too many arguments specified, or '{a.Name}' is not a parameter.");
        var saved = Vars; bool savedNoCount = noCount;
        Vars = vars; depth++;
        try
        {
            foreach (var s in body.StatementList?.Statements ?? (IList<TSqlStatement>)Array.Empty<TSqlStatement>()) Run(s);
            return 0;
        }
        catch (ReturnSignal r) { return r.Status; }
        finally
        {
            depth--;
            foreach (var kv in bound) if (kv.Key.Output) { kv.Key.Value = vars[kv.Value].Value; kv.Key.Type ??= vars[kv.Value].Type; }
            Vars = saved; noCount = savedNoCount;
        }
    }
}
