using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AuditaNET.Forms;
using AuditaNETDorvitec.Classes;
using DevExpress.XtraGrid;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;
using Xunit;

namespace AuditaNET.Tests
{
    public class DownloadCFDIsTests
    {
        [Fact]
        public void GoodFilesAreSavedAndClosedOkAnInvalidOneAsAPortalErrorAndAReceivedCancelledAsHavingNoXml()
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), Portal = Path.Combine(Folder, "portal");
            Directory.CreateDirectory(Portal);
            File.WriteAllText(Path.Combine(Portal, "good.xml"), "<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\" Version=\"3.3\" Total=\"116\"><cfdi:Emisor Rfc=\"AAA010101AAA\"/></cfdi:Comprobante>");
            File.WriteAllText(Path.Combine(Portal, "bad.xml"), "<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\"><cfdi:Emisor");
            Db.Insert("GeneralConfig", new { AutoImmportClient = false, AutoImmportSupplier = false, AutoImmportTrabajador = false, AutoImmportProduct = false, AutoImportSupplierProduct = false,
                                             AutoImportTrabajadorProduct = false, IntervalDays = 31, TryMonth = true, PartDay1 = 1, PartDay2 = 1,
                                             FolderFacturasEmitidas = Path.Combine(Folder, "E"), FolderFacturasRecibidas = Path.Combine(Folder, "R") });
            int Id = Db.Insert("SATProcess", new { SaveInvoice = true, SaveReceived = true, InitialDate = new DateTime(2024, 3, 1), FinalDate = new DateTime(2024, 3, 31), Overwrite = false,
                                                   KeepFiles = true, ImportClients = false, ImportSuppliers = false, ImportEmployes = false, ImportProducts = false, ImportSuplierProduct = false,
                                                   ImportEmployesProduct = false, RetryImport = 0, RetryImportReceived = 0, SearchFinished = true, DownloadFinished = false,
                                                   ImportFinished = false, ImportReceivedFinished = false, Cookie = "ASP.NET_SessionId=abc" });
            // Issued and received good files, a received invalid one, a received cancelled one without XML, an issued one whose file another program keeps open.
            var Rows = new[] { new { UUID = "U1", URL = "good.xml", CFDIType = 0, Cancelled = false }, new { UUID = "U2", URL = "good.xml", CFDIType = 1, Cancelled = false },
                               new { UUID = "U3", URL = "bad.xml", CFDIType = 1, Cancelled = false }, new { UUID = "U4", URL = "", CFDIType = 1, Cancelled = true },
                               new { UUID = "U5", URL = "", CFDIType = 0, Cancelled = false } };
            foreach (var Row in Rows)
                Db.Insert("SATProcessCFDI", new { SessionId = Id, Row.UUID, URL = Row.URL.Length > 0 ? "http://127.0.0.1:14385/" + Row.URL : "", Row.CFDIType, Row.Cancelled, Downloaded = false, Imported = false });

            Directory.CreateDirectory(Path.Combine(Folder, "E", Id.ToString()));
            File.WriteAllText(Path.Combine(Folder, "E", Id.ToString(), "U5.xml"), "");
            using (new FileStream(Path.Combine(Folder, "E", Id.ToString(), "U5.xml"), FileMode.Open, FileAccess.Read, FileShare.None))
            using (new SatPortalStandIn(14385, Portal, "ASP.NET_SessionId=abc"))
            {
                // ANBD <ProcessId>, as CLS_SATProcess.LaunchDownload starts it; a wait for a locked file must end.
                System.Threading.Thread Download = new System.Threading.Thread(() => new CLS_MenuOptions("ANBD") { ParameterList = new List<string> { Id.ToString() } }.PerformOption()) { IsBackground = true };
                Download.Start();
                Assert.True(Download.Join(TimeSpan.FromMinutes(2)));
            }

            DataTable Result = SqlHelper.ExecuteDatatable("SELECT UUID, URL, Downloaded FROM SATProcessCFDI ORDER BY UUID", CONFIG.SystemConnectionString);
            Assert.Equal(new[] { "Descargado:OK True", "Descargado:OK True", "Descargado:Error en el portal del SAT False", "Descargado:No tiene XML False", "Descargado:Error en el portal del SAT False" },
                         Result.Rows.Cast<DataRow>().Select(x => x["URL"] + " " + Convert.ToBoolean(x["Downloaded"])));
            Assert.True(File.Exists(Path.Combine(Folder, "E", Id.ToString(), "U1.xml")) && File.Exists(Path.Combine(Folder, "R", Id.ToString(), "U2.xml")));
            Assert.True(Convert.ToBoolean(Db.Scalar("SELECT DownloadFinished FROM SATProcess")));
        }

        /// <summary>
        /// Runs an option that shows a table (xANR120010) and returns its title and table; a timer of the same thread closes it.
        /// </summary>
        static Tuple<string, DataTable> ShownTable(string Option, string Parameter)
        {
            Tuple<string, DataTable> Shown = null;
            using (Timer Closer = new Timer { Interval = 200 })
            {
                Closer.Tick += (s, e) =>
                {
                    foreach (xANR120010 Viewer in Application.OpenForms.OfType<xANR120010>().ToList())
                    {
                        Shown = Tuple.Create(Viewer.Text, (DataTable)Viewer.Controls.OfType<GridControl>().Single().DataSource);
                        Viewer.Close();
                    }
                };
                Closer.Start();
                new CLS_MenuOptions(Option) { ParameterList = new List<string> { Parameter } }.PerformOption();
            }
            return Shown;
        }

        [Fact]
        public void AJobsResultShowsItsTotalsAndItsCfdis()
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            int Id = Db.Insert("SATProcess", new { SaveInvoice = true, SaveReceived = true, InitialDate = new DateTime(2024, 3, 1), FinalDate = new DateTime(2024, 3, 31), Overwrite = false,
                                                   KeepFiles = true, ImportClients = false, ImportSuppliers = false, ImportEmployes = false, ImportProducts = false, ImportSuplierProduct = false,
                                                   ImportEmployesProduct = false, RetryImport = 0, RetryImportReceived = 0, SearchFinished = true, DownloadFinished = true,
                                                   ImportFinished = true, ImportReceivedFinished = true, Comments = "Terminado" });
            Db.Insert("ResultSATProcess", new { ProcessId = Id, InitialDate = new DateTime(2024, 3, 1), FinalDate = new DateTime(2024, 3, 31), FoundInvoices = 2, FoundReceived = 1,
                                                FoundCancelled = 1, Downloaded = 2, Imported = 1 });
            Db.Insert("SATProcessCFDI", new { SessionId = Id, UUID = "U1", URL = "Descargado:OK", CFDIType = 0, Cancelled = false, Downloaded = true, Imported = true });
            Db.Insert("SATProcessCFDI", new { SessionId = Id, UUID = "U2", URL = "Descargado:No tiene XML", CFDIType = 1, Cancelled = true, Downloaded = false, Imported = false });

            // ANRS <ProcessId>, as the SAT screens start it.
            Tuple<string, DataTable> Shown = ShownTable("ANRS", Id.ToString());

            Assert.Equal(string.Format("Resultado del proceso {0} del 01/03/2024 al 31/03/2024: 2 emitidos, 1 recibidos, 1 cancelados, 2 descargados, 1 importados Terminado", Id), Shown.Item1);
            Assert.Equal(new[] { "U1 Emitido Descargado:OK", "U2 Recibido Descargado:No tiene XML" },
                         Shown.Item2.Rows.Cast<DataRow>().Select(x => x["UUID"] + " " + x["Tipo"] + " " + x["Estado"]));
        }

        [Fact]
        public void TheCancelledChecksFiguresAreShownOneARow()
        {
            // ANRC <statistics>, as xANC240010 hands them on: '*' between figures, '_' for a space.
            Tuple<string, DataTable> Shown = ShownTable("ANRC", "01/03/2024*31/03/2024*10:00_a.m.*10:05_a.m.*3*1*2");

            Assert.Equal("Comprobantes Cancelados SAT", Shown.Item1);
            Assert.Equal(new[] { "Fecha inicial 01/03/2024", "Fecha final 31/03/2024", "Inicio 10:00 a.m.", "Fin 10:05 a.m.", "Cancelados 3", "Emitidos cancelados 1", "Recibidos cancelados 2" },
                         Shown.Item2.Rows.Cast<DataRow>().Select(x => x["Concepto"] + " " + x["Valor"]));
        }
    }
}
