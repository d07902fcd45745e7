using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using AuditaNET.Classes;
using Ionic.Zip;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using LORVAVEX.PROCNASA.BackgroundTask;
using Xunit;

namespace AuditaNET.Tests
{
    public class ContabilidadElectronicaTests
    {
        const string Balanza = "<BCE:Balanza xmlns:BCE=\"http://www.sat.gob.mx/esquemas/ContabilidadE/1_3/BalanzaComprobacion\" Version=\"1.3\" RFC=\"AAA010101AAA\" Mes=\"{0}\" Anio=\"2024\" TipoEnvio=\"N\" noCertificado=\"30001000000400002434\">{1}</BCE:Balanza>";
        const string Cta = "<BCE:Ctas NumCta=\"{0}\" SaldoIni=\"100\" Debe=\"50.5\" Haber=\"20\" SaldoFin=\"{1}\"/>";

        [Fact]
        public void BalanzaAndCatalogoZipsFillTheirBooksOtherTypesAreSkippedAndAMonthAgainReplacesItsRows()
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), Portal = Path.Combine(Folder, "portal");
            Directory.CreateDirectory(Portal);
            Db.Insert("GeneralConfig", new { AutoImmportClient = false, AutoImmportSupplier = false, AutoImmportTrabajador = false, AutoImmportProduct = false, AutoImportSupplierProduct = false,
                                             AutoImportTrabajadorProduct = false, IntervalDays = 31, TryMonth = true, PartDay1 = 1, PartDay2 = 1, DownloadZipPath = Folder });
            string Catalogo = "<catalogocuentas:Catalogo xmlns:catalogocuentas=\"http://www.sat.gob.mx/esquemas/ContabilidadE/1_3/CatalogoCuentas\" Version=\"1.3\" RFC=\"AAA010101AAA\" Mes=\"03\" Anio=\"2024\">" +
                              "<catalogocuentas:Ctas CodAgrup=\"102.01\" NumCta=\"1020\" Desc=\"Bancos nacionales\" SubCtaDe=\"1000\" Nivel=\"2\" Natur=\"D\"/></catalogocuentas:Catalogo>";

            using (new SatPortalStandIn(14386, Portal, "SesionSAT=abc"))
            {
                // A balance of March with two accounts, the chart of March, and a balance of April sent as a policy file.
                Assert.Equal("FINISHED", Download(Portal, Tuple.Create("Balanzas de Comprobación", string.Format(Balanza, "03", string.Format(Cta, "1020", "130.5") + string.Format(Cta, "4010", "10"))),
                                                  Tuple.Create("Catálogos de Cuentas", Catalogo),
                                                  Tuple.Create("Pólizas del Periodo", string.Format(Balanza, "04", string.Format(Cta, "1020", "1")))).StepCustom);
                Assert.Equal("03", Db.Scalar("SELECT MAX(Mes) FROM Aud_BalanzaComprobacion"));
                Assert.Equal(140.5m, Convert.ToDecimal(Db.Scalar("SELECT SUM(SaldoFin) FROM Aud_BalanzaComprobacionCtas")));
                Assert.Equal("Bancos nacionales", Db.Scalar("SELECT c.[Desc] FROM Aud_CatalogoCuentas h JOIN Aud_CatalogoCuentasCtas c ON c.HeaderId = h.Id WHERE h.Mes = '03'"));

                // March again, now with one account.
                Assert.Equal("FINISHED", Download(Portal, Tuple.Create("Balanzas de Comprobación", string.Format(Balanza, "03", string.Format(Cta, "1020", "99")))).StepCustom);
            }
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM Aud_BalanzaComprobacion")));
            Assert.Equal(99m, Convert.ToDecimal(Db.Scalar("SELECT SUM(SaldoFin) FROM Aud_BalanzaComprobacionCtas")));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM Aud_CatalogoCuentasCtas")));
        }

        [Fact]
        public void AnEFirmaLoginThatFailsLeavesNoFileOfTheEFirmaInTemp()
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            // An e.firma stored with its certificate but not yet its key.
            int Id = Db.Insert("Aud_FielTemporal", new { RFC = "EDE010101AB1", ClavePrivada = "12345678a", RutaCertificado = "fiel.cer" });
            Db.Insert("FileFieldAttachment", new { BookId = new CLS_Book().GetBook("Aud_FielTemporal").Id, Level = "E", RecordId = Id, FieldName = "RutaCertificado", FileName = "fiel.cer", FileData = new byte[] { 1, 2, 3 } });

            // The login writes into the folder Temp of the working folder: a new one, given back afterwards.
            string Carpeta = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                Exception Error = Assert.Throws<Exception>(() => new CLS_SATContabilidadElectronica().IniteFirmaLogin());
                Assert.Equal("IniteFirmaLogin: LoadData: No fue posible obtener los archivos necesarios para el inicio de sesión (.cer, .key)", Error.Message);
                Assert.False(File.Exists(Path.Combine("Temp", "fiel.cer")));
            }
            finally
            {
                Environment.CurrentDirectory = Carpeta;
            }
        }

        /// <summary>
        /// Zips each XML into the portal folder, downloads and imports them as result rows of that type;
        /// returns the last step of the callback.
        /// </summary>
        static CLS_BackgroundResponseInfo Download(string Portal, params Tuple<string, string>[] Files)
        {
            DataTable Rows = CLS_SATContabilidadElectronica.FormatTable();
            foreach (var File in Files)
            {
                string Name = Guid.NewGuid().ToString("N") + ".zip";
                using (ZipFile Zip = new ZipFile())
                {
                    Zip.AddEntry("archivo.xml", File.Item2);
                    Zip.Save(Path.Combine(Portal, Name));
                }
                DataRow Row = Rows.NewRow();
                Row["TipoArchivo"] = File.Item1;
                Row["NombreArchivo"] = Name;
                Row["\u00ADXML"] = "http://127.0.0.1:14386/" + Name;
                Rows.Rows.Add(Row);
            }
            List<CLS_BackgroundResponseInfo> Steps = new List<CLS_BackgroundResponseInfo>();
            CLS_BackgroundCallBack CallBack = new CLS_BackgroundCallBack();
            CallBack.OnEvent += (Sender, Step) => Steps.Add(Step);
            CLS_SATContabilidadElectronica.DownloadFiles(CallBack, Rows, "SesionSAT=abc");
            return Steps[Steps.Count - 1];
        }
    }
}
