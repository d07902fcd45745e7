using System;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
    /// <summary>
    /// The import log (book Bitacora).
    /// </summary>
    public class CLS_Bitacora_BAL
    {
        public string ConnectionString { get; set; } = CONFIG.CONN_STRING_BOOK;

        public void Save(CLS_BitacoraInfo Info)
        {
            try
            {
                SqlHelper.ExecuteNonQuery("INSERT INTO Bitacora (Message, Evento, FileName, FullFileName, FechaImportacion, XML, Origen, FechaDeEvento, Usuario) " +
                                          "VALUES (@Message, @Evento, @FileName, @FullFileName, @FechaImportacion, @XML, @Origen, @FechaDeEvento, @Usuario)", ConnectionString,
                                          new SqlParameter("@Message", Info.Message ?? string.Empty),
                                          new SqlParameter("@Evento", Info.Evento ?? string.Empty),
                                          new SqlParameter("@FileName", Info.FileName ?? string.Empty),
                                          new SqlParameter("@FullFileName", Info.FullFileName ?? string.Empty),
                                          new SqlParameter("@FechaImportacion", Info.FechaImportacion),
                                          new SqlParameter("@XML", System.Data.SqlDbType.NVarChar, -1) { Value = Info.XML ?? string.Empty },
                                          new SqlParameter("@Origen", Info.Origen ?? string.Empty),
                                          new SqlParameter("@FechaDeEvento", Info.FechaDeEvento),
                                          new SqlParameter("@Usuario", Info.Usuario ?? string.Empty));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Save: {0}", ex.Message));
            }
        }
    }
}
