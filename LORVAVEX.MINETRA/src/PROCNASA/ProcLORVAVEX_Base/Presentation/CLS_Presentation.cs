namespace LORVAVEX.PROCNASA.ProcLORVAVEX_Base.Presentation
{
    /// <summary>
    /// Presentation of the platform's base processes.
    /// </summary>
    internal static class CLS_Presentation
    {
    }
}
