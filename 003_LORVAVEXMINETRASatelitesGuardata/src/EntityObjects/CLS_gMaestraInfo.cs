using System;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
  /// <summary>
  /// A CFDI of the SAT master book (gMaestraSAT); FieldNames gives the columns of the book.
  /// </summary>
  public class CLS_gMaestraInfo
  {
    public string uuid { get; set; }
    public string RfcEmisor { get; set; }
    public string NombreEmisor { get; set; }
    public string RfcReceptor { get; set; }
    public string NombreReceptor { get; set; }
    public DateTime FechaEmision { get; set; }
    public DateTime FechaCertificacion { get; set; }
    public decimal Monto { get; set; }
    public string EfectoComprobante { get; set; }
    public string Estatus { get; set; }
    //"Clientes" (emitido por la compañía), "Proveedores" (recibido) o "Recibos de Nómina"
    public string Origen { get; set; }
    //texto del archivo (no es columna del book)
    public string XML { get; set; }

    public class FieldNames
    {
    }
  }
}
