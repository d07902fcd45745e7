namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.CFDI
{
    /// <summary>
    /// CFDI entities of the AuditaNET core; the SAT download screen imports this namespace without using a
    /// type of it yet.
    /// </summary>
    internal static class CLS_CFDI
    {
    }
}
