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

        //nombres de la lista del portal (CLS_ImportSAT) sobre las mismas columnas; Mes y Año por el tipo de fecha configurado; AgrupacionId no es columna del book
        public string RFCEmisor { get => RfcEmisor; set => RfcEmisor = value; }
        public string RFCReceptor { get => RfcReceptor; set => RfcReceptor = value; }
        public string RazonSocialEmisor { get => NombreEmisor; set => NombreEmisor = value; }
        public string RazonSocialReceptor { get => NombreReceptor; set => NombreReceptor = value; }
        public DateTime FechaFacturacion { get => FechaEmision; set => FechaEmision = value; }
        public DateTime FechaTimbrado { get => FechaCertificacion; set => FechaCertificacion = value; }
        public double Total { get => (double)Monto; set => Monto = (decimal)value; }
        public string TipoComprobante { get => EfectoComprobante; set => EfectoComprobante = value; }
        public bool Cancelado { get => Estatus == "Cancelado"; set => Estatus = value ? "Cancelado" : "Vigente"; }
        public string Mes { get; set; }
        public int Año { get; set; }
        public int AgrupacionId { get; set; }
    }
}
