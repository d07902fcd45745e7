namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.Bitacora
{
  /// <summary>
  /// Data layer of the import log; the SAT download of CFDI XML imports this namespace without using a type of it yet.
  /// </summary>
  internal static class CLS_Bitacora_DAL
  {
  }
}
