namespace LORVAVEX.PROCNASA.ProcLORVAVEX_Base
{
    /// <summary>
    /// Base processes of the platform.
    /// </summary>
    internal static class CLS_ProcLORVAVEX_Base
    {
    }
}
