using System;
using System.Collections.Generic;
using LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// The report catalogue of the project: a report is found by its name.
    /// </summary>
    public class CLS_ReportBAL
    {
        private readonly CLS_ReportDAL m_ReportDAL = new CLS_ReportDAL();

        public CLS_ReportInfo GetReport(string Name)
        {
            try
            {
                return m_ReportDAL.GetReport(Name);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetReport: {0}", ex.Message));
            }
        }

        public int Save(CLS_ReportInfo Report, List<CLS_ReportQuestionInfo> Questions)
        {
            try
            {
                return m_ReportDAL.Save(Report, Questions);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Save: {0}", ex.Message));
            }
        }
    }
}
