namespace LORVAVEX.PROCNASA.ProcLORVAVEX_Base.Interface
{
    /// <summary>
    /// Interfaces of the platform's base processes.
    /// </summary>
    internal static class CLS_Interface
    {
    }
}
