namespace LORVAVEX.PROCNASA.Catalogs.WinForms
{
    /// <summary>
    /// Holds the namespace that the FenreVik export screen imports; it has no member of its own.
    /// </summary>
    internal static class CLS_CatalogsForms { }
}
