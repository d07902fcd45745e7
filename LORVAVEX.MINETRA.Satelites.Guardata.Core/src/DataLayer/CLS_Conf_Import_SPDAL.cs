using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.DataLayer
{
    /// <summary>
    /// Reads and writes the connections of the book Conf_Import_SP in the project database.
    /// </summary>
    public class CLS_Conf_Import_SPDAL
    {
        public const string BookName = "Conf_Import_SP";

        public string ConnectionString { get; set; } = CONFIG.CONN_STRING_BOOK;

        private string TableName
        {
            get { return new CLS_MAESTRA { ConnectionString = this.ConnectionString }.GetHeaderTableName(BookName); }
        }

        /// <summary>
        /// The connections the list of a mode shows: every connection in multi-company mode (1), only
        /// the single-company ones otherwise.
        /// </summary>
        public DataTable GetEntityObjectListCancelados(int MultiEmpresa)
        {
            try
            {
                string Query = string.Format("SELECT NUM_DOC, Servidor, Service_Name, [DataBase], Puerto, Protocolo, USR, Password, Origen, " +
                                             "TablaCancelaciones, MultiEmpresa, LicenciaM, Id_Proyecto FROM {0} WHERE (@MultiEmpresa = 1 OR MultiEmpresa = 0) ORDER BY NUM_DOC", TableName);
                return SqlHelper.ExecuteDatatable(Query, ConnectionString, new SqlParameter("@MultiEmpresa", MultiEmpresa == 1));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetEntityObjectListCancelados: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Adds the connection and returns its NUM_DOC.
        /// </summary>
        public int Insert(CLS_Conf_Import_SPInfo Info)
        {
            try
            {
                string Query = string.Format("INSERT INTO {0} (Servidor, Service_Name, [DataBase], Puerto, Protocolo, USR, Password, Origen, TablaCancelaciones, MultiEmpresa, LicenciaM, Id_Proyecto) " +
                                             "VALUES (@Servidor, @Service_Name, @DataBase, @Puerto, @Protocolo, @USR, @Password, @Origen, @TablaCancelaciones, @MultiEmpresa, @LicenciaM, @Id_Proyecto); " +
                                             "SELECT SCOPE_IDENTITY()", TableName);
                return Convert.ToInt32(SqlHelper.ExecuteScalar(Query, ConnectionString, GetParameters(Info)));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Insert: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Saves the values of the connection whose NUM_DOC is Info.Id.
        /// </summary>
        public void Update(CLS_Conf_Import_SPInfo Info)
        {
            try
            {
                string Query = string.Format("UPDATE {0} SET Servidor = @Servidor, Service_Name = @Service_Name, [DataBase] = @DataBase, Puerto = @Puerto, " +
                                             "Protocolo = @Protocolo, USR = @USR, Password = @Password, Origen = @Origen, TablaCancelaciones = @TablaCancelaciones, " +
                                             "MultiEmpresa = @MultiEmpresa, LicenciaM = @LicenciaM, Id_Proyecto = @Id_Proyecto WHERE NUM_DOC = @NUM_DOC", TableName);
                SqlParameter[] Parameters = GetParameters(Info);
                Array.Resize(ref Parameters, Parameters.Length + 1);
                Parameters[Parameters.Length - 1] = new SqlParameter("@NUM_DOC", Info.Id);
                SqlHelper.ExecuteNonQuery(Query, ConnectionString, Parameters);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Update: {0}", ex.Message));
            }
        }

        public void Delete(int Id)
        {
            try
            {
                SqlHelper.ExecuteNonQuery(string.Format("DELETE FROM {0} WHERE NUM_DOC = @NUM_DOC", TableName), ConnectionString, new SqlParameter("@NUM_DOC", Id));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Delete: {0}", ex.Message));
            }
        }

        private static SqlParameter[] GetParameters(CLS_Conf_Import_SPInfo Info)
        {
            return new SqlParameter[]
            {
                new SqlParameter("@Servidor", (object)Info.Servidor ?? DBNull.Value),
                new SqlParameter("@Service_Name", (object)Info.Service_Name ?? DBNull.Value),
                new SqlParameter("@DataBase", (object)Info.DataBase ?? DBNull.Value),
                new SqlParameter("@Puerto", (object)Info.Puerto ?? DBNull.Value),
                new SqlParameter("@Protocolo", (object)Info.Protocolo ?? DBNull.Value),
                new SqlParameter("@USR", (object)Info.USR ?? DBNull.Value),
                new SqlParameter("@Password", (object)Info.Password ?? DBNull.Value),
                new SqlParameter("@Origen", (object)Info.Origen ?? DBNull.Value),
                new SqlParameter("@TablaCancelaciones", (object)Info.TablaCancelaciones ?? DBNull.Value),
                new SqlParameter("@MultiEmpresa", Info.MultiEmpresa),
                new SqlParameter("@LicenciaM", (object)Info.LicenciaM ?? DBNull.Value),
                new SqlParameter("@Id_Proyecto", Info.Id_Proyecto)
            };
        }
    }
}
