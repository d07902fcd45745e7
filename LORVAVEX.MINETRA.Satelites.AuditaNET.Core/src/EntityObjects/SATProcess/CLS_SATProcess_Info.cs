using System;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess
{
    /// <summary>
    /// Settings of one SAT portal search job (a row of the book SATProcess): the period and CFDI types
    /// searched, what the download and import do with them, and the job's comments.
    /// </summary>
    public class CLS_SATProcess_Info
    {
        public int Id { get; set; }
        public bool SaveInvoice { get; set; }
        public bool SaveReceived { get; set; }
        public DateTime InitialDate { get; set; }
        public DateTime FinalDate { get; set; }
        public DateTime StartOn { get; set; }
        public DateTime EndOn { get; set; }
        public string Complement { get; set; }
        public string ProcessUser { get; set; }
        public string Comments { get; set; }
        public bool Overwrite { get; set; }
        public bool KeepFiles { get; set; }
        public bool ImportClients { get; set; }
        public bool ImportSuppliers { get; set; }
        public bool ImportEmployes { get; set; }
        public bool ImportProducts { get; set; }
        public bool ImportSuplierProduct { get; set; }
        public bool ImportEmployesProduct { get; set; }
        public int RetryImport { get; set; }
        public int RetryImportReceived { get; set; }
    }
}
