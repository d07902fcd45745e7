/*
 * Drains the downloaded CFDI records of one import session in batches, saves each one's XML to the
 * database, and sets each file aside or removes it. Each batch's UUIDs become file paths in the
 * emitted or received folder. Each file is parsed as version 3.3 or 3.2 and saved with its taxes,
 * payment, foreign-trade and payroll data, once per payment or payroll entry. A finally block per
 * file moves failed files to an error folder and deletes successful ones, then records the file's
 * status and a log entry. The loop reads the session's search and download flags after every batch
 * and ends only when both are finished and a batch comes back empty. Progress lives in class
 * members (ContFilesProcessed, UUIDActivo, ErrorMssg, UtilImport), and reaching MaxFilesForProcess
 * relaunches the import and leaves through an exception that the outer finally recognises.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.IO;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.Complementos.Pagos;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.Complementos.ComercioExterior;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess;
using cfdv3_2 = LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_2;
using cfdv3_3 = LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_3;

namespace AuditaNET.Classes
{
    partial class CLS_ImportarCFDISAT
    {
        /// <summary>
        /// CFDIType picks both the folder the XML files are read from and which import is
        /// relaunched when the session cap is reached. Errors do not escape; they end up in
        /// ErrorMssg and the session's process record.
        /// </summary>
        void ImportXMLSAT_Overwrite(CLS_SATProcess.CFDIType CFDIType)
        {
            try
            {
                #region Referencias y Variables.
                // The license flag is a plain substring test on the serial, and it is handed to
                // the data objects below before any of them is used.
                bool IsMISATIX = GLOBAL.CONFIG.LicenseSerial.Contains("PACC-AR00-0000-000"); //-- Es licencia MISATIX!

                CLS_AddendaNumOrden_Info AddendanumOrden = new CLS_AddendaNumOrden_Info();
                CLS_ValesDeDespensa_Info ComplementoValesDespensa = new CLS_ValesDeDespensa_Info();

                string TiendaGas = string.Empty;
                var BitacoraBal = new CLS_Bitacora_BAL { ConnectionString = GLOBAL.CONFIG.CONN_STRING_BOOK };
                var ioSATProcessDAG = new CLS_SATProcess_DAL { IsMISATIX = IsMISATIX };
                var BitacoraInfo = new CLS_BitacoraInfo();
                var ComprobanteInfo = new CLS_gMaestraInfo();

                var gMaestraBAL = new CLS_gMaestraSAT_BAL();
                // The flag must be set here, before GetVersionComprobante and
                // InicializarBooksAdicionales use this object.
                gMaestraBAL.SetIsMisatix(IsMISATIX);

                var gMaestraSATDAL = new CLS_gMaestraSAT_DAL();
                var CompaniaBAL = new CLS_CompaniaBAL();
                var CompaniaObj = CompaniaBAL.GetCompaniaInfo();

                // Reassigns the class-level configuration, which the folder paths below and every
                // per-file CLS_IoXML_BAL read.
                ConfGeneralInfo = ConfGeneralBAL.GetGeneralConfigInfo();
                List<CLS_AgrupacionesInfo> Agrupaciones = new CLS_AgrupacionesBAL().GetAgreupacionesDefault();
                List<CLS_CompConInfo> ComplementosConceptos = new CLS_ComConBAL().GetEntityObjects();

                // A folder left at its default relative value is rooted under the application's
                // startup folder, and any other value is used as given. Either way the session id
                // becomes a subfolder. For example, with the default and session 42 this gives
                // "<StartupPath>\\Importacion xml\\FacturasEmitidas\\42\\". File names are later
                // joined to this path with no separator of their own.
                string FacturasEmitidasDir = ConfGeneralInfo.FolderFacturasEmitidas == "Importacion xml\\FacturasEmitidas" ? string.Format("{0}\\{1}\\{2}\\", Application.StartupPath, ConfGeneralInfo.FolderFacturasEmitidas, SesionId) : string.Format("{0}\\{1}\\", ConfGeneralInfo.FolderFacturasEmitidas, SesionId);
                string FacturasRecibidasDir = ConfGeneralInfo.FolderFacturasRecibidas == "Importacion xml\\FacturasRecibidas" ? string.Format("{0}\\{1}\\{2}\\", Application.StartupPath, ConfGeneralInfo.FolderFacturasRecibidas, SesionId) : string.Format("{0}\\{1}\\", ConfGeneralInfo.FolderFacturasRecibidas, SesionId);
                // Both retention folders go into members of the class rather than locals, and this
                // method does not read them.
                RetencionesEmitidasDir = ConfGeneralInfo.FolderRetencionesEmitidas == "Importacion xml\\RetencionesEmitidas" ? string.Format("{0}\\{1}\\{2}\\", Application.StartupPath, ConfGeneralInfo.FolderRetencionesEmitidas, SesionId) : string.Format("{0}\\{1}", ConfGeneralInfo.FolderRetencionesEmitidas, SesionId);
                RetencionesRecibidasDir = ConfGeneralInfo.FolderRetencionesRecibidas == "Importacion xml\\RetencionesRecibidas" ? string.Format("{0}\\{1}\\{2}\\", Application.StartupPath, ConfGeneralInfo.FolderRetencionesRecibidas, SesionId) : string.Format("{0}\\{1}\\", ConfGeneralInfo.FolderRetencionesRecibidas, SesionId);

                var oFacturasEmitidasDir = new DirectoryInfo(FacturasEmitidasDir);
                var oFacturasRecibidasDir = new DirectoryInfo(FacturasRecibidasDir);
                // Invoice reads the emitted folder, and every other type reads the received
                // folder.
                var oDirEmitidasRecibidas = CFDIType == CLS_SATProcess.CFDIType.Invoice ? oFacturasEmitidasDir : oFacturasRecibidasDir;

                var SessionTable = CargarStatusProcesos();
                // Expects the session status table to hold at least one row. An empty table throws
                // here, and the outer catch records it.
                DataRow dr = SessionTable.Rows[0];

                AutoImmportClient = Convert.ToBoolean(dr["ImportClients"]);
                AutoImmportSupplier = Convert.ToBoolean(dr["ImportSuppliers"]);
                AutoImmportTrabajador = Convert.ToBoolean(dr["ImportEmployes"]);
                AutoImmportProduct = Convert.ToBoolean(dr["ImportProducts"]);
                AutoImportSupplierProduct = Convert.ToBoolean(dr["ImportSuplierProduct"]);
                AutoImportTrabajadorProduct = Convert.ToBoolean(dr["ImportEmployesProduct"]);
                // These two finish flags drive the batch loop and are read again after every
                // batch.
                TerminoDescargas = Convert.ToBoolean(dr["DownloadFinished"]);
                TerminoBusqueda = Convert.ToBoolean(dr["SearchFinished"]);
                bool KeepFiles = Convert.ToBoolean(dr["KeepFiles"]);

                // Built from the same status row as the flags above. Its Import* flags decide
                // later whether a parsed XML is passed to ReadXML.
                UtilImport = new CLS_UtilImport
                {
                    CallBack = new CLS_BackgroundCallBack(),
                    CompanyInfo = CompaniaObj,
                    ImportClient = Convert.ToBoolean(dr["ImportClients"]),
                    ImportProduct = Convert.ToBoolean(dr["ImportProducts"]),
                    ImportSupplier = Convert.ToBoolean(dr["ImportSuppliers"]),
                    ImportSupplierProduct = Convert.ToBoolean(dr["ImportSuplierProduct"]),
                    ImportEmployee = Convert.ToBoolean(dr["ImportEmployes"]),
                    ImportEmployeeConcept = Convert.ToBoolean(dr["ImportEmployesProduct"])
                };
                InicializarBooksAdicionales(gMaestraBAL);

                List<string> XMLFilesFull = new List<string>();
                List<string> XMLFiles = new List<string>();
                List<string> XMLCancelado = new List<string>();
                // Cancelled entries gathered for the batch as {UUID, cancellation date}, and
                // emptied at the start of each batch.
                List<string[]> XMLFilesCancelados = new List<string[]>();

                // Starting at 1 makes the loop run at least once, even when search and download
                // are already finished at entry.
                int nRows = 1;
                #endregion

                // The loop exits only when search and download are both finished and the last
                // fetch returned no rows. For example, with both flags true, a batch of 50 rows is
                // processed and the next fetch returns 0; that batch sleeps 10 seconds, and then
                // the condition fails.
                while (TerminoBusqueda == false || TerminoDescargas == false || nRows > 0)
                {
                    List<string> lstXMLFiles = new List<string>();
                    XMLFiles = new List<string>();
                    XMLCancelado = new List<string>();
                    XMLFilesCancelados = new List<string[]>();

                    // At most MaxFilesByBulk pending records are fetched for this session and
                    // type.
                    DataTable dtCFDIs = ioSATProcessDAG.GetDownloadedCFDIs(SesionId, (int)CFDIType, MaxFilesByBulk);
                    nRows = dtCFDIs.Rows.Count;
                    if (dtCFDIs.Rows.Count > 0)
                    {
                        foreach (DataRow dr1 in dtCFDIs.Rows)
                        {
                            // The expected file is the folder's full name followed directly by
                            // "<UUID>.xml".
                            lstXMLFiles.Add(String.Format("{0}{1}.xml", oDirEmitidasRecibidas.FullName, dr1["UUID"].ToString()));

                            // A cancelled record stays in the file list and is imported like the
                            // rest. A null cancellation date is stored as an empty string.
                            if ((bool)dr1["Cancelled"])
                                XMLFilesCancelados.Add(new string[] { dr1["UUID"].ToString(), dr1["DateCancellation"] == System.DBNull.Value ? "" : dr1["DateCancellation"].ToString() });
                        }
                    }
                    foreach (var XMLPath in lstXMLFiles)
                    {
                        // Counts every attempted file, failures included, toward the per-session
                        // cap checked after the batch.
                        ContFilesProcessed++;
                        var gComprobanteErrorMessage = string.Empty;
                        // Only the missing-file case clears this, so the finally block neither
                        // moves nor deletes anything for it.
                        bool DeleteFile = true;

                        try
                        {
                            // Takes the file name without its extension, whatever the separator. For
                            // "...\\ABC.xml" this gives "ABC", which lets the log name the file
                            // even when it fails to parse. It is replaced with the parsed UUID
                            // once the XML has been read.
                            UUIDActivo = Path.GetFileNameWithoutExtension(XMLPath);
                            ComprobanteInfo = new CLS_gMaestraInfo();

                            if (!File.Exists(XMLPath))
                            {
                                // A file that was never downloaded is reported as failed, but it
                                // is not moved to the error folder.
                                DeleteFile = false;
                                throw new Exception("Por error del SAT, el archivo no se descargó.");
                            }

                            BitacoraInfo = new CLS_BitacoraInfo();
                            // A fresh instance per file, so the tax, payment and foreign-trade
                            // lists read from it after parsing come from the instance that parsed
                            // this file.
                            var ioXMLFacturaBAG = new CLS_IoXML_BAL { FacturakInfo = CompaniaObj, GralConfig = ConfGeneralInfo, AgrupacionesList = Agrupaciones, CompanyList = ComplementosConceptos };
                            // A file that fails IsValid (empty, or not .xml) is an error: it is
                            // set aside and logged like any other file that cannot be read.
                            if (ioXMLFacturaBAG.IsValid(XMLPath))
                            {
                                ComprobanteInfo = new CLS_gMaestraInfo();
                                ComprobanteInfo.XML = ioXMLFacturaBAG.ReadTextFile(XMLPath);
                                // Builds the base record from the raw text first. The
                                // version-specific builder below then fills it further.
                                CLS_gComprobanteInfo ComprobanteCofoInfo = CLS_IoXML_BAL.CreategComprobanteObject(null, ComprobanteInfo, (int)CLS_IoXML_BAL.DocumentType.Comprobante);

                                var Comprobante3_3 = new cfdv3_3.Comprobante();
                                var Comprobante3_2 = new cfdv3_2.Comprobante();

                                // Only an exact "3.3" takes the 3.3 path. Any other version
                                // string, an empty one included, is loaded with the 3.2 model.
                                string VersionComprobante = gMaestraBAL.GetVersionComprobante(ComprobanteInfo.XML);
                                if (VersionComprobante == "3.3")
                                {
                                    // The file is read a second time into the typed 3.3 model, and
                                    // ComprobanteInfo is replaced with what GetXMLInfo3_3 returns.
                                    Comprobante3_3 = cfdv3_3.Comprobante.LoadFromFile(XMLPath);
                                    ComprobanteInfo = ioXMLFacturaBAG.GetXMLInfo3_3(ComprobanteInfo, Comprobante3_3, BitacoraInfo);
                                    ioXMLFacturaBAG.SetImpuestoISH(ref ComprobanteInfo, Comprobante3_3);
                                    //--- Se añaden los impuestos locales al gComprobandoInfo.XML para poder mostrarselos al Cliente.
                                    ioXMLFacturaBAG.SetRetencionesLocales33(Comprobante3_3);
                                    ioXMLFacturaBAG.SetTrasladosLocales33(Comprobante3_3);

                                    ComprobanteCofoInfo = ioXMLFacturaBAG.CreategComprobanteObject3_3(ComprobanteCofoInfo, Comprobante3_3, XMLPath);
                                    UUIDActivo = ComprobanteInfo.uuid;

                                    if (IsMISATIX)
                                        AddendanumOrden = GetAddendanumOrden(ComprobanteInfo, AddendanumOrden);

                                    ComplementoValesDespensa = GetComplementoValesDeDespensa(ComprobanteInfo);

                                }
                                else
                                {
                                    // The 3.2 path mirrors the 3.3 one but adds only local
                                    // transfers, not local retentions.
                                    Comprobante3_2 = cfdv3_2.Comprobante.LoadFromFile(XMLPath);
                                    ComprobanteInfo = ioXMLFacturaBAG.GetXMLInfo(ComprobanteInfo, Comprobante3_2, BitacoraInfo);
                                    ioXMLFacturaBAG.SetImpuestoISH(ref ComprobanteInfo, Comprobante3_2);
                                    ioXMLFacturaBAG.SetTrasladosLocales32(Comprobante3_2);

                                    ComprobanteCofoInfo = CLS_IoXML_BAL.CreategComprobanteObject(ComprobanteCofoInfo, Comprobante3_2, XMLPath);
                                    UUIDActivo = ComprobanteInfo.uuid;

                                    if (IsMISATIX)
                                        AddendanumOrden = GetAddendanumOrden(ComprobanteInfo, AddendanumOrden);

                                    ComplementoValesDespensa = GetComplementoValesDeDespensa(ComprobanteInfo);
                                }

                                // These lists are read after parsing, so they describe this file.
                                // An empty payment list sends the file to the single-save path.
                                List<CLS_ImpuestosTrasladosInfo> cTraslados = ioXMLFacturaBAG.GetImpuestosTrasladados();
                                List<CLS_ImpuestosRetencionesInfo> cRetenciones = ioXMLFacturaBAG.GetImpuestosRetenidos();
                                List<CLS_PagoSATInfo> cPagos = ioXMLFacturaBAG.GetPagos();
                                List<CLS_ComercioExteriorSATInfo> cComercioExteriorInfo = ioXMLFacturaBAG.GetComercioExteriorList();

                                // Table names are looked up per file through gMaestraDAl, which is
                                // a member of the class, not the gMaestraSATDAL local used for
                                // saving.
                                var cTx = gMaestraDAl.GetHeaderTableName("Aud_ImpuestosTraslados");
                                var cRx = gMaestraDAl.GetHeaderTableName("Aud_ImpuestosRetenciones");

                                var cCc = gMaestraDAl.GetHeaderTableName("gComprobanteSATENC");
                                var cCd = gMaestraDAl.GetDetailTableName("gComprobanteSATENC");

                                var COMPLEMENTO_PAGO = gMaestraDAl.GetHeaderTableName("ComplementosPagosPagoSAT");
                                var COMPLEMENTO_DOCTO_RELACIONADO = gMaestraDAl.GetHeaderTableName("ComplementosPagosDoctoRelacionadoSAT");
                                var COMPLEMENTO_IMPUESTOS = gMaestraDAl.GetHeaderTableName("ComplementosPagosImpuestosSAT");
                                var COMPLEMENTO_RETENCION = gMaestraDAl.GetHeaderTableName("ComplementosPagosRetencionSAT");
                                var COMPLEMENTO_TRASLADOS = gMaestraDAl.GetHeaderTableName("ComplementosPagosTrasladoSAT");

                                var cTR = gMaestraDAl.GetHeaderTableName("gRecibosSAT");

                                var cCE = gMaestraDAl.GetHeaderTableName("ComercioExteriorSAT");
                                var cCEM = gMaestraDAl.GetHeaderTableName("ComercioExteriorMercanciaSAT");
                                var cCED = gMaestraDAl.GetHeaderTableName("MercanciaDescripcionEspecificaSAT");

                                var ImpuestoProducto = gMaestraDAl.GetHeaderTableName("Aud_ImpuestoProducto");

                                var cSat = string.Empty;
                                // Without the license flag the addenda table name stays empty.
                                if (IsMISATIX)
                                    cSat = gMaestraDAl.GetHeaderTableName("AddendaNumOrdenSAT");

                                var cValesDespensaTable = gMaestraDAl.GetHeaderTableName("ValesDeDespensaSAT");
                                var cValesDespensaDetailTable = gMaestraDAl.GetDetailTableName("ValesDeDespensaSAT");

                                CLS_ReciboSAT_BAL ioReciboBAG = new CLS_ReciboSAT_BAL();

                                // An empty 3.2 document is still passed to every save when the
                                // file is not a payroll receipt.
                                cfdv3_2.Comprobante cfdiNomina = new cfdv3_2.Comprobante();

                                //PARA NÓMINA V 1.2
                                List<CFDLib.Entities.Complementos.Nomina12.NominaEntity> lNominInfo_Nomina = new List<CFDLib.Entities.Complementos.Nomina12.NominaEntity>();

                                //PARA NÓMINA V 1.1
                                CFDLib.Entities.NominaEntity ioNominaInfo_Nomina = new CFDLib.Entities.NominaEntity();
                                List<CFDLib.Entities.NominaEntity> lNominInfo = new List<CFDLib.Entities.NominaEntity>();

                                // Payroll handling runs only when the parsed origin is exactly
                                // this text.
                                if (ComprobanteInfo.Origen == "Recibos de Nómina")
                                {
                                    #region Recibos de Nómina
                                    if (VersionComprobante == "3.3")
                                    {
                                        cfdiNomina.Complemento = new cfdv3_2.ComprobanteComplemento();
                                        // The 3.3 document is copied into the 3.2 shape that the
                                        // payroll builders take. The complement's raw nodes carry
                                        // the payroll data across.
                                        cfdiNomina.Complemento.Any = Comprobante3_3.Complemento.Any;

                                        cfdiNomina.Emisor = new cfdv3_2.ComprobanteEmisor();
                                        cfdiNomina.Emisor.rfc = Comprobante3_3.Emisor.Rfc;
                                        cfdiNomina.Emisor.nombre = Comprobante3_3.Emisor.Nombre;

                                        cfdiNomina.Receptor = new cfdv3_2.ComprobanteReceptor();
                                        cfdiNomina.Receptor.rfc = Comprobante3_3.Receptor.Rfc;
                                        cfdiNomina.Receptor.nombre = Comprobante3_3.Receptor.Nombre;
                                        // The 3.3 receiver has no address, so every address field
                                        // is set to an empty string.
                                        cfdiNomina.Receptor.Domicilio = new cfdv3_2.t_Ubicacion();
                                        cfdiNomina.Receptor.Domicilio.calle = "";
                                        cfdiNomina.Receptor.Domicilio.noExterior = "";
                                        cfdiNomina.Receptor.Domicilio.noInterior = "";
                                        cfdiNomina.Receptor.Domicilio.referencia = "";
                                        cfdiNomina.Receptor.Domicilio.colonia = "";
                                        cfdiNomina.Receptor.Domicilio.localidad = "";
                                        cfdiNomina.Receptor.Domicilio.municipio = "";
                                        cfdiNomina.Receptor.Domicilio.estado = "";
                                        cfdiNomina.Receptor.Domicilio.pais = "";
                                        cfdiNomina.Receptor.Domicilio.codigoPostal = "";

                                        cfdiNomina.serie = Comprobante3_3.Serie;
                                        cfdiNomina.folio = Comprobante3_3.Folio;
                                        cfdiNomina.Moneda = Comprobante3_3.Moneda;
                                        // Exchange rate is a string in the 3.2 model, and unit
                                        // takes the 3.3 unit key.
                                        cfdiNomina.TipoCambio = Comprobante3_3.TipoCambio.ToString();
                                        cfdiNomina.metodoDePago = Comprobante3_3.MetodoPago;
                                        cfdiNomina.condicionesDePago = Comprobante3_3.CondicionesDePago;
                                        cfdiNomina.formaDePago = Comprobante3_3.FormaPago;
                                        cfdiNomina.subTotal = Comprobante3_3.SubTotal;
                                        cfdiNomina.total = Comprobante3_3.Total;
                                        cfdiNomina.Conceptos = new List<cfdv3_2.ComprobanteConcepto>();
                                        foreach (cfdv3_3.ComprobanteConcepto c in Comprobante3_3.Conceptos)
                                        {
                                            cfdv3_2.ComprobanteConcepto concepto = new cfdv3_2.ComprobanteConcepto();
                                            concepto.cantidad = c.Cantidad;
                                            concepto.descripcion = c.Descripcion;
                                            concepto.importe = c.Importe;
                                            concepto.noIdentificacion = c.NoIdentificacion;
                                            concepto.unidad = c.ClaveUnidad;
                                            concepto.valorUnitario = c.ValorUnitario;
                                            cfdiNomina.Conceptos.Add(concepto);
                                        }
                                        // Indexing the first concept needs at least one concept.
                                        // With none, this throws and the file is logged as failed.
                                        cfdiNomina.Conceptos[0].descripcion = Comprobante3_3.Conceptos[0].Descripcion;
                                    }
                                    else
                                    {
                                        // A 3.2 receipt is used as parsed.
                                        cfdiNomina = Comprobante3_2;
                                    }

                                    #region NÓMINA 1.2
                                    // SI LA FILA ES LA DE NÓMINA 1.1 O NÓMINA 1.2
                                    System.Data.DataSet ds = new DataSet();
                                    // ReadXml turns each element name into a table, so payroll
                                    // nodes show up as a "Nomina" table.
                                    ds.ReadXml(XMLPath);

                                    string Version = "";

                                    // Without a Nomina table holding rows, both payroll lists stay
                                    // empty and the receipt is saved once like any other file.
                                    if (ds != null && ds.Tables.Contains("Nomina")
                                        && ds.Tables["Nomina"].Rows.Count > 0)
                                    {
                                        if (ds.Tables["Nomina"].Columns.Contains("Version"))
                                        {
                                            // A Version of "1.2" builds entries from the DataSet.
                                            // Any other value builds 1.1 entries from the file
                                            // path. If the Version column is missing, neither list
                                            // is filled.
                                            if (ds.Tables["Nomina"].Rows[0]["Version"].ToString() == "1.2")
                                            {
                                                Version = "1.2";
                                                lNominInfo_Nomina = ioReciboBAG.CreateNomina12Object3_3_List(ds, cfdiNomina);
                                            }
                                            else
                                            {
                                                Version = "1.1";
                                                lNominInfo = ioReciboBAG.CreateNominaObject_List(XMLPath, cfdiNomina);
                                            }
                                        }
                                    }
                                    #endregion

                                    #endregion Recibos de Nómina
                                }

                                // Passed by reference to every save of this file, so each save may
                                // read or change it.
                                int idComercioExterior = 0;
                                if (cPagos.Count == 0 && lNominInfo_Nomina.Count == 0 && lNominInfo.Count == 0)
                                {
                                    // One save covers the whole file, and this is the only save
                                    // that receives the addenda and meal-voucher data. Any
                                    // non-empty result string is an error and fails the file.
                                    string result = gMaestraSATDAL.Save2(
                                        ComprobanteInfo, ComprobanteCofoInfo, cTraslados, cRetenciones,
                                        "Aud_ImpuestosTraslados", "Aud_ImpuestosRetenciones", cCc, cCd, ImpuestoProducto,
                                        COMPLEMENTO_PAGO, COMPLEMENTO_DOCTO_RELACIONADO, COMPLEMENTO_IMPUESTOS,
                                        COMPLEMENTO_RETENCION, COMPLEMENTO_TRASLADOS,
                                        ref idComercioExterior, cPagos, lNominInfo_Nomina, cTR, cfdiNomina, ioNominaInfo_Nomina, cComercioExteriorInfo, cCE, cCEM, cCED, AddendanumOrden, cSat, ComplementoValesDespensa, cValesDespensaTable, cValesDespensaDetailTable, null, "");
                                    if (!String.IsNullOrEmpty(result))
                                    { throw new Exception(result); }
                                }
                                else
                                {
                                    // Each payment or payroll entry is saved as its own record.
                                    // The first entry keeps the UUID, and entry i gets "-i"
                                    // appended: "ABC" with three payments gives ABC, ABC-1 and
                                    // ABC-2. UUIDActivo was taken before this point, so the status
                                    // and log still use the plain UUID.
                                    string tempUUID = ComprobanteInfo.uuid;
                                    if (cPagos.Count > 0)//--- complemento de pagos---
                                    {
                                        for (int i = 0; i < cPagos.Count; i++)
                                        {
                                            List<CLS_PagoSATInfo> lpagos = new List<CLS_PagoSATInfo>();
                                            lpagos.Add(cPagos[i]);
                                            if (i > 0)
                                            {
                                                ComprobanteInfo.uuid = String.Format("{0}-{1}", tempUUID, i.ToString());
                                                ComprobanteCofoInfo.UUID = String.Format("{0}-{1}", tempUUID, i.ToString());
                                            }
                                            // Saves one payment at a time, with addenda and
                                            // meal-voucher data passed as null or empty.
                                            string result = gMaestraSATDAL.Save2(
                                        ComprobanteInfo, ComprobanteCofoInfo, cTraslados, cRetenciones,
                                        "Aud_ImpuestosTraslados", "Aud_ImpuestosRetenciones", cCc, cCd, ImpuestoProducto,
                                        COMPLEMENTO_PAGO, COMPLEMENTO_DOCTO_RELACIONADO, COMPLEMENTO_IMPUESTOS,
                                        COMPLEMENTO_RETENCION, COMPLEMENTO_TRASLADOS,
                                        ref idComercioExterior, lpagos, lNominInfo_Nomina, cTR, cfdiNomina, ioNominaInfo_Nomina, cComercioExteriorInfo, cCE, cCEM, cCED, null, "", null, "", "", null, "");
                                            if (!String.IsNullOrEmpty(result))
                                            { throw new Exception(result); }
                                        }
                                    }

                                    if (lNominInfo_Nomina.Count > 0)
                                    {
                                        for (int i = 0; i < lNominInfo_Nomina.Count; i++)
                                        {
                                            List<CFDLib.Entities.Complementos.Nomina12.NominaEntity> lNomina = new List<CFDLib.Entities.Complementos.Nomina12.NominaEntity>();
                                            lNomina.Add(lNominInfo_Nomina[i]);
                                            if (i > 0)
                                            {
                                                ComprobanteInfo.uuid = String.Format("{0}-{1}", tempUUID, i.ToString());
                                                ComprobanteCofoInfo.UUID = String.Format("{0}-{1}", tempUUID, i.ToString());
                                            }
                                            // Saves one 1.2 payroll entry per call.
                                            string result = gMaestraSATDAL.Save2(
                                        ComprobanteInfo, ComprobanteCofoInfo, cTraslados, cRetenciones,
                                        "Aud_ImpuestosTraslados", "Aud_ImpuestosRetenciones", cCc, cCd, ImpuestoProducto,
                                        COMPLEMENTO_PAGO, COMPLEMENTO_DOCTO_RELACIONADO, COMPLEMENTO_IMPUESTOS,
                                        COMPLEMENTO_RETENCION, COMPLEMENTO_TRASLADOS,
                                        ref idComercioExterior, cPagos, lNomina, cTR, cfdiNomina, ioNominaInfo_Nomina, cComercioExteriorInfo, cCE, cCEM, cCED, null, "", null, "", "", null, "");
                                            if (!String.IsNullOrEmpty(result))
                                            { throw new Exception(result); }
                                        }
                                    }

                                    if (lNominInfo.Count > 0)
                                    {
                                        for (int i = 0; i < lNominInfo.Count; i++)
                                        {
                                            if (i > 0)
                                            {
                                                ComprobanteInfo.uuid = String.Format("{0}-{1}", tempUUID, i.ToString());
                                                ComprobanteCofoInfo.UUID = String.Format("{0}-{1}", tempUUID, i.ToString());
                                            }
                                            // For 1.1 payroll the entry goes in the slot that
                                            // otherwise gets the empty NominaEntity, and the full
                                            // payment and 1.2 lists are passed as they are.
                                            string result = gMaestraSATDAL.Save2(
                                        ComprobanteInfo, ComprobanteCofoInfo, cTraslados, cRetenciones,
                                        "Aud_ImpuestosTraslados", "Aud_ImpuestosRetenciones", cCc, cCd, ImpuestoProducto,
                                        COMPLEMENTO_PAGO, COMPLEMENTO_DOCTO_RELACIONADO, COMPLEMENTO_IMPUESTOS,
                                        COMPLEMENTO_RETENCION, COMPLEMENTO_TRASLADOS,
                                        ref idComercioExterior, cPagos, lNominInfo_Nomina, cTR, cfdiNomina, lNominInfo[i], cComercioExteriorInfo, cCE, cCEM, cCED, null, "", null, "", "", null, "");
                                            if (!String.IsNullOrEmpty(result))
                                            { throw new Exception(result); }
                                        }
                                    }

                                }

                                // Catalog import runs only for a file with XML text and when at
                                // least one Import* flag is set. ImportData is called once per
                                // batch, after every file has been through here.
                                if (!String.IsNullOrEmpty(ComprobanteInfo.XML))
                                    if (UtilImport.ImportClient || UtilImport.ImportProduct || UtilImport.ImportSupplier || UtilImport.ImportSupplierProduct || UtilImport.ImportEmployee || UtilImport.ImportEmployeeConcept)
                                        UtilImport.ReadXML(ComprobanteInfo.XML, 0);
                            }
                            else
                                throw new Exception("El archivo no es un XML válido.");
                        }
                        catch (Exception ex)
                        {
                            // A non-empty message is what marks the file as failed in the finally
                            // block.
                            gComprobanteErrorMessage = LORVAVEX.PROCNASA.Funciones.sqlEscape(LORVAVEX.PROCNASA.Funciones.StringLimit(ex.Message, 100, "..."));
                        }
                        finally
                        {
                            if (DeleteFile)
                            {
                                // Error files from both emitted and received imports go under the
                                // emitted-invoices folder, and the folder is created on first use.
                                string DirODecargasErorres = string.Format("{0}\\ERRORES_IMPORTAR\\", ConfGeneralInfo.FolderFacturasEmitidas);
                                if (!Directory.Exists(DirODecargasErorres))
                                    Directory.CreateDirectory(DirODecargasErorres);

                                string NewFileName = Path.Combine(DirODecargasErorres, string.Format("{0}.xml", UUIDActivo));
                                // File.Move throws when the target exists, so an earlier failed
                                // copy under the same UUID is removed first.
                                if (File.Exists(NewFileName))
                                    File.Delete(NewFileName);

                                if (string.IsNullOrEmpty(gComprobanteErrorMessage))
                                {
                                    // A successful file is deleted unless the session asked to
                                    // keep files.
                                    if (!KeepFiles)
                                        if (File.Exists(XMLPath))
                                            File.Delete(XMLPath);
                                }
                                else
                                {
                                    // A failed file is moved under its UUID, or under its file
                                    // name when it failed before parsing.
                                    if (File.Exists(XMLPath))
                                        File.Move(XMLPath, NewFileName);
                                }

                                if (!string.IsNullOrEmpty(gComprobanteErrorMessage))
                                    gComprobanteErrorMessage = string.Format("{0} [{1}]", gComprobanteErrorMessage, NewFileName);

                                if (!string.IsNullOrEmpty(gComprobanteErrorMessage))
                                    UpdateSATProcessCFDI(false, gComprobanteErrorMessage, UUIDActivo);
                                else
                                    UpdateSATProcessCFDI(true, "OK", UUIDActivo);
                            }
                            else
                                UpdateSATProcessCFDI(false, gComprobanteErrorMessage, UUIDActivo);

                            // One log entry is written per attempted file, whatever the outcome.
                            BitacoraInfo = new CLS_BitacoraInfo();
                            BitacoraInfo.Message = string.IsNullOrEmpty(gComprobanteErrorMessage) ? "OK" : gComprobanteErrorMessage;
                            BitacoraInfo.Evento = "Importación";
                            BitacoraInfo.FileName = string.Format("{0}.xml", UUIDActivo);
                            BitacoraInfo.FullFileName = XMLPath;
                            BitacoraInfo.FechaImportacion = DateTime.Now;
                            BitacoraInfo.XML = (ComprobanteInfo == null || string.IsNullOrEmpty(ComprobanteInfo.XML)) ? "" : ComprobanteInfo.XML;
                            // ComprobanteInfo is never null here. A file that fails before it is
                            // read logs "Desconocido" and no XML, not the previous file's.
                            BitacoraInfo.Origen = string.IsNullOrEmpty(ComprobanteInfo.Origen) ? "Desconocido" : ComprobanteInfo.Origen;
                            BitacoraInfo.FechaDeEvento = DateTime.Now;
                            // The log takes the logged-in user's login.
                            BitacoraInfo.Usuario = GLOBAL.gUsuario.Login;

                            BitacoraBal.Save(BitacoraInfo);
                        }
                    }

                    // Runs once per batch, even when the batch was empty.
                    UtilImport.ImportData(); //--- Terminado el Archivo.
                    //--- Revisar si en la lista hay cancelados. 
                    if (XMLFilesCancelados.Count > 0)
                        UpdatagMaestraCancelado(XMLFilesCancelados);

                    //--- Hay facturas por cancelar
                    if (CFDIType == CLS_SATProcess.CFDIType.Received)
                        gMaestraSATDAL.Save4(gMaestraSATDAL.GetComprobanteCancelado(SesionId));

                    //--- Se ha superado el máximo de  archivos a procesar por sesión
                    if (ContFilesProcessed >= MaxFilesForProcess)
                    {
                        // Settings are replaced by a fresh object that carries only this session's
                        // Id before the import is relaunched.
                        CLS_SATProcess.CurrentSettings = new CLS_SATProcess_Info();
                        CLS_SATProcess.CurrentSettings.Id = SesionId;
                        if (CFDIType == CLS_SATProcess.CFDIType.Invoice)
                            CLS_SATProcess.LaunchImport();
                        if (CFDIType == CLS_SATProcess.CFDIType.Received)
                            CLS_SATProcess.LaunchImportReceived();
                        // Leaves the loop through the outer catch. The finally block recognises
                        // this message and skips the session status update.
                        throw new Exception(MssgProcessNew);
                    }

                    // Only the two finish flags are reread. Import options stay as they were at
                    // the start.
                    var SessionTable2 = CargarStatusProcesos();
                    DataRow dr2 = SessionTable2.Rows[0];
                    TerminoDescargas = Convert.ToBoolean(dr2["DownloadFinished"]);
                    TerminoBusqueda = Convert.ToBoolean(dr2["SearchFinished"]);
                    // Waits 10 seconds only after an empty batch, so downloads still in progress
                    // are polled instead of queried without pause.
                    if (nRows == 0) System.Threading.Thread.Sleep(10000);
                }
            }
            catch (Exception ex) { ErrorMssg = LORVAVEX.PROCNASA.Funciones.sqlEscape(string.Format("ImportXMLSAT_Overwrite:{0}", ex.Message)); }
            finally
            {
                // ErrorMssg is searched for the relaunch message, so a relaunch leaves the session
                // status to the new import.
                if (!ErrorMssg.Contains(MssgProcessNew))
                {
                    // Sends ErrorMssg as it stands; it is not cleared on the success path.
                    UpdateImportSATProcess(SesionId, (int)CFDIType, ErrorMssg);
                    //--- Guarda Mensaje de error en la bitacora de um sesion de importación retroactiva.
                    if (!string.IsNullOrEmpty(ErrorMssg))
                        CLS_SATProcess_DAL.AddMssgToProcess(SesionId, ErrorMssg);
                }
            }
        }
    }
}
