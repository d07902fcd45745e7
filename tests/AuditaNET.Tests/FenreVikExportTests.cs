using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AuditaNET.Forms.FenreVik;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using Oracle.ManagedDataAccess.Client;
using Xunit;

namespace AuditaNET.Tests
{
    public class FenreVikExportTests
    {
        [Fact]
        public void ConnectionsAreAddedChangedListedByModeAndDeleted()
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            CLS_Conf_Import_SPBAL Conexiones = new CLS_Conf_Import_SPBAL();

            int Sencilla = Conexiones.Save(Conexion("ora1", "SRV1", false, 0));
            int Multiple = Conexiones.Save(Conexion("ora2", "SRV2", true, 7));
            Assert.Equal(new[] { "ora1" }, Servidores(Conexiones.GetEntityObjectListCancelados(0)));
            DataTable Todas = Conexiones.GetEntityObjectListCancelados(1);
            Assert.Equal(new[] { "ora1", "ora2" }, Servidores(Todas));
            Assert.Equal("True", Todas.Rows[1]["MultiEmpresa"].ToString());
            Assert.Equal(7, Convert.ToInt32(Todas.Rows[1]["Id_Proyecto"]));

            CLS_Conf_Import_SPInfo Cambio = Conexion("ora1b", "SRV1", false, 0);
            Cambio.Id = Sencilla;
            Conexiones.Save(Cambio);
            Conexiones.Delete(Multiple);
            Assert.Equal(new[] { "ora1b" }, Servidores(Conexiones.GetEntityObjectListCancelados(1)));

            // A row checked before Agregar reloads the list is no longer selected, so no action runs on it.
            LORVAVEX.PROCNASA.GLOBAL.gUsuario.Login = "LORVAVEX";
            Db.Insert("Compania", new { Rfc = "EMP010101AAA", RazonSocial = "Empresa" });
            using (xANC540010 Screen = new xANC540010())
            using (Timer Closer = new Timer { Interval = 100 })
            {
                Screen.Show();
                Field<LORVAVEX.MINETRA.WinForms.Common.GridCheckMarksSelection>(Screen, "TempGridCheckMarkSelection").SelectRow(0, true);
                Closer.Tick += (s, e) => Application.OpenForms.OfType<xANC550010>().ToList().ForEach(x => x.Close());
                Closer.Start();
                Field<BarButtonItem>(Screen, "AgregarbarButtonItem").PerformClick();
                Assert.Equal(0, Field<LORVAVEX.MINETRA.WinForms.Common.GridCheckMarksSelection>(Screen, "TempGridCheckMarkSelection").SelectedCount);
            }
        }

        [Fact]
        public void IniciarExportsTheCancelledInvoicesMissingFromTheOracleTable()
        {
            CLS_Conf_Import_SPInfo Conexion = SeedMarch();
            Oracle(Conexion, "CREATE TABLE CANCELADOS (FACT_UUID VARCHAR2(50) NOT NULL, FACT_FECHA_CANCELACION DATE)");
            Oracle(Conexion, "INSERT INTO CANCELADOS (FACT_UUID) VALUES ('U-2')");

            DataRow[] Resultado = Iniciar(Conexion, out List<string> Mensajes);

            Assert.Equal(new[] { "Iniciar" }, Mensajes);
            Assert.Equal(new[] { "U-1", "U-2" }, Resultado.Select(x => x["UUIDSAT"].ToString()));
            Assert.Equal(LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.CLS_gMaestraSAT_BAL.MensajeExportado, Resultado[0]["Exportado"]);
            Assert.Equal("Ya ha sido Exportado Anteriormente.", Resultado[1]["Exportado"]);
            DataTable Exportados = Oracle(Conexion, "SELECT FACT_UUID, FACT_FECHA_CANCELACION FROM CANCELADOS ORDER BY FACT_UUID");
            Assert.Equal(new[] { "U-1", "U-2" }, Exportados.Rows.Cast<DataRow>().Select(x => x["FACT_UUID"].ToString()));
            Assert.StartsWith("2024-03-05", Exportados.Rows[0]["FACT_FECHA_CANCELACION"].ToString());
        }

        [Fact]
        public void AFailedOracleExportMarksNoInvoiceAsExported()
        {
            CLS_Conf_Import_SPInfo Conexion = SeedMarch();

            DataRow[] Resultado = Iniciar(Conexion, out List<string> Mensajes);

            Assert.Equal(new[] { "Información" }, Mensajes);
            Assert.Equal(new[] { "", "" }, Resultado.Select(x => x["Exportado"].ToString()));
        }

        /// <summary>
        /// A new project with its company and cancelled invoices (two of them cancelled in March 2024
        /// by the company to customers); returns a customer connection to a new Oracle service.
        /// </summary>
        static CLS_Conf_Import_SPInfo SeedMarch()
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            Db.Insert("Compania", new { Rfc = "EMP010101AAA", RazonSocial = "Empresa" });
            Cancelada("U-1", "Clientes", "EMP010101AAA", "CLI010101BBB", new DateTime(2024, 3, 5));
            Cancelada("U-2", "Clientes", "EMP010101AAA", "CLI010101BBB", new DateTime(2024, 3, 31, 18, 0, 0));
            Cancelada("U-3", "Clientes", "EMP010101AAA", "CLI010101BBB", new DateTime(2024, 4, 1));
            Cancelada("U-4", "Proveedores", "PRO010101CCC", "EMP010101AAA", new DateTime(2024, 3, 10));
            Cancelada("U-5", "Clientes", "OTR010101DDD", "CLI010101BBB", new DateTime(2024, 3, 10));

            Environment.SetEnvironmentVariable("ORACLE_STANDIN_DATA", Path.Combine(Path.GetTempPath(), "OracleStandInTests"));
            CLS_Conf_Import_SPInfo Conexion = FenreVikExportTests.Conexion("ora1", "FV" + Guid.NewGuid().ToString("N").Substring(0, 8), false, 0);
            Conexion.Id = 1;
            return Conexion;
        }

        /// <summary>Iniciar on the export window for March 2024; returns the rows the grid shows once painted.</summary>
        static DataRow[] Iniciar(CLS_Conf_Import_SPInfo Conexion, out List<string> Mensajes)
        {
            using (xANC530010 Screen = new xANC530010 { MultiEmpresa = 0, List_dbConf = new List<CLS_Conf_Import_SPInfo> { Conexion } })
            {
                Screen.Show();
                Field<DateEdit>(Screen, "FHAINIdateEdit").EditValue = new DateTime(2024, 3, 1);
                Field<DateEdit>(Screen, "FHAFINdateEdit").EditValue = new DateTime(2024, 3, 31);
                Mensajes = Answering(() => Field<BarButtonItem>(Screen, "IniciarbarButtonItem").PerformClick());
                GridControl Grid = Field<GridControl>(Screen, "FacturasgridControl");
                // Formats every cell as painting the whole grid does, so the style handlers run on each row.
                foreach (DataGridViewRow Row in Grid.Controls.OfType<DataGridView>().Single().Rows)
                    foreach (DataGridViewCell Cell in Row.Cells)
                        Assert.NotNull(Cell.FormattedValue);
                return ((DataTable)Grid.DataSource).Rows.Cast<DataRow>().ToArray();
            }
        }

        static CLS_Conf_Import_SPInfo Conexion(string Servidor, string Servicio, bool MultiEmpresa, int Proyecto)
        {
            return new CLS_Conf_Import_SPInfo { Servidor = Servidor, Protocolo = "TCP", Puerto = "1521", Service_Name = Servicio, DataBase = "FENDB", USR = "fv", Password = "fv",
                                                Origen = "CLIENTE", TablaCancelaciones = "CANCELADOS", MultiEmpresa = MultiEmpresa, LicenciaM = "", Id_Proyecto = Proyecto };
        }

        static string[] Servidores(DataTable Table) => Table.Rows.Cast<DataRow>().Select(x => x["Servidor"].ToString()).ToArray();

        static void Cancelada(string Uuid, string Origen, string Emisor, string Receptor, DateTime Fecha)
        {
            Db.Insert("gMaestraSAT", new { UUID = Uuid, RfcEmisor = Emisor, RfcReceptor = Receptor, Monto = 116m, EfectoComprobante = "I", Estatus = "Cancelado", FechaCancelacion = Fecha, Origen });
        }

        static DataTable Oracle(CLS_Conf_Import_SPInfo Conexion, string Sql)
        {
            string Cadena = string.Format("Data Source=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1}))(CONNECT_DATA=(SERVICE_NAME={2})));User Id=fv;Password=fv;",
                                          Conexion.Servidor, Conexion.Puerto, Conexion.Service_Name);
            DataTable Table = new DataTable();
            using (OracleConnection Connection = new OracleConnection(Cadena))
            {
                Connection.Open();
                using (OracleDataAdapter Adapter = new OracleDataAdapter(new OracleCommand(Sql, Connection)))
                    Adapter.Fill(Table);
            }
            return Table;
        }

        static T Field<T>(object Screen, string Name) => (T)Screen.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Screen);

        /// <summary>Runs the action, closing every message box it shows; returns their captions.</summary>
        static List<string> Answering(Action Run)
        {
            List<string> Captions = new List<string>();
            using (Timer Closer = new Timer { Interval = 100 })
            {
                Closer.Tick += (s, e) =>
                {
                    foreach (Form Box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
                    {
                        Captions.Add(Box.Text);
                        Box.Close();
                    }
                };
                Closer.Start();
                Run();
            }
            return Captions;
        }
    }
}
