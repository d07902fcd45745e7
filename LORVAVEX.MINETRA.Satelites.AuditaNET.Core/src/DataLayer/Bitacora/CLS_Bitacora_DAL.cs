namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.Bitacora
{
    /// <summary>
    /// Data layer of the import log.
    /// </summary>
    internal static class CLS_Bitacora_DAL
    {
    }
}
