namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess
{
  /// <summary>
  /// A bulk-download request to the SAT web services (book Solicitud).
  /// </summary>
  public class CLS_SolicitudInfo
  {
    public int Id { get; set; }
    public bool VerReporte { get; set; }
  }
}
