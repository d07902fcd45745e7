/*
 * Makes sure the report "AuditaNet_ComprobantesConPagoLinealDorvitec" exists in the report catalog
 * and returns its Id. GetOrCreateReporteComprobantesConPagoLineal looks it up by name and builds
 * it only when it is absent. CreateReportComprobantes_de_Pago resolves the header tables of the
 * related-document and payment books and fills them into a SQL template resource. It then adds
 * mandatory year and month questions and saves through CLS_ReportBAL. CHKAuditaNET calls it during
 * install, after the base book-structure step.
 */
using System;
using System.Collections.Generic;

using BOOK_DAL = LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using BOOK_BAL = LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using BOOK_CORE = LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;

using SAT_DAO = LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using SAT_DAL = LORVAVEX.MINETRA.Satelites.Guardata.Core.DataLayer;
using SAT_BAL = LORVAVEX.MINETRA.Satelites.Guardata.Core.Dorvitec.BusinessLayer;

using Book_Dao = LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using System.Data.SqlClient;

using LORVAVEX.PROCNASA.Clases;
using LORVAVEX.PROCNASA.DataAccess;

using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.DataLayer.Complementos.Pagos;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer
{
    public class CLS_gMaestraSAT_BAL
    {
        #region Reportes Comprobantes con Pago Lineal
        
        /// <summary>
        /// An existing report is returned as is, so template changes do not reach it through this
        /// method.
        /// </summary>
        public int GetOrCreateReporteComprobantesConPagoLineal()
        {
            var l_bal = new CLS_ReportBAL();
            var l_report = l_bal.GetReport("AuditaNet_ComprobantesConPagoLinealDorvitec");

            if (l_report == null)
                return CreateReportComprobantes_de_Pago();
            else
                return l_report.Id;
        }


        public int CreateReportComprobantes_de_Pago()
        {
            // Relacionando el reporte.
            var bal = new CLS_ReportBAL();
            var code = "AuditaNet_ComprobantesConPagoLinealDorvitec";
            var report = bal.GetReport(code);
            // A report with an Id of 0 or less is treated as missing and replaced by a new object.
            if (report == null || report.Id <= 0)
                report = new CLS_ReportInfo();

            report.Name = "AuditaNet_ComprobantesConPagoLinealDorvitec";
            report.Description = "Reporte que obtiene los comprobantes de pago por año y mes determinado";
            report.ReportType = CLS_ReportInfo.eReportType.SQLStatement;

            // recuperando de metadata de comprobantes de pago.
            var l_bookBAL = new BOOK_BAL.CLS_Book();
            var l_tableDoctoRelacionado = l_bookBAL.GetBook(new CLS_ComplementosPagosSATDAL().BookName3);

            if(l_tableDoctoRelacionado == null)  
                throw new Exception(string.Format("No fue posible encontrar el book [{0}]. Verifique si tiene instalado AuditaNet en este proyecto.", new CLS_ComplementosPagosSATDAL().BookName3));

            string TableDoctoRelacionado = l_tableDoctoRelacionado.HeaderTableName;


            var l_tablePago = l_bookBAL.GetBook(new CLS_ComplementosPagosSATDAL().BookName2);
            string TablePago = l_tablePago.HeaderTableName;

            // Each Replace changes every occurrence. With header tables T1 and T2,
            // "@TABLEDOCTORELACIONADO" becomes T1 and "@TABLEPAGO" becomes T2, while "@ANIO" and
            // "@MES" are left for the questions below.
            report.SQLStatement = Properties.Resources.Auditanet_ComprobanteConPagoLinealDorvitec
                .Replace("@TABLEDOCTORELACIONADO", TableDoctoRelacionado)
                .Replace("@TABLEPAGO", TablePago);

            // Preguntas
            var questions = new List<Book_Dao.CLS_ReportQuestionInfo>();
            // Both questions are mandatory "=" filters on numeric values whose names match the
            // placeholders left in the statement.
            var question1 = new Book_Dao.CLS_ReportQuestionInfo();
                question1.FilterName = "@ANIO";
                question1.FilterPrompt= "ANIO";
                question1.FieldType = "NUMERO";
                question1.CompareOperator= "=";
                question1.Obligatorio= true;
            questions.Add(question1);

            var question2 = new Book_Dao.CLS_ReportQuestionInfo();
                question2.FilterName = "@MES";
                question2.FilterPrompt= "MES";
                question2.FieldType="NUMERO";
                question2.CompareOperator= "=";
                question2.Obligatorio=true;
            questions.Add(question2);

            // Save runs only when ActualizarPorChk is set, and a positive report.Id then takes
            // precedence over its result. An existing Id 42 returns 42 either way. A new report
            // saved with result 7 returns 7 if its Id stays 0, and a new report that is not saved
            // returns 0.
            int Id = 0;
            if (report.ActualizarPorChk)
                Id = bal.Save(report, questions);

            if (report.Id > 0)
                Id = report.Id;

            return Id;
        }

        #endregion
    }
}
