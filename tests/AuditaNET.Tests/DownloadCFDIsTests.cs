using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using AuditaNETDorvitec.Classes;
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
      // Issued and received good files, a received invalid one, a received cancelled one without XML.
      var Rows = new[] { new { UUID = "U1", URL = "good.xml", CFDIType = 0, Cancelled = false }, new { UUID = "U2", URL = "good.xml", CFDIType = 1, Cancelled = false },
                         new { UUID = "U3", URL = "bad.xml", CFDIType = 1, Cancelled = false }, new { UUID = "U4", URL = "", CFDIType = 1, Cancelled = true } };
      foreach (var Row in Rows)
        Db.Insert("SATProcessCFDI", new { SessionId = Id, Row.UUID, URL = Row.URL.Length > 0 ? "http://127.0.0.1:14385/" + Row.URL : "", Row.CFDIType, Row.Cancelled, Downloaded = false, Imported = false });

      using (new SatPortalStandIn(14385, Portal, "ASP.NET_SessionId=abc"))
        // ANBD <ProcessId>, as CLS_SATProcess.LaunchDownload starts it.
        new CLS_MenuOptions("ANBD") { ParameterList = new List<string> { Id.ToString() } }.PerformOption();

      DataTable Result = SqlHelper.ExecuteDatatable("SELECT UUID, URL, Downloaded FROM SATProcessCFDI ORDER BY UUID", CONFIG.SystemConnectionString);
      Assert.Equal(new[] { "Descargado:OK True", "Descargado:OK True", "Descargado:Error en el portal del SAT False", "Descargado:No tiene XML False" },
                   Result.Rows.Cast<DataRow>().Select(x => x["URL"] + " " + Convert.ToBoolean(x["Downloaded"])));
      Assert.True(File.Exists(Path.Combine(Folder, "E", Id.ToString(), "U1.xml")) && File.Exists(Path.Combine(Folder, "R", Id.ToString(), "U2.xml")));
      Assert.True(Convert.ToBoolean(Db.Scalar("SELECT DownloadFinished FROM SATProcess")));
    }
  }
}
