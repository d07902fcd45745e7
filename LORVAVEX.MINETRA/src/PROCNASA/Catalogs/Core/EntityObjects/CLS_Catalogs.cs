namespace LORVAVEX.PROCNASA.Catalogs.Core.EntityObjects
{
    /// <summary>
    /// Holds the namespace that the FenreVik export screen imports; it has no member of its own.
    /// </summary>
    internal static class CLS_Catalogs { }
}
