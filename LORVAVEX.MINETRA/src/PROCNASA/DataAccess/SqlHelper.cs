using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.PROCNASA.Clases;

namespace LORVAVEX.PROCNASA.DataAccess
{
    /// <summary>
    /// Runs SQL text on a project database. While the structure check holds its connections
    /// (CHKConnections), commands for those databases run inside the check's transactions.
    /// </summary>
    public static class SqlHelper
    {
        public static CLS_CHKConnections CHKConnections { get; set; }

        public static bool VerifyDatabaseConnection(string ConnectionString)
        {
            try
            {
                using (SqlConnection Connection = new SqlConnection(ConnectionString))
                {
                    Connection.Open();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static int ExecuteNonQuery(string Query, string ConnectionString, params SqlParameter[] Parameters)
        {
            return Execute(Query, ConnectionString, Parameters, Command => Command.ExecuteNonQuery());
        }

        public static object ExecuteScalar(string Query, string ConnectionString, params SqlParameter[] Parameters)
        {
            return Execute(Query, ConnectionString, Parameters, Command => Command.ExecuteScalar());
        }

        public static DataTable ExecuteDatatable(string Query, string ConnectionString, params SqlParameter[] Parameters)
        {
            return Execute(Query, ConnectionString, Parameters, Command =>
            {
                DataTable Table = new DataTable();
                using (SqlDataAdapter Adapter = new SqlDataAdapter(Command))
                    Adapter.Fill(Table);
                return Table;
            });
        }

        private static T Execute<T>(string Query, string ConnectionString, SqlParameter[] Parameters, Func<SqlCommand, T> Run)
        {
            SqlTransaction Transaction = CHKConnections?.GetTransaction(ConnectionString);
            SqlConnection Connection = Transaction != null ? Transaction.Connection : new SqlConnection(ConnectionString);
            try
            {
                if (Transaction == null)
                    Connection.Open();
                using (SqlCommand Command = new SqlCommand(Query, Connection, Transaction))
                {
                    if (Parameters != null)
                        Command.Parameters.AddRange(Parameters);
                    return Run(Command);
                }
            }
            finally
            {
                if (Transaction == null)
                    Connection.Dispose();
            }
        }
    }
}
