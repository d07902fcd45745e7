using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.PROCNASA.Clases
{
    /// <summary>
    /// Connections and transactions of the structure check: one per database of the project, so the
    /// whole check commits or rolls back at once. While SqlHelper.CHKConnections holds this object,
    /// SqlHelper runs the commands for these databases inside these transactions.
    /// </summary>
    public class CLS_CHKConnections
    {
        public SqlConnection SystemConnection { get; private set; }
        public SqlTransaction SystemTransaction { get; private set; }
        public SqlConnection PassConnection { get; private set; }
        public SqlTransaction PassTransaction { get; private set; }
        public SqlConnection EstuderConnection { get; private set; }
        public SqlTransaction EstuderTransaction { get; private set; }

        private readonly Dictionary<string, SqlTransaction> m_Transactions = new Dictionary<string, SqlTransaction>();

        public void StartConnectionsAndTransactions()
        {
            try
            {
                SystemTransaction = Start(CONFIG.SystemConnectionString);
                PassTransaction = Start(CONFIG.PassConnectionString);
                EstuderTransaction = Start(CONFIG.EstuderConnectionString);
                SystemConnection = SystemTransaction?.Connection;
                PassConnection = PassTransaction?.Connection;
                EstuderConnection = EstuderTransaction?.Connection;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("StartConnectionsAndTransactions: {0}", ex.Message));
            }
        }

        // Databases named by the same connection string share one connection and one transaction.
        private SqlTransaction Start(string ConnectionString)
        {
            if (string.IsNullOrWhiteSpace(ConnectionString))
                return null;
            SqlTransaction Transaction;
            if (!m_Transactions.TryGetValue(ConnectionString, out Transaction))
            {
                SqlConnection Connection = new SqlConnection(ConnectionString);
                Connection.Open();
                Transaction = Connection.BeginTransaction();
                m_Transactions.Add(ConnectionString, Transaction);
            }
            return Transaction;
        }

        /// <summary>
        /// The open transaction of the database that this connection string names, or null.
        /// </summary>
        public SqlTransaction GetTransaction(string ConnectionString)
        {
            SqlTransaction Transaction;
            if (ConnectionString != null && m_Transactions.TryGetValue(ConnectionString, out Transaction) && Transaction.Connection != null)
                return Transaction;
            return null;
        }

        public void CloseWithCommit()
        {
            Close(true);
        }

        public void CloseWithRollBack()
        {
            Close(false);
        }

        private void Close(bool Commit)
        {
            if (SqlHelper.CHKConnections == this)
                SqlHelper.CHKConnections = null;
            foreach (SqlTransaction Transaction in m_Transactions.Values)
            {
                SqlConnection Connection = Transaction.Connection;
                if (Connection == null)
                    continue;
                if (Commit)
                    Transaction.Commit();
                else
                    Transaction.Rollback();
                Connection.Close();
            }
            m_Transactions.Clear();
        }
    }
}
