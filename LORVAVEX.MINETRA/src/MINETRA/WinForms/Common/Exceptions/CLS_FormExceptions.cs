namespace LORVAVEX.MINETRA.WinForms.Common.Exceptions
{
    /// <summary>
    /// Holds the namespace that the SAT portal import (CLS_ImportSAT) imports; it has no member of its own.
    /// </summary>
    internal static class CLS_FormExceptions { }
}
