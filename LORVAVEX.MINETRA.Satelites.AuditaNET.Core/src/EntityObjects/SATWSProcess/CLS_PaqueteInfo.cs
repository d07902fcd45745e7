namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess
{
    /// <summary>
    /// A package of a finished bulk-download request.
    /// </summary>
    public class CLS_PaqueteInfo
    {
        public string IdPaquete { get; set; }
    }
}
