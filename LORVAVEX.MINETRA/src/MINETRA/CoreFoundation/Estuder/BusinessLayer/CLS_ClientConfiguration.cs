using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer
{
    /// <summary>
    /// Reads the client configuration from the book ClientConfiguration of the Estuder database.
    /// </summary>
    public class CLS_ClientConfiguration
    {
        /// <summary>
        /// The configuration of the client; with no row entered, an empty configuration (no SMTP login,
        /// so nothing is sent).
        /// </summary>
        public CLS_EstuderConfigurationInfo GetConfig()
        {
            try
            {
                CLS_EstuderConfigurationInfo Config = new CLS_EstuderConfigurationInfo();
                DataTable Table = SqlHelper.ExecuteDatatable("SELECT TOP 1 SmtpServer, SmtpPort, SmtpLogin, SmtpPass, SmtpSSL, AdministratorEmail FROM ClientConfiguration ORDER BY Id", CONFIG.EstuderConnectionString);
                if (Table.Rows.Count == 0)
                    return Config;
                DataRow Row = Table.Rows[0];
                Config.SmtpServer = Row["SmtpServer"].ToString();
                Config.SmtpPort = Row["SmtpPort"] == DBNull.Value ? 0 : Convert.ToInt32(Row["SmtpPort"]);
                Config.SmtpLogin = Row["SmtpLogin"].ToString();
                Config.SmtpPass = Row["SmtpPass"].ToString();
                Config.SmtpSSL = Row["SmtpSSL"] != DBNull.Value && Convert.ToBoolean(Row["SmtpSSL"]);
                Config.AdministratorEmail = Row["AdministratorEmail"].ToString();
                return Config;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetConfig: {0}", ex.Message));
            }
        }
    }
}
