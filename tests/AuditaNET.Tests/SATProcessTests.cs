using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AuditaNET.Classes;
using AuditaNET.Forms.SATProcess;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess;
using Xunit;

namespace AuditaNET.Tests
{
    public class SATProcessTests
    {
        static Tuple<DateTime, DateTime>[] Ranks()
        {
            return CLS_SATProcess.AllRanks.Rows.Cast<DataRow>().Select(x => Tuple.Create((DateTime)x["InitialDate"], (DateTime)x["FinalDate"])).ToArray();
        }

        static void Configure(int IntervalDays, int PartDay1, int PartDay2)
        {
            CLS_SATProcess.AllRanks = null;
            CLS_SATProcess.MonthsOfReceived = null;
            CLS_SATProcess.GeneralConfig = new CLS_GeneralConfig_Info { IntervalDays = IntervalDays, PartDay1 = PartDay1, PartDay2 = PartDay2, TryMonth = true };
        }

        [Fact]
        public void IssuedRangesAreBlocksOfTheIntervalCountedBackFromTheEndOrPartsOfEachDay()
        {
            Configure(7, 1, 1);
            CLS_SATProcess.SetInitialsRanksInvoice(new DateTime(2024, 1, 1), new DateTime(2024, 1, 20, 23, 59, 59), CLS_SATProcess.CFDIType.Invoice);
            // The last row is searched first, so the earliest block comes last.
            Assert.Equal(new[] {
                Tuple.Create(new DateTime(2024, 1, 14), new DateTime(2024, 1, 20, 23, 59, 59)),
                Tuple.Create(new DateTime(2024, 1, 7), new DateTime(2024, 1, 13, 23, 59, 59)),
                Tuple.Create(new DateTime(2024, 1, 1), new DateTime(2024, 1, 6, 23, 59, 59)) }, Ranks());

            Configure(31, 4, 1);
            CLS_SATProcess.SetInitialsRanksInvoice(new DateTime(2024, 1, 1), new DateTime(2024, 1, 2, 23, 59, 59), CLS_SATProcess.CFDIType.Invoice);
            var Parts = Ranks();
            Assert.Equal(8, Parts.Length);
            Assert.Equal(Tuple.Create(new DateTime(2024, 1, 2, 18, 0, 0), new DateTime(2024, 1, 2, 23, 59, 59)), Parts.First());
            Assert.Equal(Tuple.Create(new DateTime(2024, 1, 1), new DateTime(2024, 1, 1, 5, 59, 59)), Parts.Last());
        }

        [Fact]
        public void ReceivedRangesAreOneDayEachWithTheWholeMonthsOfThePeriodOrPartsOfEachDay()
        {
            Configure(31, 1, 1);
            CLS_SATProcess.SetInitialsRanksReceived(new DateTime(2023, 1, 15), new DateTime(2023, 3, 31, 23, 59, 59), CLS_SATProcess.CFDIType.Received);
            var Days = Ranks();
            Assert.Equal(76, Days.Length);
            Assert.Equal(Tuple.Create(new DateTime(2023, 1, 15), new DateTime(2023, 1, 15, 23, 59, 59)), Days.Last());
            Assert.Equal(Tuple.Create(new DateTime(2023, 3, 31), new DateTime(2023, 3, 31, 23, 59, 59)), Days.First());
            // January is not covered whole, so only February and March get a whole-month attempt.
            Assert.Equal(new[] { new DateTime(2023, 2, 1), new DateTime(2023, 3, 1) }, CLS_SATProcess.MonthsOfReceived.Rows.Cast<DataRow>().Select(x => (DateTime)x["StartMonth"]));
            Assert.Equal(new DateTime(2023, 2, 28, 23, 59, 59), (DateTime)CLS_SATProcess.MonthsOfReceived.Rows[0]["EndMonth"]);

            Configure(31, 1, 48);
            CLS_SATProcess.SetInitialsRanksReceived(new DateTime(2023, 1, 10), new DateTime(2023, 1, 10, 23, 59, 59), CLS_SATProcess.CFDIType.Received);
            Assert.Equal(48, Ranks().Length);
            Assert.Equal(Tuple.Create(new DateTime(2023, 1, 10), new DateTime(2023, 1, 10, 0, 29, 59)), Ranks().Last());
            Assert.Equal(0, CLS_SATProcess.MonthsOfReceived.Rows.Count);
        }

        [Fact]
        public void TheThreadsReceivedRangesStopAtTheEndDateAfterCrossingMonthEnds()
        {
            CLS_SATThread Search = new CLS_SATThread { GeneralConfig = new CLS_GeneralConfig_Info { PartDay2 = 1, TryMonth = true } };
            typeof(CLS_SATThread).GetMethod("SetInitialsRanksReceived", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Search, new object[] { new DateTime(2023, 1, 15), new DateTime(2023, 3, 29, 23, 59, 59), CLS_SATThread.CFDIType.Received });
            DataTable Days = (DataTable)typeof(CLS_SATThread).GetProperty("AllRanks", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Search);
            // One range a day, Jan 15 to Mar 29; the first row is the latest day.
            Assert.Equal(74, Days.Rows.Count);
            Assert.Equal(new DateTime(2023, 3, 29, 23, 59, 59), (DateTime)Days.Rows[0]["FinalDate"]);
        }

        [Fact]
        public void ComplementComboMapsTextsToPortalValuesWithNoAplicaFirst()
        {
            TestProjects.SelectNew();
            new CLS_SATProcess_BAL().CreateTablesSATProcess();
            Db.Insert("ComplementosSAT", new { Descripcion = "Nómina 1.2", Valor = "137438953472" });

            using (ComboBoxEdit Combo = new ComboBoxEdit())
            {
                CLS_SATProcess.VerifyComplementsTable(Combo);

                Assert.Equal(new object[] { "NO APLICA", "Nómina 1.2" }, Combo.Properties.Items.ToArray());
                Assert.Equal("0", CLS_SATProcess.GetValueFromCombo(Combo, "NO APLICA"));
                Assert.Equal("137438953472", CLS_SATProcess.GetValueFromCombo(Combo, "Nómina 1.2"));
                Assert.Equal("-1", CLS_SATProcess.GetValueFromCombo(Combo, ""));
                Assert.Equal("Nómina 1.2", CLS_SATProcess.GetTextFromCombo(Combo, "137438953472"));
            }
        }

        [Fact]
        public void AJobRowIsStoredWithItsFlagsClearedAndItsTotalsFollowTheCFDIsFound()
        {
            TestProjects.SelectNew();
            Assert.Equal(4, new CLS_SATProcess_BAL().CreateTablesSATProcess());
            Assert.Equal(0, new CLS_SATProcess_BAL().CreateTablesSATProcess());

            CLS_SATProcess_Info Job = new CLS_SATProcess_Info { SaveInvoice = true, InitialDate = new DateTime(2024, 3, 1), FinalDate = new DateTime(2024, 3, 31, 23, 59, 59),
                                                                StartOn = DateTime.Now, EndOn = DateTime.Now, Complement = "", ProcessUser = "AB", KeepFiles = true, RetryImport = 1 };
            Job.Id = CLS_SATProcess_DAL.InsertProcess(Job);
            Assert.True(Job.Id > 0);
            DataRow Row = SqlHelperRow("SELECT * FROM SATProcess WHERE ProcessId = @Id", Job.Id);
            Assert.True(Convert.ToBoolean(Row["SaveInvoice"]) && Convert.ToBoolean(Row["KeepFiles"]) && !Convert.ToBoolean(Row["SaveReceived"]));
            Assert.False(Convert.ToBoolean(Row["SearchFinished"]) || Convert.ToBoolean(Row["DownloadFinished"]) || CLS_SATProcess_DAL.IsImportFinished(Job.Id));

            CLS_SATProcess_DAL.SetFinishSearchToProcces(Job.Id, "Proceso detenido por el usuario");
            CLS_SATProcess_DAL.SetStatusImport(1, Job.Id, true);
            Assert.True(Convert.ToBoolean(SqlHelperRow("SELECT SearchFinished FROM SATProcess WHERE ProcessId = @Id", Job.Id)[0]));
            Assert.True(CLS_SATProcess_DAL.IsImportReceivedFinished(Job.Id));
            Assert.False(CLS_SATProcess_DAL.IsImportFinished(Job.Id));

            CLS_ResultSATProcess_BAL.SaveFomSATProcess(Job);
            CLS_SATProcess.VerifySATProcessCFDIColumns();
            CLS_SATProcess.SATProcessCFDI.Rows.Add("UUID-1", "https://portal/1", 0, "AAA010101AAA", "A", "BBB010101BBB", "B", DateTime.Now, DateTime.Now, 10m, "I", "Vigente", false, DBNull.Value, "");
            CLS_SATProcess.SATProcessCFDI.Rows.Add("UUID-2", "", 0, "AAA010101AAA", "A", "CCC010101CCC", "C", DateTime.Now, DateTime.Now, 5m, "I", "Cancelado", true, DateTime.Now, "");
            Assert.Equal(2, CLS_SATProcess_DAL.InsertCFDIs(Job.Id, CLS_SATProcess.SATProcessCFDI));
            Assert.Equal(0, CLS_SATProcess_DAL.InsertCFDIs(Job.Id, CLS_SATProcess.SATProcessCFDI));
            Db.Scalar("UPDATE SATProcessCFDI SET Downloaded = 1 WHERE UUID = 'UUID-1'");
            Assert.True(CLS_SATProcess_DAL.CanRetryProcess(Job.Id));

            CLS_ResultSATProcess_BAL.UpdateAmounts(Job.Id);
            DataRow Result = SqlHelperRow("SELECT * FROM ResultSATProcess WHERE ProcessId = @Id", Job.Id);
            Assert.Equal(new[] { 2, 0, 1, 1, 0 }, new[] { "FoundInvoices", "FoundReceived", "FoundCancelled", "Downloaded", "Imported" }.Select(x => Convert.ToInt32(Result[x])));
        }

        [Fact]
        public void StartingADownloadStoresTheJobAndShowsItsProgress()
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            Db.Insert("Compania", new { Rfc = "AAA010101AAA", RazonSocial = "Empresa de prueba" });
            Db.Insert("GeneralConfig", new { ContrasenaSAT = "clave", AutoImmportClient = true, AutoImmportSupplier = false, AutoImmportTrabajador = false, AutoImmportProduct = false,
                                             AutoImportSupplierProduct = false, AutoImportTrabajadorProduct = false, IntervalDays = 31, TryMonth = true, PartDay1 = 1, PartDay2 = 1,
                                             FolderFacturasEmitidas = "Emitidas", FolderFacturasRecibidas = "Recibidas" });
            // The portal login cannot run here, so the screen is opened in resume mode (no login) and
            // then started as a new search.
            CLS_SATProcess.CurrentSettings = new CLS_SATProcess_Info { SaveInvoice = true, ImportClients = true, InitialDate = new DateTime(2024, 3, 1), FinalDate = new DateTime(2024, 3, 31), Complement = "" };
            using (xANC210015 Screen = new xANC210015 { RetryProcess = true })
            {
                Screen.Show();
                Screen.RetryProcess = false;
                ((BarButtonItem)typeof(xANC210015).GetField("StartBarButtonItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Screen)).PerformClick();

                int Id = CLS_SATProcess.CurrentSettings.Id;
                Assert.True(Id > 0);
                Assert.Equal(CLS_SATProcess.SATStep.GoToSelectCFDIType, CLS_SATProcess.CurrentStep);
                Assert.Equal(new DateTime(2024, 3, 31, 23, 59, 59), (DateTime)Db.Scalar("SELECT FinalDate FROM SATProcess WHERE ProcessId = @Id", new SqlParameter("@Id", Id)));
                Assert.True(Convert.ToBoolean(Db.Scalar("SELECT ImportClients FROM SATProcess WHERE ProcessId = @Id", new SqlParameter("@Id", Id))));
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM ResultSATProcess WHERE ProcessId = @Id", new SqlParameter("@Id", Id))));
                Assert.Contains(Screen.SATProgress, Screen.Controls.Find("ProgressPanelControl", true)[0].Controls.Cast<System.Windows.Forms.Control>());
                Assert.True(CLS_SATProcess.CanFindCFDIType());
                Assert.Equal(CLS_SATProcess.CFDIType.Invoice, CLS_SATProcess.GetNextType());
                CLS_SATProcess.CurrentStep = CLS_SATProcess.SATStep.Quiet;
            }
        }

        [Fact]
        public void WithoutAGeneralConfigurationTheScreenSaysSoAndCloses()
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            Db.Insert("Compania", new { Rfc = "AAA010101AAA", RazonSocial = "Empresa de prueba" });
            string Shown = null;
            // The screen's message is modal: a timer of the same thread reads it and closes it.
            using (System.Windows.Forms.Timer Closer = new System.Windows.Forms.Timer { Interval = 200 })
            using (xANC210016 Screen = new xANC210016())
            {
                Closer.Tick += (s, e) =>
                {
                    foreach (Form Box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
                    {
                        Shown = (string)Box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Box);
                        Box.Close();
                    }
                };
                Closer.Start();
                Screen.Show();
                Assert.Equal("Falta guardar la configuración general", Shown);
                Assert.False(Screen.Visible);
            }
        }

        static DataRow SqlHelperRow(string Query, int Id)
        {
            return LORVAVEX.PROCNASA.DataAccess.SqlHelper.ExecuteDatatable(Query, LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString, new SqlParameter("@Id", Id)).Rows[0];
        }
    }
}
