namespace LORVAVEX.MINETRA.Library.Misc.Security
{
    /// <summary>
    /// Holds the namespace that the FenreVik export screen imports; it has no member of its own.
    /// </summary>
    internal static class CLS_Security { }
}
