namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.DataAccess
{
    /// <summary>
    /// Data access of the Guardata core: its books are read and written through
    /// LORVAVEX.PROCNASA.DataAccess.SqlHelper, so this namespace holds no logic of its own.
    /// </summary>
    internal static class CLS_DataAccess
    {
    }
}
