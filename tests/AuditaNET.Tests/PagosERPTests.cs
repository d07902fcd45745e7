using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using AuditaNETDorvitec.Classes;
using AuditaNETDorvitec.Forms;
using ClosedXML.Excel;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.ERP;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using LORVAVEX.PROCNASA.BackgroundTask;
using Xunit;

namespace AuditaNET.Tests
{
    public class PagosERPTests
    {
        [Fact]
        public void LoadValidatesEachLineAndSavingMovesEachFileToItsFolder()
        {
            string Carpeta = Seed("AAA010101AAA");
            File.WriteAllLines(Path.Combine(Carpeta, "pagos.txt"), new[]
            {
                Linea("AAA010101AAA", "PAG-2", "1160.00", "1", "", ""),
                Linea("AAA010101AAA", "PAG-3", "abc", "USD", "MXN", "1160.00"),
                Linea("ZZZ010101ZZZ", "PAG-4", "1160.00", "1", "MXN", "1160.00"),
                "2.0|AAA010101AAA|ERP",
                "3.3" + Linea("AAA010101AAA", "PAG-6", "1160.00", "1", "MXN", "1160.00").Substring(3),
                Linea("AAA010101AAA", "PAG-1", "1160.00", "1", "MXN", "1160.00") + "|PPD"
            });
            using (XLWorkbook Libro = new XLWorkbook())
            {
                IXLWorksheet Hoja = Libro.AddWorksheet("Pagos");
                string[][] Filas = { Enumerable.Range(1, 29).Select(x => "C" + x).ToArray(), Linea("AAA010101AAA", "PAG-5", "1160.00", "1", "MXN", "1160.00").Split('|') };
                for (int i = 0; i < Filas.Length; i++)
                    for (int j = 0; j < Filas[i].Length; j++)
                        Hoja.Cell(i + 1, j + 1).SetValue(Filas[i][j]);
                Libro.SaveAs(Path.Combine(Carpeta, "pagos.xlsx"));
            }

            CLS_PagosERP Pagos = Nuevo(out List<CLS_BackgroundResponseInfo> Pasos);
            Pagos.LoadFiles(Carpeta);

            Assert.Equal("Archivo(s) cargados(s) correctamente.", Pasos.Last().MssgGral);
            Assert.Equal(new[]
            {
                "Campos requeridos faltantes: Moneda, Importe Pagado,",
                "Campos requeridos faltantes: [Error de conversion de Tipo de Cambio DR] [Error de conversion de Monto Pago]",
                "Campos requeridos faltantes: RFC no pertenece a la empresa,",
                "Valores incompletos", "OK", "OK"
            }, Pagos.dtLayoutPagos.Rows.Cast<DataRow>().Select(x => x["Observaciones"].ToString()));
            Assert.Equal("PPD", Pagos.dtLayoutPagos.Rows[4]["MetodoPago"]);
            Assert.Equal("PAG-5", Pagos.dtLayoutPagos.Rows[5]["NoDocumentoPago"]);

            xANC260012 Pantalla = new xANC260012 { PagosERP = Pagos };
            Assert.Equal(2, Pantalla.Guardar());
            Assert.Equal(-1, Pantalla.Guardar());
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM PagosERP")));
            string Dia = "TXT_" + DateTime.Today.ToString("yyyyMMdd");
            Assert.True(File.Exists(Path.Combine(Pagos.ConfigInfo.ErroresPath, Dia, "pagos.txt")));
            Assert.True(File.Exists(Path.Combine(Pagos.ConfigInfo.ExitososPath, Dia, "pagos.xlsx")));
        }

        [Fact]
        public void MultiCompanyLoadOfChosenFilesReadsEachFileOnce()
        {
            string Archivo = Path.Combine(Seed("AAA010101AAA"), "pagos.txt");
            File.WriteAllLines(Archivo, new[] { Linea("AAA010101AAA", "PAG-1", "1160.00", "1", "MXN", "1160.00") });
            // Two branches, both of the test project.
            File.WriteAllText("EmpresasAuditaNETConfig.xml", "<Empresas><Empresa><Sucursal><Proyecto>100</Proyecto></Sucursal><Sucursal><Proyecto>100</Proyecto></Sucursal></Empresa></Empresas>");
            try
            {
                CLS_PagosERP Pagos = Nuevo(out List<CLS_BackgroundResponseInfo> Pasos);
                Pagos.EsMultiempresa = true;
                Pagos.LoadFiles(Archivo, true);

                Assert.Equal("Archivo(s) importado(s) correctamente.", Pasos.Last().MssgGral);
                Assert.Single(Pagos.dtLayoutPagos.Rows.Cast<DataRow>());
            }
            finally
            {
                File.Delete("EmpresasAuditaNETConfig.xml");
            }
        }

        [Fact]
        public void SourceTableLoadSkipsRowsOfAnotherVersionAndKeepsAnEarlierError()
        {
            Seed("AAA010101AAA");
            DataTable Origen = new DataTable();
            for (int i = 0; i < 32; i++)
                Origen.Columns.Add();
            foreach (string Fila in new[]
            {
                Linea("AAA010101AAA", "PAG-1", "1160.00", "1", "", ""),
                "3.3" + Linea("AAA010101AAA", "PAG-2", "1160.00", "1", "MXN", "1160.00").Substring(3),
                Linea("AAA010101AAA", "PAG-3", "1160.00", "1", "MXN", "1160.00")
            })
                Origen.Rows.Add(("|" + Fila + "|PPD|").Split('|'));

            CLS_PagosERP Pagos = Nuevo(out List<CLS_BackgroundResponseInfo> Pasos);
            Pagos.CreateRowSQL(Origen);

            Assert.Equal(new[] { "PAG-1", "PAG-3" }, Pagos.dtLayoutPagos.Rows.Cast<DataRow>().Select(x => x["NoDocumentoPago"].ToString()));
            Assert.True(Pagos.resultInfo.ErrorLoad);
            Assert.Equal("REFRESHSOURCE", Pasos.Last().StepCustom);
        }

        [Fact]
        public void CsvExportMatchesSavedPaymentsWithImportedPaymentComplements()
        {
            Seed("BBB010101BBB");
            MonthData.Seed();
            DataTable Pagos = new DataTable();
            foreach (string Columna in new[] { "NoDocumentoPago", "RFCEmisor", "RFCProveedor", "UUIDFactura", "SerieFactura", "FolioFactura", "TipoCambio", "ImportePagado", "Parcialidad", "UUIDPago", "HasError" })
                Pagos.Columns.Add(Columna, Columna == "HasError" ? typeof(bool) : typeof(string));
            Pagos.Rows.Add("PAG-1", "BBB010101BBB", "AAA010101AAA", "UUID-F1", "", "", "1", "600", "1", "", false);
            Pagos.Rows.Add("PAG-2", "BBB010101BBB", "AAA010101AAA", "UUID-F9", "", "", "1", "100", "", "", false);
            Pagos.Rows.Add("PAG-3", "BBB010101BBB", "AAA010101AAA", "", "F", "1", "1", "600", "", "UUID-P1", false);
            Pagos.Rows.Add("PAG-4", "BBB010101BBB", "AAA010101AAA", "UUID-F1", "", "", "1", "400", "2", "", false);
            Db.Scalar("UPDATE gComprobanteSATENC SET Serie = 'F', Folio = '1' WHERE UUID IN ('UUID-F1', 'UUID-F2')");
            // The second instalment of UUID-F1; UUID-F2 (cancelled) has the same Serie and Folio.
            int Complemento = Db.Insert("gComprobanteSATENC", new { UUID = "UUID-P9", TipoDeComprobante = "P", Total = 0m, Cancelado = false, Origen = "Clientes", Fecha = new DateTime(2024, 3, 25), RfcEmisor = "AAA010101AAA", RfcReceptor = "BBB010101BBB" });
            int Pago = Db.Insert("ComplementosPagosPagoSAT", new { FechaPagoSAT = new DateTime(2024, 3, 25), MonedaPSAT = "MXN", MontoSAT = 400m, ComprobanteIdSAT = Complemento });
            Db.Insert("ComplementosPagosDoctoRelacionadoSAT", new { IdDocumentoSAT = "UUID-F1", NumParcialidadSAT = 2, ImpPagadoSAT = 400m, OperacionIdSAT = Pago });
            new CLS_PagosERP_BAL().Save(Pagos);

            CLS_PagosERP Exportar = Nuevo(out _);
            Exportar.CreateFileCsv("");

            string[] Resumen = File.ReadAllLines(Path.Combine(Exportar.ConfigInfo.ExitososPath, "ResumenGlobal.csv"));
            string[] Detalle = File.ReadAllLines(Path.Combine(Exportar.ConfigInfo.ExitososPath, "DetalladoGlobal.csv"));
            Assert.Equal(5, Resumen.Length);
            Assert.StartsWith("Selection,No,NoDocumentoPago,RFCEmpresa", Resumen[0]);
            Assert.Contains(",UUID-P1,2024-03-20 00:00:00,", Resumen[1]);
            Assert.Contains(",SI,SI,SI,NO,", Resumen[1]);
            Assert.Contains(",NO,NO,SI,SI,", Resumen[2]);
            Assert.Contains(",UUID-P1,", Resumen[3]);
            Assert.Contains(",SI,SI,SI,NO,", Resumen[3]);
            Assert.Contains(",UUID-P9,", Resumen[4]);
            Assert.Contains(",SI,SI,SI,NO,", Resumen[4]);
            Assert.Equal(5, Detalle.Length);
            Assert.Contains(",ValidarExistencia,", Detalle[0]);
            Assert.Contains(",UUID-F1,", Detalle[1]);
            Assert.EndsWith(",Pago no emitido en el SAT,Pago no emitido en el SAT,", Detalle[2]);
        }

        /// <summary>
        /// A new project with its company and the folders of the import; returns the input folder.
        /// </summary>
        static string Seed(string Rfc)
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            string Raiz = Path.Combine(Path.GetTempPath(), "PagosERP" + Guid.NewGuid().ToString("N"));
            foreach (string Carpeta in new[] { "Entrada", "Exitosos", "Errores" })
                Directory.CreateDirectory(Path.Combine(Raiz, Carpeta));
            Db.Insert("Compania", new { Rfc, RazonSocial = "Empresa" });
            Db.Insert("ConfigERP", new { TxtPath = Path.Combine(Raiz, "Entrada"), ExitososPath = Path.Combine(Raiz, "Exitosos"), ErroresPath = Path.Combine(Raiz, "Errores") });
            return Path.Combine(Raiz, "Entrada");
        }

        /// <summary>
        /// CLS_PagosERP set up as the screen does, its steps gathered.
        /// </summary>
        static CLS_PagosERP Nuevo(out List<CLS_BackgroundResponseInfo> Pasos)
        {
            List<CLS_BackgroundResponseInfo> Lista = Pasos = new List<CLS_BackgroundResponseInfo>();
            CLS_PagosERP Pagos = new CLS_PagosERP { CallBack = new CLS_BackgroundCallBack(), ConfigInfo = new CLS_ConfigERP_BAL().GetEntityObjectTopOne(), CompanyInfo = new CLS_CompaniaBAL().GetCompaniaInfo() };
            Pagos.CallBack.OnEvent += (s, Paso) => Lista.Add(Paso);
            return Pagos;
        }

        /// <summary>
        /// A version 2.0 line of 29 fields.
        /// </summary>
        static string Linea(string Rfc, string Documento, string Monto, string TipoCambioDR, string Moneda, string ImportePagado)
        {
            return string.Join("|", "2.0", Rfc, "ERP", "P", Documento, "A", "1", "", "PRV1", "BBB010101BBB", "Proveedor", "2024-03-05", "03", Moneda, "1", Monto,
                               "2024-03-05", "F", "1", "UUID-" + Documento, "2024-02-20", "MXN", TipoCambioDR, "1", "1160.00", ImportePagado, "0", "Compras", "REF");
        }
    }
}
