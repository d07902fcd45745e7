// Stand-in for Oracle Data Provider for .NET (Oracle.ManagedDataAccess.Client) used to run AuditaNET
// here, where no Oracle server can be had. It is not Oracle: it keeps each Oracle service in a plain
// SQLite file (Microsoft.Data.Sqlite) and runs the SQL text as SQLite SQL, so it covers only plain
// SELECT/INSERT/CREATE TABLE statements with :name bind variables, which is what the project sends.
// The file is chosen from the connection string: <data folder>/<HOST>_<PORT>/<SERVICE_NAME or SID>.db,
// where the data folder is the environment variable ORACLE_STANDIN_DATA, or "OracleStandIn" in the
// temporary folder. Any user and password is accepted. Only the members the project uses exist.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Oracle.ManagedDataAccess.Client
{
    /// <summary>A connection to one Oracle service (here, its SQLite file).</summary>
    public sealed class OracleConnection : IDisposable
    {
        static OracleConnection()
        {
            SQLitePCL.Batteries_V2.Init();
        }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        internal SqliteConnection Inner { get; private set; }

        /// <summary>The SQLite file of the service named by the connection string.</summary>
        public static string DataFile(string connectionString)
        {
            string Value(string key) => Regex.Match(connectionString ?? "", @"\(\s*" + key + @"\s*=\s*([^)]*)\)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
            string host = Value("HOST"), port = Value("PORT"), service = Value("SERVICE_NAME");
            if (service.Length == 0) service = Value("SID");
            if (host.Length == 0 || service.Length == 0)
                throw new InvalidOperationException("ORA-12154: TNS:could not resolve the connect identifier specified");
            string Safe(string s) => string.Concat(s.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == ':' ? '_' : c));
            string root = Environment.GetEnvironmentVariable("ORACLE_STANDIN_DATA");
            if (string.IsNullOrEmpty(root)) root = Path.Combine(Path.GetTempPath(), "OracleStandIn");
            return Path.Combine(root, Safe(host + "_" + port), Safe(service) + ".db");
        }

        public void Open()
        {
            string file = DataFile(ConnectionString);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file }.ToString());
            Inner.Open();
        }

        public void Close()
        {
            Inner?.Dispose();
            Inner = null;
        }

        public void Dispose() => Close();
    }

    /// <summary>One SQL statement with :name bind variables, bound in the order they are added.</summary>
    public sealed class OracleCommand : IDisposable
    {
        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public OracleConnection Connection { get; set; }
        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();

        internal SqliteCommand Create()
        {
            if (Connection?.Inner == null) throw new InvalidOperationException("Connection must be open for this operation");
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = CommandText;
            // Bind variables take the added parameters by position, as ODP.NET does by default.
            List<string> names = Regex.Matches(CommandText ?? "", @"(?<![:\w]):(\w+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            if (names.Count != Parameters.Count) throw new InvalidOperationException("ORA-01008: not all variables bound");
            for (int i = 0; i < names.Count; i++)
                command.Parameters.AddWithValue(":" + names[i], Parameters[i].Value ?? DBNull.Value);
            return command;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Create())
                return command.ExecuteNonQuery();
        }

        public void Dispose() { }
    }

    public sealed class OracleParameter
    {
        public OracleParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public sealed class OracleParameterCollection : List<OracleParameter>
    {
        public OracleParameter Add(string parameterName, object value)
        {
            OracleParameter parameter = new OracleParameter(parameterName, value);
            Add(parameter);
            return parameter;
        }
    }

    /// <summary>Fills a DataTable from a SELECT command.</summary>
    public sealed class OracleDataAdapter : IDisposable
    {
        public OracleDataAdapter(OracleCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OracleCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            using (SqliteCommand command = SelectCommand.Create())
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                int before = dataTable.Rows.Count;
                dataTable.Load(reader);
                return dataTable.Rows.Count - before;
            }
        }

        public void Dispose() { }
    }
}
