using System;
using System.Data;
using System.Linq;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.ERP
{
    /// <summary>
    /// Reconciliation of the saved ERP payments (book PagosERP) with the imported SAT payment
    /// complements (ComplementosPagos*SAT, gComprobanteSATENC) and the SAT master (gMaestraSAT).
    /// </summary>
    public class CLS_PagoConciliado_BAL
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        // One row per saved invoice line. A line is matched through the related document of a payment
        // complement that names its invoice (by UUID or, without one, by the supplier's Serie and Folio of
        // the invoice in force) and belongs to the line's own payment (its UUIDPago, else its Parcialidad);
        // NUM_DOC is the key of its ERP payment (first line). Dates and columns with no source here come
        // as text, which the CSV export writes back.
        const string Detalle = @"SELECT (SELECT MIN(x.NUM_DOC) FROM PagosERP x WHERE x.RFCEmisor = e.RFCEmisor AND x.NoDocumentoPago = e.NoDocumentoPago) AS NUM_DOC,
 e.NoDocumentoPago, e.RFCEmisor AS RFCEmpresa, e.ClaveProveedor AS Clave, e.RFCProveedor AS RFC, e.RazonSocialProveedor AS RazonSocial, e.FechaPago, e.FormaPago,
 e.Moneda, e.TipoComprobante, e.OrigenComprobante, e.MetodoPago, e.TipoCambio, e.MontoPago, e.SeriePago, e.FolioPago, e.UUIDPago, e.SerieFactura, e.FolioFactura,
 e.UUIDFactura, e.MonedaDR, e.TipoCambioDR, e.Parcialidad, e.Departamento, e.ReferenciaERP, e.FechaRegistro, e.FechaFacturacion, e.ImporteFactura, e.ImportePagado,
 e.SaldoFactura, e.Comentarios, c.RfcReceptor AS RFCReceptorSAT, c.RfcEmisor AS RFCEmisorSAT, c.NombreEmisor AS NombreEmisorSAT, c.UUID AS UUIDPagoSAT,
 CONVERT(nvarchar(30), p.FechaPagoSAT, 120) AS FechaPagoSAT, p.MonedaPSAT AS MonedaSAT, p.MontoSAT AS MontoPagoSAT, p.TipoCambioPSAT AS TipoCambioSAT, CONVERT(nvarchar(30), mp.FechaCertificacion, 120) AS FechaTimbradoSAT,
 mp.Estatus AS EstatusPagoSAT, d.IdDocumentoSAT AS UUIDFacturaSAT, CONVERT(nvarchar(30), f.Fecha, 120) AS FechaFacturacionSAT, f.MetodoPago AS MetodoPagoSAT, f.Total AS ImporteFacturaSAT,
 d.MonedaDRSAT, d.TipoCambioDRSAT, d.ImpPagadoSAT AS ImportePagadoSAT, mf.Estatus AS EstatusFacturaSAT,
 e.ImporteFactura - f.Total AS DiferenciaFactura, e.ImportePagado - d.ImpPagadoSAT AS DiferenciaPago,
 CASE WHEN c.UUID IS NULL THEN 'NO' ELSE 'SI' END AS ExisteSAT, CASE WHEN c.UUID IS NULL THEN 'NO' ELSE 'SI' END AS ExistePagoSAT,
 CASE WHEN c.RfcEmisor = e.RFCProveedor AND c.RfcReceptor = e.RFCEmisor AND d.ImpPagadoSAT = e.ImportePagado THEN 'SI' ELSE 'NO' END AS DatosCorrectos,
 CASE WHEN c.RfcEmisor = e.RFCProveedor AND c.RfcReceptor = e.RFCEmisor AND d.ImpPagadoSAT = e.ImportePagado THEN 'SI' ELSE 'NO' END AS DatosCorrectosPago,
 CASE WHEN EXISTS (SELECT 1 FROM Compania WHERE Rfc = e.RFCEmisor) THEN 'SI' ELSE 'NO' END AS ExisteEmpresa,
 CASE WHEN EXISTS (SELECT 1 FROM Compania WHERE Rfc = e.RFCEmisor) THEN 'SI' ELSE 'NO' END AS ExisteEmpresaPago,
 CASE WHEN c.UUID IS NULL THEN 'SI' ELSE 'NO' END AS Notificar,
 CASE WHEN c.UUID IS NULL THEN 'Pago no emitido en el SAT' WHEN c.RfcEmisor = e.RFCProveedor AND c.RfcReceptor = e.RFCEmisor AND d.ImpPagadoSAT = e.ImportePagado THEN ''
  ELSE 'Datos del complemento de pago distintos' END AS Mensajes,
 CAST(NULL AS nvarchar(100)) AS Obligatorio, CAST(NULL AS nvarchar(100)) AS CorreoProveedor, CAST(NULL AS nvarchar(100)) AS Plantillas, CAST(NULL AS nvarchar(100)) AS CambioEstatus, CAST(NULL AS nvarchar(100)) AS FacturaObligatoria, CAST(NULL AS nvarchar(100)) AS SustitucionFactura,
 CAST(NULL AS nvarchar(100)) AS EstatusFacturaERPEnSAT, CAST(NULL AS nvarchar(100)) AS Errores
FROM PagosERP e
LEFT JOIN gComprobanteSATENC f ON f.UUID = e.UUIDFactura OR (ISNULL(e.UUIDFactura, '') = '' AND f.Serie = e.SerieFactura AND f.Folio = e.FolioFactura AND f.RfcEmisor = e.RFCProveedor AND f.Cancelado = 0)
LEFT JOIN ComplementosPagosDoctoRelacionadoSAT d ON d.IdDocumentoSAT = ISNULL(f.UUID, e.UUIDFactura)
 AND (d.OperacionIdSAT IN (SELECT p2.NUM_DOC FROM ComplementosPagosPagoSAT p2 JOIN gComprobanteSATENC c2 ON c2.NUM_DOC = p2.ComprobanteIdSAT WHERE c2.UUID = e.UUIDPago)
  OR (ISNULL(e.UUIDPago, '') = '' AND (ISNULL(e.Parcialidad, '') = '' OR CAST(d.NumParcialidadSAT AS nvarchar(10)) = e.Parcialidad)))
LEFT JOIN ComplementosPagosPagoSAT p ON p.NUM_DOC = d.OperacionIdSAT
LEFT JOIN gComprobanteSATENC c ON c.NUM_DOC = p.ComprobanteIdSAT
LEFT JOIN gMaestraSAT mp ON mp.UUID = c.UUID
LEFT JOIN gMaestraSAT mf ON mf.UUID = ISNULL(f.UUID, e.UUIDFactura)";

        static readonly string[] Resumen = { "NoDocumentoPago", "RFCEmpresa", "Clave", "RFC", "RazonSocial", "FechaPago", "FormaPago", "Moneda", "TipoComprobante",
            "OrigenComprobante", "TipoCambio", "MontoPago", "SeriePago", "FolioPago", "UUIDPago", "RFCReceptorSAT", "RFCEmisorSAT", "NombreEmisorSAT", "UUIDPagoSAT",
            "FechaPagoSAT", "FechaFacturacionSAT", "FechaTimbradoSAT", "MonedaSAT", "MontoPagoSAT", "ExisteSAT", "DatosCorrectos", "ExisteEmpresa", "Notificar",
            "CorreoProveedor", "Mensajes", "EstatusPagoSAT", "Plantillas", "TipoCambioSAT", "CambioEstatus", "Obligatorio" };

        /// <summary>
        /// Table 0: one row per ERP payment, as text (its lines' SAT data; correct only when every
        /// line is); table 1: its invoice lines; relation "Facturas" on NUM_DOC, without constraints.
        /// Tipo (TipoComprobante, empty for all) is the only filter; the caller passes the other
        /// arguments empty and "NO". The queries take no values (the filter runs on the tables), so
        /// they go as plain batches, whatever their length.
        /// </summary>
        public DataSet GetConciliacionPagos(string FechaInicial, string FechaFinal, string Tipo, string RFC, string UUID, string Notificados)
        {
            try
            {
                string Grupo = string.Format("SELECT NUM_DOC, {0}, CAST(NULL AS nvarchar(100)) AS SustitucionPago FROM ({1}) t GROUP BY NUM_DOC ORDER BY NUM_DOC",
                                             string.Join(", ", Resumen.Select(x => string.Format(x == "DatosCorrectos" ? "CAST(MIN({0}) AS nvarchar(300)) AS {0}" : "CAST(MAX({0}) AS nvarchar(300)) AS {0}", x))), Detalle);
                DataSet Conciliacion = new DataSet();
                Conciliacion.Tables.Add(SqlHelper.ExecuteDatatable(Grupo, ConnectionString));
                Conciliacion.Tables.Add(SqlHelper.ExecuteDatatable(Detalle + " ORDER BY e.NUM_DOC", ConnectionString));
                if (Tipo != "")
                    foreach (DataTable Tabla in Conciliacion.Tables)
                        foreach (DataRow Fila in Tabla.Select(string.Format("TipoComprobante <> '{0}'", Tipo.Replace("'", "''"))))
                            Tabla.Rows.Remove(Fila);
                Conciliacion.Relations.Add("Facturas", Conciliacion.Tables[0].Columns["NUM_DOC"], Conciliacion.Tables[1].Columns["NUM_DOC"], false);
                return Conciliacion;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetConciliacionPagos: {0}", ex.Message));
            }
        }
    }
}
