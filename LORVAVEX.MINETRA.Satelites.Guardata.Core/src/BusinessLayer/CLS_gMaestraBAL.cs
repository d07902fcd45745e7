namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.Dorvitec.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
    using LORVAVEX.MINETRA.Satelites.Guardata.Core.Dorvitec.DataLayer;
    using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
    using LORVAVEX.PROCNASA.DataAccess;
    using LORVAVEX.PROCNASA.GLOBAL;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;

    /// <summary>
    /// Business wrapper that installs the stored procedure on demand and delegates the reads to the
    /// data layer.
    /// </summary>
    public class CLS_gMaestraBAL
    {
        private CLS_gMaestraDAL m_gMaestraDAL;

        public string ConnectionString { get; set; }


        public CLS_gMaestraDAL gMaestraDAL { get; set; }

        public CLS_gMaestraBAL()
        {
            this.m_gMaestraDAL = new CLS_gMaestraDAL();
            this.gMaestraDAL = this.m_gMaestraDAL;
            // Unlike the data layer, this assigns the config value even when it is blank.
            this.ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
        }
        public DataSet GetDTbySP_ComprobantesConPagosSAT(string Mes, int MesNumero, int Anio, bool IncludeCancelled, string Origen, CLS_gMaestraInfo.FieldNames FieldName, SqlConnection Connection)
        {
            return gMaestraDAL.GetDTbySP_ComprobantesConPagosSAT(Mes, MesNumero, Anio, IncludeCancelled, Origen, FieldName, Connection);
        }

        public void ValidExistProcedures()
        {
            try
            {

                CLS_MAESTRA MaestraDAL = new CLS_MAESTRA();

                // The company-specific table names are resolved before the script text is adapted.
                string TableEmbPagSAT = MaestraDAL.GetHeaderTableName("ComplementosPagosPagoSAT");
                string TableEmbPagDocSAT = MaestraDAL.GetHeaderTableName("ComplementosPagosDoctoRelacionadoSAT");
                string TablegComprobanteSATENC = MaestraDAL.GetHeaderTableName("gComprobanteSATENC");

                // Once the procedure exists it is never reinstalled, so a changed script resource
                // does not reach databases that already have it.
                if (!VerifyIfFuncionExist("SP_ComprobantesConPagosSATDorvitec"))
                {
                    string sqlScript = Core.Dorvitec.Properties.Resources.SP_ComprobantesConPagosSATDorvitec;
                    // Replace is case-sensitive, so placeholders in the script must match this
                    // casing exactly.
                    sqlScript = sqlScript.Replace("COMPLEMENTOSPAGOSPAGOSAT", TableEmbPagSAT);
                    sqlScript = sqlScript.Replace("COMPLEMENTOSPAGOSDOCTORELACIONADOSSAT", TableEmbPagDocSAT);
                    // The placeholder here is the same as the default table name, so every
                    // occurrence of that text in the script is replaced.
                    sqlScript = sqlScript.Replace("gComprobanteSATENC", TablegComprobanteSATENC);
                    SqlHelper.ExecuteNonQuery(sqlScript, this.ConnectionString);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ValidExistProcedures " + ex.Message);
            }
        }

        private bool VerifyIfFuncionExist(string FunctionName)
        {
            try
            {
                StringBuilder Query = new StringBuilder();
                // The name is matched against any object type in sysobjects, not only procedures.
                Query.AppendLine("IF EXISTS (SELECT * FROM sysobjects WHERE name='" + (FunctionName ?? string.Empty).Replace("'", "''") + "') BEGIN");
                Query.AppendLine("SELECT 1");
                Query.AppendLine("END");
                Query.AppendLine("ELSE BEGIN");
                Query.AppendLine("SELECT 0");
                Query.AppendLine("END");
                var result = SqlHelper.ExecuteScalar(Query.ToString(), this.ConnectionString);
                // The query always returns 1 or 0, which converts to true or false.
                return Convert.ToBoolean(result);
            }
            catch (Exception ex)
            {
                throw new Exception("VerifyIfFuncionExist " + ex.Message);
            }
        }

        public void VerifyColumnExist()
        {
            try
            {
                this.gMaestraDAL.VerifyColumnExist();
            }
            catch (Exception ex)
            {
                throw new Exception("VerifyColumnExist " + ex.Message);
            }
        }
    }
}
