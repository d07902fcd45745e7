using System;
using System.Data;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATProcess
{
    /// <summary>
    /// Result totals of a SAT portal search job (book ResultSATProcess).
    /// </summary>
    public class CLS_ResultSATProcess_BAL
    {
        /// <summary>
        /// Creates the result row of a job just stored, with its period and zero totals.
        /// </summary>
        public static void SaveFomSATProcess(CLS_SATProcess_Info Info)
        {
            try
            {
                CLS_SATProcess_DAL.InsertResult(Info);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SaveFomSATProcess: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Recounts the found, cancelled, downloaded and imported CFDIs of the job.
        /// </summary>
        public static void UpdateAmounts(int ProcessId)
        {
            try
            {
                CLS_SATProcess_DAL.UpdateResultAmounts(ProcessId);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("UpdateAmounts: {0}", ex.Message));
            }
        }

        /// <summary>
        /// The job's period and totals (one row), with its comments.
        /// </summary>
        public static DataTable GetResult(int ProcessId)
        {
            try
            {
                return CLS_SATProcess_DAL.GetResult(ProcessId);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetResult: {0}", ex.Message));
            }
        }
    }
}
