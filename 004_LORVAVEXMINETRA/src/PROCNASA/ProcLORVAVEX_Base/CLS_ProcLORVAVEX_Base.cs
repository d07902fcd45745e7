namespace LORVAVEX.PROCNASA.ProcLORVAVEX_Base
{
  /// <summary>
  /// Base processes of the platform; the SAT download of CFDI XML imports this namespace without using a type of it yet.
  /// </summary>
  internal static class CLS_ProcLORVAVEX_Base
  {
  }
}
