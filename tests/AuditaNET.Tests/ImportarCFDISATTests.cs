using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using AuditaNETDorvitec.Classes;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;
using Xunit;

namespace AuditaNET.Tests
{
    /// <summary>
    /// The import of a job's downloaded CFDI XML (option ANBN, CLS_ImportarCFDISAT), on a new database
    /// with the company AAA010101AAA and the files in a temporary folder.
    /// </summary>
    public class ImportarCFDISATTests
    {
        const string Ns = "xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\" xmlns:tfd=\"http://www.sat.gob.mx/TimbreFiscalDigital\" xmlns:pago10=\"http://www.sat.gob.mx/Pagos\" xmlns:nomina12=\"http://www.sat.gob.mx/nomina12\"";

        internal static string Cfdi33(string UUID, string Tipo, string Total, string Complemento = "", string Fecha = "2024-03-05T09:00:00", string Timbrado = "2024-03-05T10:00:00")
        {
            return string.Format("<cfdi:Comprobante {0} Version=\"3.3\" Serie=\"A\" Folio=\"1\" Fecha=\"{5}\" FormaPago=\"03\" SubTotal=\"1000\" Moneda=\"MXN\" Total=\"{1}\" TipoDeComprobante=\"{2}\" MetodoPago=\"PPD\">" +
                                 "<cfdi:Emisor Rfc=\"AAA010101AAA\" Nombre=\"Compania\"/><cfdi:Receptor Rfc=\"BBB010101BBB\" Nombre=\"Cliente\"/><cfdi:Conceptos><cfdi:Concepto NoIdentificacion=\"P1\" Cantidad=\"2\" ClaveUnidad=\"H87\" Descripcion=\"Producto\" ValorUnitario=\"500\" Importe=\"1000\"/></cfdi:Conceptos>" +
                                 "<cfdi:Impuestos><cfdi:Traslados><cfdi:Traslado Impuesto=\"002\" TipoFactor=\"Tasa\" TasaOCuota=\"0.16\" Importe=\"160\"/></cfdi:Traslados></cfdi:Impuestos>" +
                                 "<cfdi:Complemento>{3}<tfd:TimbreFiscalDigital UUID=\"{4}\" FechaTimbrado=\"{6}\"/></cfdi:Complemento></cfdi:Comprobante>", Ns, Total, Tipo, Complemento, UUID, Fecha, Timbrado);
        }

        internal static int Job(string Folder, params string[] Files)
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            Db.Insert("Compania", new { Rfc = "AAA010101AAA", RazonSocial = "Compania" });
            Db.Insert("GeneralConfig", new { AutoImmportClient = 1, AutoImmportSupplier = 1, AutoImmportTrabajador = 1, AutoImmportProduct = 1, AutoImportSupplierProduct = 1, AutoImportTrabajadorProduct = 1,
                                             IntervalDays = 31, TryMonth = 1, PartDay1 = 1, PartDay2 = 1, FolderFacturasEmitidas = Folder, FolderFacturasRecibidas = Folder });
            int Id = Db.Insert("SATProcess", new { SaveInvoice = 1, SaveReceived = 0, InitialDate = new DateTime(2024, 3, 1), FinalDate = new DateTime(2024, 3, 31), Overwrite = 1, KeepFiles = 0,
                                                   ImportClients = 1, ImportSuppliers = 1, ImportEmployes = 1, ImportProducts = 1, ImportSuplierProduct = 1, ImportEmployesProduct = 1, RetryImport = 0, RetryImportReceived = 0,
                                                   SearchFinished = 1, DownloadFinished = 1, ImportFinished = 0, ImportReceivedFinished = 0 });
            Directory.CreateDirectory(Path.Combine(Folder, Id.ToString()));
            for (int i = 0; i < Files.Length; i++)
            {
                string UUID = "UUID-" + i;
                File.WriteAllText(Path.Combine(Folder, Id.ToString(), UUID + ".xml"), Files[i]);
                Db.Insert("SATProcessCFDI", new { SessionId = Id, UUID, CFDIType = 0, Cancelled = 0, Downloaded = 1, Imported = 0 });
            }
            new CLS_MenuOptions("ANBN") { ParameterList = new List<string> { Id.ToString(), "0", "1", "1" } }.PerformOption();
            return Id;
        }

        //the first row, its values joined by "|"
        static string Row(string Query)
        {
            var Table = SqlHelper.ExecuteDatatable(Query, CONFIG.SystemConnectionString);
            return string.Join("|", Table.Rows[0].ItemArray.Select(x => x is decimal ? ((decimal)x).ToString("0.##", CultureInfo.InvariantCulture) : x.ToString()));
        }

        [Fact]
        public void InvoicesOf33And32APaymentAndAPayrollReceiptGoIntoTheirBooksWithTheNewClients()
        {
            string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            int Id = Job(Folder,
                Cfdi33("UUID-0", "I", "1160"),
                Cfdi33("UUID-1", "P", "0", "<pago10:Pagos Version=\"1.0\"><pago10:Pago FechaPago=\"2024-03-20T00:00:00\" FormaDePagoP=\"03\" MonedaP=\"MXN\" Monto=\"600\">" +
                                         "<pago10:DoctoRelacionado IdDocumento=\"UUID-0\" MonedaDR=\"MXN\" MetodoDePagoDR=\"PPD\" NumParcialidad=\"1\" ImpSaldoAnt=\"1160\" ImpPagado=\"600\" ImpSaldoInsoluto=\"560\"/></pago10:Pago></pago10:Pagos>"),
                "<cfdi:Comprobante " + Ns + " version=\"3.2\" fecha=\"2016-05-10T09:00:00\" formaDePago=\"Pago en una sola exhibicion\" subTotal=\"500\" total=\"580\" tipoDeComprobante=\"ingreso\" metodoDePago=\"03\">" +
                "<cfdi:Emisor rfc=\"AAA010101AAA\"/><cfdi:Receptor rfc=\"DDD010101DDD\" nombre=\"Cliente dos\"/><cfdi:Conceptos><cfdi:Concepto cantidad=\"1\" noIdentificacion=\"P2\" descripcion=\"Otro\" valorUnitario=\"500\" importe=\"500\"/></cfdi:Conceptos>" +
                "<cfdi:Impuestos><cfdi:Traslados><cfdi:Traslado impuesto=\"IVA\" tasa=\"16\" importe=\"80\"/></cfdi:Traslados></cfdi:Impuestos><cfdi:Complemento><tfd:TimbreFiscalDigital UUID=\"UUID-2\" FechaTimbrado=\"2016-05-10T10:00:00\"/></cfdi:Complemento></cfdi:Comprobante>",
                Cfdi33("UUID-3", "N", "4500", "<nomina12:Nomina Version=\"1.2\" TipoNomina=\"O\" FechaPago=\"2024-03-15\" FechaInicialPago=\"2024-03-01\" FechaFinalPago=\"2024-03-15\" NumDiasPagados=\"15\" TotalPercepciones=\"5000\" TotalDeducciones=\"500\">" +
                                            "<nomina12:Receptor Curp=\"XEXX010101HNEXXXA4\" NumEmpleado=\"7\"/></nomina12:Nomina>"));

            Assert.Equal("Clientes|I|1160|3.3|1000", Row("SELECT m.Origen, c.TipoDeComprobante, c.Total, c.Version, d.Importe FROM gMaestraSAT m JOIN gComprobanteSATENC c ON c.UUID = m.UUID JOIN gComprobanteSATENC_D d ON d.UUID = m.UUID WHERE m.UUID = 'UUID-0'"));
            Assert.Equal("002|160", Row("SELECT Impuesto, Importe FROM Aud_ImpuestosTraslados WHERE UUID = 'UUID-0'"));
            Assert.Equal("600|560", Row("SELECT p.MontoSAT, d.ImpSaldoInsolutoSAT FROM ComplementosPagosPagoSAT p JOIN gComprobanteSATENC c ON c.NUM_DOC = p.ComprobanteIdSAT JOIN ComplementosPagosDoctoRelacionadoSAT d ON d.OperacionIdSAT = p.NUM_DOC WHERE c.UUID = 'UUID-1' AND d.IdDocumentoSAT = 'UUID-0'"));
            Assert.Equal("3.2|I|580|03", Row("SELECT Version, TipoDeComprobante, Total, MetodoPago FROM gComprobanteSATENC WHERE UUID = 'UUID-2'"));
            Assert.Equal("Recibos de Nómina|7|5000|500", Row("SELECT m.Origen, r.NumEmpleado, r.TotalPercepciones, r.TotalDeducciones FROM gRecibosSAT r JOIN gMaestraSAT m ON m.UUID = r.UUID WHERE r.UUID = 'UUID-3'"));
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM eClient WHERE Tipo = 'Cliente'")));
            Assert.Equal(4, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM SATProcessCFDI WHERE Imported = 1")));
            Assert.True(Convert.ToBoolean(Db.Scalar("SELECT ImportFinished FROM SATProcess WHERE ProcessId = @Id", new SqlParameter("@Id", Id))));
            Assert.Empty(Directory.GetFiles(Path.Combine(Folder, Id.ToString())));
        }

        [Fact]
        public void ABrokenXmlIsSetAsideLoggedAndLeavesTheQueue()
        {
            string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Job(Folder, "<cfdi:Comprobante " + Ns + " Version=\"3.3\"><cfdi:Emisor", "");

            Assert.True(File.Exists(Path.Combine(Folder, "ERRORES_IMPORTAR", "UUID-0.xml")));
            // An empty download is not a valid XML: set aside and logged, not deleted as imported.
            Assert.True(File.Exists(Path.Combine(Folder, "ERRORES_IMPORTAR", "UUID-1.xml")));
            Assert.StartsWith("El archivo no es un XML válido.", Row("SELECT Message FROM Bitacora WHERE FileName = 'UUID-1.xml'"));
            Assert.Equal("False|False", Row("SELECT Downloaded, Imported FROM SATProcessCFDI"));
            Assert.StartsWith("GetVersionComprobante:", Row("SELECT Message FROM Bitacora WHERE FileName = 'UUID-0.xml'"));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM gMaestraSAT")));
        }
    }
}
