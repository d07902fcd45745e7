namespace LORVAVEX.PROCNASA.ProcLORVAVEX_Base.Presentation
{
  /// <summary>
  /// Presentation of the platform's base processes; the SAT download of CFDI XML imports this namespace without using a type of it yet.
  /// </summary>
  internal static class CLS_Presentation
  {
  }
}
