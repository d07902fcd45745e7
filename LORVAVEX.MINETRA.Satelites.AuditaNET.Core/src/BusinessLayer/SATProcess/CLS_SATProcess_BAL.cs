using System;
using System.Data.SqlClient;
using System.IO;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATProcess
{
    /// <summary>
    /// Set-up of the SAT portal search jobs: creates their tables when they are missing.
    /// </summary>
    public class CLS_SATProcess_BAL
    {
        /// <summary>
        /// The books of a search job, in the order they are created.
        /// </summary>
        static readonly string[] SATProcessBooks = { "SATProcess", "SATProcessCFDI", "ResultSATProcess", "ComplementosSAT" };

        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        /// <summary>
        /// Creates each missing SAT-process table from this library's book script (the same script the
        /// structure check runs); returns how many were created.
        /// </summary>
        public int CreateTablesSATProcess()
        {
            try
            {
                int Created = 0;
                foreach (string Book in SATProcessBooks)
                {
                    if (Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT COUNT(*) FROM sysobjects WHERE name = @Name", ConnectionString, new SqlParameter("@Name", Book))) > 0)
                        continue;
                    using (StreamReader Reader = new StreamReader(typeof(CLS_SATProcess_BAL).Assembly.GetManifestResourceStream(string.Format("Books.{0}.sql", Book))))
                        SqlHelper.ExecuteNonQuery(Reader.ReadToEnd(), ConnectionString);
                    Created++;
                }
                return Created;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("CreateTablesSATProcess: {0}", ex.Message));
            }
        }
    }
}
