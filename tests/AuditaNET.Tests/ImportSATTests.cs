using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AuditaNET.Classes;
using AuditaNET.Forms;
using AuditaNET.Forms.SATProcess;
using DevExpress.XtraSplashScreen;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess;
using Xunit;

namespace AuditaNET.Tests
{
    public class ImportSATTests
    {
        const string Company = "EMP010101AAA", Supplier = "PRO010101AAA";

        //estado de una corrida de CLS_ImportSAT como la deja xANC500010, con la lista del portal dada (UUID, emisor, estado, total)
        static void Run(string Folder, params string[][] Listed)
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            CLS_ImportSAT.timer1 = new Timer();
            CLS_ImportSAT.timer2 = new Timer();
            CLS_ImportSAT.splashScreenManager1 = new SplashScreenManager(null, typeof(AuditaNETDorvitec.WaitForm1), false, false);
            CLS_ImportSAT.generalConfig = new CLS_GeneralConfig_Info { FolderFacturasEmitidas = Folder, FolderFacturasRecibidas = Folder };
            CLS_ImportSAT.CompanyInfo = new CLS_CompaniaInfo { Rfc = Company };
            CLS_ImportSAT.RFC = Company;
            DataTable Table = new DataTable();
            foreach (string Column in new[] { "UUID", "RFC Emisor", "Razón Social Emisor", "RFC Receptor", "Razón Social Receptor", "Fecha de Emisión", "Fecha de Timbrado", "Total", "Tipo Comprobante", "Estado" })
                Table.Columns.Add(Column);
            foreach (string[] Cfdi in Listed)
                Table.Rows.Add(Cfdi[0], Cfdi[1], "Emisor", Cfdi[1] == Company ? Supplier : Company, "Receptor", "2024-03-05T10:00:00", "2024-03-05T10:01:00", Cfdi[3], "Ingreso", Cfdi[2]);
            CLS_ImportSAT.TablaResultados = Table;
        }

        static object[] Result(string UUID)
        {
            DataRow Row = CLS_ImportSAT.TablaResultados.Select(string.Format("UUID = '{0}'", UUID))[0];
            return new[] { Row["Importado"], Row["Resultado"] };
        }

        [Fact]
        public void ImportOfTheJobFolderSavesTheInvoicesLogsTheBrokenOneByItsNameClosesTheJobAndTheSupplierScreenAddsTheCheckedNewSupplier()
        {
            string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            Db.Insert("Compania", new { Rfc = Company, RazonSocial = "Empresa" });
            Db.Insert("GeneralConfig", new { AutoImmportClient = false, AutoImmportSupplier = false, AutoImmportTrabajador = false, AutoImmportProduct = false, AutoImportSupplierProduct = false,
                                             AutoImportTrabajadorProduct = false, IntervalDays = 31, TryMonth = false, PartDay1 = 1, PartDay2 = 1, FolderFacturasEmitidas = Folder, FolderFacturasRecibidas = Folder });
            //el trabajo como lo guarda Iniciar, con lo que la búsqueda encontró y ANBD descargó en <carpeta>/<ProcessId>
            CLS_SATProcess.CurrentSettings = new CLS_SATProcess_Info { SaveReceived = true, InitialDate = new DateTime(2024, 3, 1), FinalDate = new DateTime(2024, 3, 31), StartOn = DateTime.Now, EndOn = DateTime.Now, Complement = "", ProcessUser = "", Comments = "" };
            int Id = CLS_SATProcess.CurrentSettings.Id = CLS_SATProcess_DAL.InsertProcess(CLS_SATProcess.CurrentSettings);
            CLS_ResultSATProcess_BAL.SaveFomSATProcess(CLS_SATProcess.CurrentSettings);
            string JobFolder = Path.Combine(Folder, Id.ToString());
            Directory.CreateDirectory(JobFolder);
            File.WriteAllText(Path.Combine(Folder, "otro-archivo.xml"), "<otro/>");
            foreach (string UUID in new[] { "U1", "U2", "BAD" })
                Db.Insert("SATProcessCFDI", new { SessionId = Id, UUID, URL = "Descargado:OK", CFDIType = 1, RFCEmisor = Supplier, NombreEmisor = "Emisor", RFCReceptor = Company, NombreReceptor = "Receptor",
                                                  FechaEmision = new DateTime(2024, 3, 5, 10, 0, 0), FechaCertificacion = new DateTime(2024, 3, 5, 10, 1, 0), Total = 116m, EfectoComprobante = "Ingreso",
                                                  Estatus = "Vigente", Cancelled = false, Downloaded = true, Imported = false });
            foreach (string UUID in new[] { "U1", "U2" })
                File.WriteAllText(Path.Combine(JobFolder, UUID + ".xml"),
                    "<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\" xmlns:tfd=\"http://www.sat.gob.mx/TimbreFiscalDigital\" Version=\"3.3\" Fecha=\"2024-03-05T10:00:00\" " +
                    "SubTotal=\"100\" Total=\"116\" Moneda=\"MXN\" TipoDeComprobante=\"I\"><cfdi:Emisor Rfc=\"" + Supplier + "\" Nombre=\"Proveedor Nuevo\"/><cfdi:Receptor Rfc=\"" + Company + "\" Nombre=\"Empresa\"/>" +
                    "<cfdi:Conceptos><cfdi:Concepto ClaveProdServ=\"01010101\" NoIdentificacion=\"P1\" Cantidad=\"1\" ClaveUnidad=\"H87\" Descripcion=\"Pieza\" ValorUnitario=\"100\" Importe=\"100\"/></cfdi:Conceptos>" +
                    "<cfdi:Complemento><tfd:TimbreFiscalDigital UUID=\"" + UUID + "\" FechaTimbrado=\"2024-03-05T10:01:00\"/></cfdi:Complemento></cfdi:Comprobante>");
            File.WriteAllText(Path.Combine(JobFolder, "BAD.xml"), "<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\" Version=\"3.3\"><cfdi:Emisor");

            int Added = 0;
            //las ventanas modales de la importación: el resumen se cierra y en la de proveedores se marca y agrega el nuevo
            using (Timer Closer = new Timer { Interval = 200 })
            using (xANC500010 Screen = new xANC500010())
            {
                Closer.Tick += (s, e) =>
                {
                    foreach (Form Shown in Application.OpenForms.Cast<Form>().Where(x => x is xANR120010 || x is xANC180010 || x.GetType().Name == "MessageBoxForm").ToList())
                    {
                        if (Shown is xANC180010)
                        {
                            ((xANC180010)Shown).Selection.SelectRow(0, true);
                            Added = ((xANC180010)Shown).Agregar();
                        }
                        Shown.Close();
                    }
                };
                Closer.Start();
                Screen.Show();
                typeof(xANC500010).GetMethod("Import", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Screen, new object[] { CLS_SATProcess.CFDIType.Received });
            }

            Assert.Equal(new object[] { true, " - OK" }, Result("U1"));
            Assert.Equal(new object[] { true, " - OK" }, Result("U2"));
            Assert.Equal(false, Result("BAD")[0]);
            Assert.StartsWith("ImportComprobante:", Result("BAD")[1].ToString());
            Assert.StartsWith("ImportComprobante:", Db.Scalar("SELECT Message FROM Bitacora WHERE FileName = 'BAD.xml'").ToString());
            Assert.Equal("", Db.Scalar("SELECT ISNULL(XML, '') FROM Bitacora WHERE FileName = 'BAD.xml'"));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM Bitacora WHERE FileName <> 'BAD.xml' AND Message <> ''")));
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM gMaestraSAT WHERE Origen = 'Proveedores'")));
            Assert.Empty(Directory.GetFiles(JobFolder));
            Assert.True(File.Exists(Path.Combine(Folder, "otro-archivo.xml")));
            Assert.True(Convert.ToBoolean(Db.Scalar("SELECT ImportReceivedFinished FROM SATProcess WHERE ProcessId = @Id", new SqlParameter("@Id", Id))));
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT Imported FROM ResultSATProcess WHERE ProcessId = @Id", new SqlParameter("@Id", Id))));
            Assert.Equal(1, Added);
            Assert.Equal("Proveedor Nuevo", Db.Scalar("SELECT Nombre FROM eClient WHERE RFC = @p0 AND Tipo = 'Proveedor'", new SqlParameter("@p0", Supplier)));
        }

        [Fact]
        public void ImportFaltantesFlagsAStoredInvoiceCancelledAndSavesAMissingOneFromThePortalColumns()
        {
            Run(Path.GetTempPath(), new[] { "E1", Supplier, "Cancelado", "$116.00" }, new[] { "M1", Company, "Cancelado", "$1,234.50" });
            Db.Insert("gMaestraSAT", new { UUID = "E1", RfcEmisor = Supplier, Estatus = "Vigente", Origen = "Proveedores" });

            CLS_ImportSAT.importFaltantes(CLS_ImportSAT.TablaResultados.Select());

            Assert.Equal("Cancelado", Db.Scalar("SELECT Estatus FROM gMaestraSAT WHERE UUID = 'E1'"));
            Assert.Equal(true, CLS_ImportSAT.TablaResultados.Rows[0]["Importado"]);
            Assert.Equal(new object[] { true, "OK" }, Result("M1"));
            DataRow Saved = SqlHelperRow("SELECT RfcReceptor, Monto, Estatus, Origen, Mes, Año FROM gMaestraSAT WHERE UUID = 'M1'");
            Assert.Equal(new object[] { Supplier, 1234.5m, "Cancelado", "Clientes", "Marzo", "2024" }, Saved.ItemArray);
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM Agrupaciones WHERE Nombre = 'Sin Clasificar' AND Origen = 'Clientes' AND TipoDeComprobante = 'INGRESO'")));
        }

        static DataRow SqlHelperRow(string Query)
        {
            return LORVAVEX.PROCNASA.DataAccess.SqlHelper.ExecuteDatatable(Query, LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString).Rows[0];
        }
    }
}
