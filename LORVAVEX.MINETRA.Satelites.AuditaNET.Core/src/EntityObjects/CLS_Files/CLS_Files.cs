namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.CLS_Files
{
    /// <summary>
    /// Holds the namespace that the electronic accounting class imports; it has no member of its own.
    /// </summary>
    internal static class CLS_Files { }
}
