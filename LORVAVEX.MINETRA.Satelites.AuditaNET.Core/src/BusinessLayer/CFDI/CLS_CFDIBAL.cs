namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.CFDI
{
    /// <summary>
    /// CFDI business layer of the AuditaNET core; the SAT download screen imports this namespace without
    /// using a type of it yet.
    /// </summary>
    internal static class CLS_CFDIBAL
    {
    }
}
