namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.ERP
{
    /// <summary>
    /// State of an ERP payments load: whether the last line read belonged to the company and had an
    /// error, and whether any loaded file had errors.
    /// </summary>
    public class CLS_Result_Info
    {
        public bool IsItCompany { get; set; }
        public bool HasError { get; set; }
        public bool ErrorLoad { get; set; }
    }
}
