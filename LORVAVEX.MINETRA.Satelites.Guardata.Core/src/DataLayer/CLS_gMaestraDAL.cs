namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.Dorvitec.DataLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
    using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
    using LORVAVEX.PROCNASA.DataAccess;
    using LORVAVEX.PROCNASA.GLOBAL;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    /// <summary>
    /// Data access for the month's invoices with payment supplements and credit notes, and for the
    /// origin column on gMaestraSAT.
    /// </summary>
    public class CLS_gMaestraDAL
    {

        public CLS_gMaestraDAL()
        {
            // The connection string is taken from global config only when it is non-blank;
            // otherwise it stays null until a caller sets it.
            if (!string.IsNullOrWhiteSpace(LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString))
                this.ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
        }


        public string ConnectionString { get; set; }


        /// <summary>
        /// FieldName and Connection are not used; the query always opens its own connection from
        /// ConnectionString.
        /// </summary>
        public DataSet GetDTbySP_ComprobantesConPagosSAT(string Mes, int MesNumero, int Anio, bool IncludeCancelled, string Origen, CLS_gMaestraInfo.FieldNames FieldName, SqlConnection Connection)
        {
            try
            {
                int IncludeCancelledN = 0;
                if (IncludeCancelled)
                {
                    IncludeCancelledN = 1;
                }
                else
                {
                    IncludeCancelledN = 0;
                }

                // Commas are stripped and quotes turned into dashes before the origin reaches the
                // procedure, so "A,'B" is sent as "A-B".
                Origen = Origen.Replace(",", "");
                Origen = Origen.Replace("'", "-");
                StringBuilder Query = new StringBuilder();

                // The parameter order must match the procedure's signature, because exec binds
                // these arguments by position.
                Query.AppendLine("exec [dbo].[SP_ComprobantesConPagosSATDorvitec] @AnioTexto,@Anio,@MesNumero,@Mes,@Origen,@Iniciales,@IncludeCancelled");

                DataSet DsComprobantesConPagosSAT = new DataSet("ComprobantesConPagosSAT");
                using (SqlDataAdapter da = new SqlDataAdapter(Query.ToString(), this.ConnectionString))
                {
                    // The year is sent both as text and as a number, so 2024 goes as "2024" and as
                    // 2024.
                    da.SelectCommand.Parameters.AddWithValue("@AnioTexto", Anio.ToString());
                    da.SelectCommand.Parameters.AddWithValue("@Anio", Anio);
                    da.SelectCommand.Parameters.AddWithValue("@MesNumero", MesNumero);
                    // A null month or null user initials is sent as an empty string, because
                    // AddWithValue with null would leave the parameter without a value.
                    da.SelectCommand.Parameters.AddWithValue("@Mes", Mes ?? string.Empty);
                    da.SelectCommand.Parameters.AddWithValue("@Origen", Origen);
                    da.SelectCommand.Parameters.AddWithValue("@Iniciales", LORVAVEX.PROCNASA.GLOBAL.gUsuario.Iniciales ?? string.Empty);
                    da.SelectCommand.Parameters.AddWithValue("@IncludeCancelled", IncludeCancelledN);
                    // The timeout is in seconds, so it is raised to keep long month queries from
                    // timing out.
                    da.SelectCommand.CommandTimeout = 999999;
                    da.Fill(DsComprobantesConPagosSAT);
                }

                // The procedure must return at least three result sets, in the order payments,
                // credit notes, master; with fewer, the index lookup throws.
                DsComprobantesConPagosSAT.Tables[0].TableName = "Pag";
                DsComprobantesConPagosSAT.Tables[1].TableName = "NC";
                DsComprobantesConPagosSAT.Tables[2].TableName = "gMaestra";
                return DsComprobantesConPagosSAT;
            }
            catch (Exception ex)
            {
                throw new Exception(" GetDTbySP_ComprobantesConPagosSAT " + ex.Message);
            }
        }

        public void VerifyColumnExist()
        {
            try
            {
                StringBuilder Query = new StringBuilder();
                // The alter runs only if the column is absent, so repeated calls are harmless.
                Query.AppendLine("IF not exists");
                Query.AppendLine("(");
                Query.AppendLine("SELECT * FROM INFORMATION_SCHEMA.COLUMNS ");
                Query.AppendLine("WHERE COLUMN_NAME = 'id_origensat' AND TABLE_NAME = 'gMaestraSAT'");
                Query.AppendLine(")");
                Query.AppendLine("BEGIN");
                Query.AppendLine("  ALTER TABLE gMaestraSAT ADD id_origensat int");
                Query.AppendLine("END");
                SqlHelper.ExecuteNonQuery(Query.ToString(), this.ConnectionString);
            }
            catch (Exception ex)
            {
                throw new Exception("VerifyColumnExist " + ex.Message);
            }
        }
    }
}
