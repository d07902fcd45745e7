namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.DefaultBooks
{
    /// <summary>
    /// Default books of the AuditaNET core; the company book is read through
    /// LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks, so this namespace holds no logic yet.
    /// </summary>
    internal static class CLS_DefaultBooks
    {
    }
}
