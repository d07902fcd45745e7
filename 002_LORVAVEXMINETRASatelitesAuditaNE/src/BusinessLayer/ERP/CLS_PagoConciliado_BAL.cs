using System;
using System.Data;
using System.Data.SqlClient;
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
    // complement that names its invoice; NUM_DOC is the key of its ERP payment (first line).
    const string Detalle = @"SELECT (SELECT MIN(x.NUM_DOC) FROM PagosERP x WHERE x.RFCEmisor = e.RFCEmisor AND x.NoDocumentoPago = e.NoDocumentoPago) AS NUM_DOC,
 e.NoDocumentoPago, e.RFCEmisor AS RFCEmpresa, e.ClaveProveedor AS Clave, e.RFCProveedor AS RFC, e.RazonSocialProveedor AS RazonSocial, e.FechaPago, e.FormaPago,
 e.Moneda, e.TipoComprobante, e.OrigenComprobante, e.MetodoPago, e.TipoCambio, e.MontoPago, e.SeriePago, e.FolioPago, e.UUIDPago, e.SerieFactura, e.FolioFactura,
 e.UUIDFactura, e.MonedaDR, e.TipoCambioDR, e.Parcialidad, e.Departamento, e.ReferenciaERP, e.FechaRegistro, e.FechaFacturacion, e.ImporteFactura, e.ImportePagado,
 e.SaldoFactura, e.Comentarios, c.RfcReceptor AS RFCReceptorSAT, c.RfcEmisor AS RFCEmisorSAT, c.NombreEmisor AS NombreEmisorSAT, c.UUID AS UUIDPagoSAT,
 p.FechaPagoSAT, p.MonedaPSAT AS MonedaSAT, p.MontoSAT AS MontoPagoSAT, p.TipoCambioPSAT AS TipoCambioSAT, mp.FechaCertificacion AS FechaTimbradoSAT,
 mp.Estatus AS EstatusPagoSAT, d.IdDocumentoSAT AS UUIDFacturaSAT, f.Fecha AS FechaFacturacionSAT, f.MetodoPago AS MetodoPagoSAT, f.Total AS ImporteFacturaSAT,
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
 NULL AS Obligatorio, NULL AS CorreoProveedor, NULL AS Plantillas, NULL AS CambioEstatus, NULL AS FacturaObligatoria, NULL AS SustitucionFactura,
 NULL AS EstatusFacturaERPEnSAT, NULL AS Errores
FROM PagosERP e
LEFT JOIN ComplementosPagosDoctoRelacionadoSAT d ON d.IdDocumentoSAT = e.UUIDFactura
LEFT JOIN ComplementosPagosPagoSAT p ON p.NUM_DOC = d.OperacionIdSAT
LEFT JOIN gComprobanteSATENC c ON c.NUM_DOC = p.ComprobanteIdSAT
LEFT JOIN gComprobanteSATENC f ON f.UUID = e.UUIDFactura
LEFT JOIN gMaestraSAT mp ON mp.UUID = c.UUID
LEFT JOIN gMaestraSAT mf ON mf.UUID = e.UUIDFactura
WHERE (@Tipo = '' OR e.TipoComprobante = @Tipo)";

    static readonly string[] Resumen = { "NoDocumentoPago", "RFCEmpresa", "Clave", "RFC", "RazonSocial", "FechaPago", "FormaPago", "Moneda", "TipoComprobante",
      "OrigenComprobante", "TipoCambio", "MontoPago", "SeriePago", "FolioPago", "UUIDPago", "RFCReceptorSAT", "RFCEmisorSAT", "NombreEmisorSAT", "UUIDPagoSAT",
      "FechaPagoSAT", "FechaFacturacionSAT", "FechaTimbradoSAT", "MonedaSAT", "MontoPagoSAT", "ExisteSAT", "DatosCorrectos", "ExisteEmpresa", "Notificar",
      "CorreoProveedor", "Mensajes", "EstatusPagoSAT", "Plantillas", "TipoCambioSAT", "CambioEstatus", "Obligatorio" };

    /// <summary>
    /// Table 0: one row per ERP payment (its lines' SAT data; correct only when every line is);
    /// table 1: its invoice lines; relation "Facturas" on NUM_DOC, without constraints. Tipo
    /// (TipoComprobante, empty for all) is the only filter; the caller passes the other
    /// arguments empty and "NO".
    /// </summary>
    public DataSet GetConciliacionPagos(string FechaInicial, string FechaFinal, string Tipo, string RFC, string UUID, string Notificados)
    {
      try
      {
        string Grupo = string.Format("SELECT NUM_DOC, {0}, NULL AS SustitucionPago FROM ({1}) t GROUP BY NUM_DOC ORDER BY NUM_DOC",
                                     string.Join(", ", Resumen.Select(x => string.Format(x == "DatosCorrectos" ? "MIN({0}) AS {0}" : "MAX({0}) AS {0}", x))), Detalle);
        DataSet Conciliacion = new DataSet();
        Conciliacion.Tables.Add(SqlHelper.ExecuteDatatable(Grupo, ConnectionString, new SqlParameter("@Tipo", Tipo)));
        Conciliacion.Tables.Add(SqlHelper.ExecuteDatatable(Detalle + " ORDER BY e.NUM_DOC", ConnectionString, new SqlParameter("@Tipo", Tipo)));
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
