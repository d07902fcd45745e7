namespace LORVAVEX.PROCNASA.ProcLORVAVEX_Base.Interface
{
  /// <summary>
  /// Interfaces of the platform's base processes; the SAT download of CFDI XML imports this namespace without using a type of it yet.
  /// </summary>
  internal static class CLS_Interface
  {
  }
}
