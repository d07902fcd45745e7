using System;

namespace AuditaNET.Tests
{
    /// <summary>
    /// March 2024, customers: two invoices (one cancelled), a credit note and a payment of 600 on the
    /// valid invoice; and one supplier invoice; each with its month in gMaestraSAT.
    /// </summary>
    static class MonthData
    {
        public static void Seed()
        {
            Invoice("UUID-F1", "I", 1000m, false, "Clientes", new DateTime(2024, 3, 5));
            Invoice("UUID-F2", "I", 500m, true, "Clientes", new DateTime(2024, 3, 9));
            Invoice("UUID-NC", "E", 100m, false, "Clientes", new DateTime(2024, 3, 12));
            Invoice("UUID-PR", "I", 300m, false, "Proveedores", new DateTime(2024, 3, 15));
            int PaymentCfdi = Invoice("UUID-P1", "P", 0m, false, "Clientes", new DateTime(2024, 3, 20));
            int Payment = Db.Insert("ComplementosPagosPagoSAT", new { FechaPagoSAT = new DateTime(2024, 3, 20), FormaDePagoPSAT = "03", MonedaPSAT = "MXN", MontoSAT = 600m, ComprobanteIdSAT = PaymentCfdi });
            Db.Insert("ComplementosPagosDoctoRelacionadoSAT", new { IdDocumentoSAT = "UUID-F1", NumParcialidadSAT = 1, ImpSaldoAntSAT = 1000m, ImpPagadoSAT = 600m, ImpSaldoInsolutoSAT = 400m, OperacionIdSAT = Payment });
        }

        static int Invoice(string Uuid, string Tipo, decimal Total, bool Cancelado, string Origen, DateTime Fecha)
        {
            Db.Insert("gMaestraSAT", new { UUID = Uuid, Origen, Mes = "Marzo", Año = "2024" });
            return Db.Insert("gComprobanteSATENC", new { UUID = Uuid, TipoDeComprobante = Tipo, Total, Cancelado, Origen, Fecha, RfcEmisor = "AAA010101AAA", RfcReceptor = "BBB010101BBB", Moneda = "MXN" });
        }
    }
}
