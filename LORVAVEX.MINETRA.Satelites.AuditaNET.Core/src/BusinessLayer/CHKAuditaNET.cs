/*
 * Hooks the AuditaNET module into the host's assembly framework. The overrides supply its name,
 * icon, URL and an empty default book list, and ExecuteAssemblyBookStructure runs the install
 * step. That step opens a CLS_CHKConnections set and publishes it on SqlHelper. It then runs the
 * base book-structure work, checks columns and procedures through CLS_gMaestraBAL, makes sure the
 * payment report exists through CLS_gMaestraSAT_BAL, and commits. If any of these steps throws,
 * the catch block rolls back and rethrows.
 */
using System;
using System.Collections.Generic;
using LORVAVEX.PROCNASA.Clases;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.DataLayer.Complementos.Pagos;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.Properties;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer
{
    public class CHKAuditaNET : CLS_AssemblyStructure
    {
        public const string m_AssemblyName = "AuditaNET";
        private const string m_AssemblyDescription = "";
        private const string m_DefaultGuardataExe = "AuditaNET.exe";
        private const string m_DefaultIntegradorCode = "eIntegradorTrabajadores";

        public CHKAuditaNET()
        {

        }

        public override string GetAssemblyName()
        {
            return Resources.ProgramName;
        }

        public override string GetAssemblyDescription()
        {
            return m_AssemblyDescription;
        }

        public override System.Drawing.Image GetAssemblyIcon()
        {
            return Properties.Resources.auditanetICON;
        }

        public override string GetAssemblyUrl()
        {
            return "www.portal-auditoria.example";
        }

        /// <summary>
        /// An empty list means this class declares no default books of its own.
        /// </summary>
        public override List<CLS_BookStructure> GetDefaultBookStruct()
        {
            return new List<CLS_BookStructure>();
        }

        public override int ExecuteAssemblyBookStructure()
        {
            CLS_CHKConnections sqlConnection = new CLS_CHKConnections();
            int result = 0;
            try
            {
                sqlConnection.StartConnectionsAndTransactions();
                Boolean ValidConections = false;
                // The connection set counts as usable when any of its public properties returns
                // non-null. If all of them are null, every later step is skipped and 0 is returned
                // with no commit or rollback.
                System.Reflection.PropertyInfo[] properties = sqlConnection.GetType().GetProperties();
                foreach (System.Reflection.PropertyInfo PropInfoitem in properties)
                {
                    if (PropInfoitem.GetValue(sqlConnection) != null)
                    {
                        ValidConections = true;
                        break;
                    }
                }
                if (ValidConections)
                {
                    SqlHelper.CHKConnections = sqlConnection;
                    result = base.ExecuteAssemblyBookStructure();
                    var businessDataField = new LORVAVEX.MINETRA.Satelites.Guardata.Core.Dorvitec.BusinessLayer.CLS_gMaestraBAL();
                    businessDataField.ConnectionString =LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
                    businessDataField.VerifyColumnExist();
                    businessDataField.ValidExistProcedures();
                    // Runs after the base step because it looks up the payment books by name. It
                    // throws if the related-document book is missing, and that exception rolls the
                    // transaction back.
                    new CLS_gMaestraSAT_BAL().GetOrCreateReporteComprobantesConPagoLineal();
                    sqlConnection.CloseWithCommit();
                    return result;
                }
            }
            catch (Exception exc)
            {
                if (SqlHelper.CHKConnections != null)
                {
                    sqlConnection.CloseWithRollBack();
                }
                // Only the message is carried over, with a prefix: an inner message "Timeout"
                // becomes "ExecuteAssemblyBookStructure: Timeout".
                throw new Exception(string.Format("ExecuteAssemblyBookStructure: {0}", exc.Message));
            }
            return result;
        }
    }
}
