namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.CFDI
{
    /// <summary>
    /// CFDI data layer of the AuditaNET core; the SAT download screen imports this namespace without using
    /// a type of it yet.
    /// </summary>
    internal static class CLS_CFDIDAL
    {
    }
}
