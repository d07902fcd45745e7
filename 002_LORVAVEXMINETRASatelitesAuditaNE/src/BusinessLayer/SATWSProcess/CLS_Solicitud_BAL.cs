using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATWSProcess
{
  /// <summary>
  /// Reads the bulk-download requests of the book Solicitud.
  /// </summary>
  public class CLS_Solicitud_BAL
  {
    public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

    /// <summary>
    /// The request with that Id, or null when there is none.
    /// </summary>
    public CLS_SolicitudInfo GetEntityObject(int Id)
    {
      try
      {
        DataTable Table = SqlHelper.ExecuteDatatable("SELECT Id, VerReporte FROM Solicitud WHERE Id = @Id", ConnectionString, new SqlParameter("@Id", Id));
        if (Table.Rows.Count == 0)
          return null;
        return new CLS_SolicitudInfo
        {
          Id = Convert.ToInt32(Table.Rows[0]["Id"]),
          VerReporte = Convert.ToBoolean(Table.Rows[0]["VerReporte"])
        };
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format("GetEntityObject: {0}", ex.Message));
      }
    }
  }
}
