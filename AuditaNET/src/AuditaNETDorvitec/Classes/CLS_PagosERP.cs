/*
 * Imports ERP payment records from pipe-separated text files, Excel workbooks or a DataTable,
 * validates each record into the dtLayoutPagos grid, and reports progress to a
 * CLS_BackgroundCallBack through steps named BEGIN, REFRESHSOURCE, FINISHED and ERROR. LoadFiles
 * picks the single- or multi-company path. Both paths call TextToRow once per file; it splits each
 * line for CreateRow and then queues the file through ProcesarArchivos for MoverArchivos to
 * relocate. The resultInfo, ArchivoEmpresa and FilesToMove fields carry state between these calls.
 * Multi-company work switches the global CONFIG project with VerifySelectProject and restores it
 * afterwards, and separate methods write the grid back as text or export reconciliation results as
 * CSV.
 */
using ClosedXML.Excel;
using LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.ERP;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.ERP;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;
using SpreadsheetGear;
using SpreadsheetGear.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace AuditaNETDorvitec.Classes
{
    /// <summary>
    /// Instances keep state between calls: each load rebuilds dtLayoutPagos and resultInfo,
    /// ArchivoEmpresa is reset for every file, and FilesToMove is only ever added to in the code
    /// here.
    /// </summary>
    class CLS_PagosERP
    {
        /// <summary>
        /// Grid of imported rows, replaced by CargarEstructuraTabla on each load and handed to the
        /// callback in REFRESHSOURCE events. Its column positions 0 to 32 match the indexes that
        /// CreateRow and CreateRowSQL write to.
        /// </summary>
        public DataTable dtLayoutPagos;
        /// <summary>
        /// Outcome of the current load. HasError covers the company rows of the file being read and
        /// is reset by TextToRow. ErrorLoad accumulates across the files of one load. IsItCompany
        /// is a per-row flag set again for every row.
        /// </summary>
        public CLS_Result_Info resultInfo;
        /// <summary>
        /// Branch table filled by CargarEmpresas in the constructor, with an added RFC column. It
        /// is null when the XML configuration file is missing or has no populated Sucursal table,
        /// and in that case multi-company loads do nothing.
        /// </summary>
        public DataTable dtEmpresas { get; set; }
        /// <summary>
        /// Supplies ExitososPath and ErroresPath to ProcesarArchivos and
        /// CreateTXTPagosERPNoEmitidos. This holds in multi-company loads too, where each branch's
        /// own configuration is read only for its TxtPath.
        /// </summary>
        public CLS_ConfigERPInfo ConfigInfo { get; set; }
        /// <summary>
        /// Its Rfc is the value that every row's RFCEmisor is compared with outside multi-company
        /// mode. It also names the text file written by CreateTXTPagosERPNoEmitidos.
        /// </summary>
        public CLS_CompaniaInfo CompanyInfo { get; set; }
        /// <summary>
        /// Must be set before any load, because every load method calls FireEvent on it without a
        /// null check. LoadFiles, CargarDatos and CargarDatosMultiempresa report their failures
        /// through it instead of throwing.
        /// </summary>
        public CLS_BackgroundCallBack CallBack { get; set; }
        /// <summary>
        /// Maps each source path to its destination folder. Because it is a Dictionary, each path
        /// can be queued only once.
        /// </summary>
        public Dictionary<string, string> FilesToMove = null;
        /// <summary>
        /// Becomes true when any row of the current file passes the company check. It is reset at
        /// the start of each TextToRow, so ProcesarArchivos judges one file at a time.
        /// </summary>
        private bool ArchivoEmpresa = false;
        /// <summary>
        /// Set by the caller before loading. When true, LoadFiles uses CargarDatosMultiempresa, and
        /// the row checks look up the RFC in dtEmpresas instead of comparing it with
        /// CompanyInfo.Rfc.
        /// </summary>
        public bool EsMultiempresa = false;

        public CLS_PagosERP()
        {
            try
            {
                // Loading the branches switches the global project for each branch and then
                // restores the starting one, so constructing an instance already reads the XML
                // file and reaches the databases. Any failure is rethrown with the constructor's
                // name as prefix.
                dtEmpresas = CargarEmpresas();

                FilesToMove = new Dictionary<string, string>();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("CLS_PagosERP: {0}", ex.Message));
            }
        }

        #region "Metodos Importacion Masiva de Pagos ERP TXT"

        /// <summary>
        /// Queues the file for moving only when some row of it belonged to the company. The
        /// destination is the errors folder if any such row had an error, and the success folder
        /// otherwise. FilesToMove is a Dictionary, so queuing the same path twice throws.
        /// </summary>
        private void ProcesarArchivos(string FileName)
        {
            try
            {
                if (ArchivoEmpresa)
                {
                    if (resultInfo.HasError)
                        FilesToMove.Add(FileName, ConfigInfo.ErroresPath);
                    else
                        FilesToMove.Add(FileName, ConfigInfo.ExitososPath);

                    // ErrorLoad only ever changes from false to true here, so one failing file
                    // marks the whole load even when later files are clean.
                    resultInfo.ErrorLoad = resultInfo.HasError || resultInfo.ErrorLoad;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("ProcesarArchivos: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Moves every queued file into a dated subfolder of its destination, named TXT_ followed
        /// by the year, the two-digit month and the two-digit day; the 7th of March, for example,
        /// gives a name ending in 0307. Any exception ends the loop and is swallowed, so later
        /// entries stay where they are and the caller gets no signal.
        /// </summary>
        public void MoverArchivos()
        {
            try
            {
                foreach (KeyValuePair<string, string> item in FilesToMove)
                {
                    string Origen = item.Key;
                    string destino = item.Value;
                    string destFinal = "";
                    string destPath = "";

                    // Entries with an empty source or destination are skipped without an error.
                    if (!string.IsNullOrEmpty(Origen) && !string.IsNullOrEmpty(destino))
                    {
                        FileInfo archivoOrigen = new FileInfo(Origen);
                        if (destino.Trim() != string.Empty)
                        {
                            destFinal = Path.Combine(destino, string.Format("TXT_{0}{1}{2}"
                                                                            , DateTime.Today.Year.ToString()
                                                                            , DateTime.Today.Month.ToString().PadLeft(2, '0')
                                                                            , DateTime.Today.Day.ToString().PadLeft(2, '0')
                                                                            ));
                        }

                        // The dated folder is created on first use, and later files of the same
                        // day reuse it.
                        if (!Directory.Exists(destFinal))
                            Directory.CreateDirectory(destFinal);

                        destPath = Path.Combine(destFinal, archivoOrigen.Name);
                        // A source that no longer exists is skipped silently.
                        if (File.Exists(Origen))
                        {
                            // File.Move fails when the target already exists, so a same-named file
                            // from an earlier run that day is deleted first and replaced.
                            if (File.Exists(destPath))
                                File.Delete(destPath);

                            try
                            {
                                // When Move throws, a copy is made instead and the source stays in
                                // place. If Copy throws as well, the outer catch ends the whole
                                // loop.
                                File.Move(Origen, destPath);
                            }
                            catch
                            {
                                File.Copy(Origen, destPath);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Entry point for a load. filesPath is a folder, or, with IsFile true, a list of file
        /// paths joined by '|'. In multi-company mode nothing happens, not even a callback, when
        /// dtEmpresas is null or empty.
        /// </summary>
        public void LoadFiles(string filesPath, bool IsFile = false)
        {
            try
            {
                if (EsMultiempresa)
                {
                    if (this.dtEmpresas != null && this.dtEmpresas.Rows.Count > 0)
                        CargarDatosMultiempresa(filesPath, IsFile);
                }
                else
                {
                    // The single-company path runs whatever dtEmpresas holds.
                    CargarDatos(filesPath, IsFile);
                }
            }
            catch (Exception ex)
            {
                // Errors are reported as an ERROR event with a LoadFiles prefix rather than
                // rethrown.
                this.CallBack.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "ERROR", MssgError = string.Format("LoadFiles: {0}", ex.Message) });
            }
        }

        /// <summary>
        /// Single-company load: it rebuilds the grid and resultInfo, fires BEGIN, runs TextToRow
        /// for each file, and then fires REFRESHSOURCE with the grid followed by FINISHED. A blank
        /// filesPath returns without any event. An exception from any file stops the remaining
        /// files, skips REFRESHSOURCE and FINISHED, and is sent as ERROR instead.
        /// </summary>
        public void CargarDatos(string filesPath, bool IsFile = false)
        {
            try
            {
                CargarEstructuraTabla();
                resultInfo = new CLS_Result_Info();

                // filesPath.Trim() throws on null, and that exception reaches the catch below as
                // an ERROR event.
                if (!string.IsNullOrEmpty(filesPath.Trim()))
                {
                    //PROGRAMACIÓN DEL CALLBACK
                    CallBack.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BEGIN" });
                    int filesCount = 0;

                    if (!IsFile)
                    {
                        DirectoryInfo d = new DirectoryInfo(filesPath);
                        // The pattern *.xls* matches .xls, .xlsx and .xlsm. Text files are
                        // processed before workbooks, and each GetFiles call scans the folder
                        // again.
                        if (d.GetFiles("*.txt").Length != 0 || d.GetFiles("*.xls*").Length != 0)
                        {
                            // filesCount counts the files found, not the rows loaded, so a folder
                            // whose lines were all skipped still reports success.
                            filesCount += d.GetFiles("*.txt").Length;
                            foreach (FileInfo file in d.GetFiles("*.txt"))
                            {
                                TextToRow(CallBack, file.FullName, file.Name);
                            }

                            filesCount += d.GetFiles("*.xls*").Length;
                            foreach (FileInfo file in d.GetFiles("*.xls*"))
                            {
                                TextToRow(CallBack, file.FullName, file.Name);
                            }
                        }
                    }
                    else
                    {
                        // For example, 'a.txt|b.xlsx' gives two files, and each path is processed
                        // whatever its extension. A trailing '|' leaves an empty path, on which
                        // FileInfo throws, which ends the load as ERROR.
                        var files = filesPath.Split('|');
                        filesCount = files.Length;
                        foreach (var file in files)
                        {
                            FileInfo fi = new FileInfo(file);
                            TextToRow(CallBack, file, fi.Name);
                        }
                    }

                    //PROGRAMACIÓN DE CALLBACK
                    CallBack.FireEvent(new CLS_BackgroundResponseInfo
                    {
                        StepCustom = "REFRESHSOURCE",
                        TableValue = this.dtLayoutPagos
                    });

                    // The message depends only on filesCount. Rows with errors still get the
                    // success wording; those errors show up in the grid's HasError and
                    // Observaciones columns.
                    CallBack.FireEvent(new CLS_BackgroundResponseInfo
                    {
                        StepCustom = "FINISHED",
                        MssgGral = filesCount > 0 ? "Archivo(s) cargados(s) correctamente." : "No se encontraron archivos válidos"
                    });
                }
            }
            catch (Exception ex)
            {
                CallBack.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "ERROR", MssgError = string.Format("CargarDatos: {0}", ex.Message) });
            }
            finally
            {
            }
        }

        /// <summary>
        /// Loads one file given its full path and its name. It ends with the SHOWPLASH step instead
        /// of FINISHED, and its errors carry the CargarDatos prefix.
        /// </summary>
        public void CargarDatosAuto(string FullName, string Name)
        {
            try
            {
                CargarEstructuraTabla();
                resultInfo = new CLS_Result_Info();
                // A blank FullName returns without any event.
                if (!string.IsNullOrEmpty(FullName.Trim()))
                {
                    CallBack.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BEGIN" });

                    TextToRow(CallBack, FullName, Name);

                    CallBack.FireEvent(new CLS_BackgroundResponseInfo
                    {
                        StepCustom = "REFRESHSOURCE",
                        TableValue = this.dtLayoutPagos
                    });

                    CallBack.FireEvent(new CLS_BackgroundResponseInfo
                    {
                        StepCustom = "SHOWPLASH",
                        MssgGral = string.Format("Archivo {0} cargados correctamente.", Name)
                    });
                }
            }
            catch (Exception ex)
            {
                CallBack.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "ERROR", MssgError = string.Format("CargarDatos: {0}", ex.Message) });
            }
            finally
            {
            }
        }

        /// <summary>
        /// Turns one file into grid rows. Every text line or sheet row is normalized to start and
        /// end with '|' before splitting, so field n of the source lands in datos[n]: '1.0|X|Y'
        /// becomes '|1.0|X|Y|', which splits into '', '1.0', 'X', 'Y', ''. The count starts at 1
        /// for each file, so the No column restarts with every file.
        /// </summary>
        private void TextToRow(CLS_BackgroundCallBack Callback, string path, string archivo)
        {
            StreamReader archivoTXT = null;
            try
            {
                int count = 1;
                // Resetting both flags here makes ProcesarArchivos judge this file alone.
                // ErrorLoad is left untouched, so it keeps the errors of earlier files.
                resultInfo.HasError = ArchivoEmpresa = false;
                // The extension is compared exactly, so a file ending in '.TXT' fails this test
                // and is sent to the Excel readers instead.
                if (new FileInfo(path).Extension == ".txt")
                {
                    // The reader is closed explicitly after the loop rather than through using, and
                    // in the catch below when a line throws, so the file is not left open.
                    archivoTXT = new StreamReader(path);
                    string lineaTXT = string.Empty;
                    while ((lineaTXT = archivoTXT.ReadLine()) != null)
                    {
                        // One SHOWSPLASH event is fired for each line read, blank ones included.
                        // The count it shows is the number of the next row to be created, because
                        // it only advances when CreateRow adds a row.
                        CallBack.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "SHOWSPLASH", MssgGral = string.Format("Procesando archivos...{0} ", count), MssgDet = new FileInfo(path).Name });
                        // Blank and whitespace-only lines are skipped without creating a row.
                        if (!String.IsNullOrWhiteSpace(lineaTXT))
                        {
                            // A line that does not start with '|' gets one, so the version always
                            // sits at index 1 of the split.
                            if (!lineaTXT.Trim().Substring(0, 1).Equals("|"))
                            {
                                lineaTXT = string.Format("|{0}", lineaTXT);
                            }
                            // A trailing '|' is added in the same way, so the last field is
                            // followed by an empty element. A line of 29 fields therefore splits
                            // into 31 elements, the minimum CreateRow maps in full.
                            if (!lineaTXT.Substring(lineaTXT.Trim().Length - 1, 1).Equals("|"))
                            {
                                lineaTXT = string.Format("{0}|", lineaTXT);
                            }

                            string[] datos = lineaTXT.Split('|');
                            CreateRow(datos, archivo, ref count);
                        }
                    }
                    archivoTXT.Close();
                }
                else
                {
                    // Every sheet of the workbook is read, and every row of every sheet goes
                    // through CreateRow. Any row whose second cell lacks the accepted versions,
                    // such as a header, is dropped there.
                    DataSet dset = GetExcelDataSet(path);
                    if (dset != null && dset.Tables.Count > 0)
                    {
                        foreach (DataTable dt in dset.Tables)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                string lineaXLS = string.Empty;
                                // Each cell is followed by '|', so cells a, b and c become
                                // 'a|b|c|' and, after the leading '|' added below, '|a|b|c|', the
                                // same shape as a normalized text line. Empty cells stay as empty
                                // fields, which keeps the positions aligned.
                                for (int i = 0; i < dr.ItemArray.Length; i++)
                                    lineaXLS += string.Format("{0}|", dr.ItemArray[i].ToString());

                                if (!lineaXLS.Trim().Substring(0, 1).Equals("|"))
                                {
                                    lineaXLS = string.Format("|{0}", lineaXLS);
                                }
                                if (!lineaXLS.Trim().Substring(lineaXLS.Trim().Length - 1, 1).Equals("|"))
                                {
                                    lineaXLS = string.Format("{0}|", lineaXLS);
                                }
                                // count is shared across all sheets, so the row numbers of one
                                // workbook continue from sheet to sheet.
                                CreateRow(lineaXLS.Split('|'), archivo, ref count);
                            }
                        }
                    }
                }
                // Runs once per file, after all of its rows.
                ProcesarArchivos(path);
            }
            catch (Exception ex)
            {
                if (archivoTXT != null)
                    archivoTXT.Close();
                // The reader is closed, and the error is rethrown with a TextToRow prefix, so the
                // caller's catch ends the load. ProcesarArchivos is then not called, and this file
                // is not queued for moving.
                throw new Exception(string.Format("TextToRow: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Validates one split line and appends exactly one grid row, or no row when the version
        /// field contains none of '1.0', '1.2' or '2.0'. Lines of 31 or more elements are mapped
        /// field by field, and every empty required field adds its label to Observacion. Shorter
        /// lines get a row marked as incomplete. count advances only when a row is added.
        /// </summary>
        private void CreateRow(string[] datos, string archivo, ref int count)
        {
            try
            {
                DataRow dr;
                bool HasError = false;
                string Observacion = "";
                // IsItCompany starts true for every line and is cleared only by a failed RFC
                // match. Rows rejected for other reasons, short lines included, therefore still
                // count as the company's.
                resultInfo.IsItCompany = true;
                Double Valor = 0;
                // The match is by substring, so '2.0' and '1.20' pass and '1.1' does not. datos[1]
                // always exists, because a normalized line splits into at least two elements.
                var contiene = new[] { "1.0", "1.2", "2.0" };
                if (!contiene.Any(datos[1].Contains))
                    return;

                if (datos.Length > 30)
                {
                    dr = dtLayoutPagos.NewRow();
                    // The No column numbers the rows within the current file.
                    dr[0] = count++;

                    if (datos[2] != null && datos[10] != null)
                    {
                        if (EsMultiempresa && dtEmpresas != null && dtEmpresas.Rows.Count > 0)
                        {
                            // The RFC is trimmed and upper-cased, and single quotes are doubled,
                            // because the value is embedded in a DataTable.Select filter string. A
                            // branch whose RFC could not be resolved in CargarEmpresas holds
                            // DBNull and matches nothing.
                            DataRow[] res = dtEmpresas.Select(string.Format("RFC = '{0}'", datos[2].ToString().Trim().ToUpper().Replace("'", "''")));
                            if (res == null || res.Length == 0)
                            {
                                HasError = true;
                                Observacion += "RFC no pertenece a la empresa, ";
                                resultInfo.IsItCompany = false;
                            }
                        }
                        else
                        {
                            // Single-company check: case and surrounding spaces are ignored on
                            // both sides, so ' abc010101xyz ' matches 'ABC010101XYZ'.
                            if (this.CompanyInfo.Rfc.ToUpper().Trim() != datos[2].ToString().Trim().ToUpper())
                            {
                                HasError = true;
                                Observacion += "RFC no pertenece a la empresa, ";
                                resultInfo.IsItCompany = false;
                            }
                        }
                    }
                    else
                    {
                        HasError = true;
                        Observacion += "RFC Empresa Obligatorio, ";
                    }

                    // Fields 1 to 29 follow one pattern: a non-empty trimmed value is stored, and
                    // an empty required field sets HasError and appends its label followed by ',
                    // '. Optional fields, such as 6 to 9 and 11, are left DBNull when empty.
                    if (datos[1] != null)
                        if (!string.IsNullOrEmpty(datos[1].ToString().Trim()))
                            dr[1] = datos[1].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion = "Version, ";
                        }

                    // An empty RFC here has already failed the company check above, so it only
                    // leaves the cell empty.
                    if (datos[2] != null)
                        if (!string.IsNullOrEmpty(datos[2].ToString().Trim()))
                            dr[2] = datos[2].ToString().Trim().ToUpper();

                    if (datos[3] != null)
                        if (!string.IsNullOrEmpty(datos[3].ToString().Trim()))
                            dr[3] = datos[3].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "Origen Comprobante, ";
                        }

                    if (datos[4] != null)
                        if (!string.IsNullOrEmpty(datos[4].ToString().Trim()))
                            dr[4] = datos[4].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "TipoComprobante, ";
                        }

                    if (datos[5] != null)
                        if (!string.IsNullOrEmpty(datos[5].ToString().Trim()))
                            dr[5] = datos[5].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "No. Documento de Pago, ";
                        }

                    if (datos[6] != null)
                        if (!string.IsNullOrEmpty(datos[6].ToString().Trim()))
                            dr[6] = datos[6].ToString().Trim();

                    if (datos[7] != null)
                        if (!string.IsNullOrEmpty(datos[7].ToString().Trim()))
                            dr[7] = datos[7].ToString().Trim();

                    // The UUID and RFC fields (8, 10, 20) and the currency fields (14, 22) are
                    // upper-cased before storing. The other text fields keep their case.
                    if (datos[8] != null)
                        if (!string.IsNullOrEmpty(datos[8].ToString().Trim()))
                            dr[8] = datos[8].ToString().Trim().ToUpper();

                    if (datos[9] != null)
                        if (!string.IsNullOrEmpty(datos[9].ToString().Trim()))
                            dr[9] = datos[9].ToString().Trim();

                    // The receiver RFC is required but is not checked against any list.
                    if (datos[10] != null)
                        if (!string.IsNullOrEmpty(datos[10].ToString().Trim()))
                            dr[10] = datos[10].ToString().Trim().ToUpper();
                        else
                        {
                            HasError = true;
                            Observacion += "RFC Receptor, ";
                        }

                    if (datos[11] != null)
                        if (!string.IsNullOrEmpty(datos[11].ToString().Trim()))
                            dr[11] = datos[11].ToString().Trim();

                    /*CARGA DE VALORES CONTINUOS*/
                    #region valores continuos

                    if (datos[12] != null)
                        if (!string.IsNullOrEmpty(datos[12].ToString().Trim()))
                            dr[12] = datos[12].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "Fecha Pago, ";
                        }

                    if (datos[13] != null)
                        if (!string.IsNullOrEmpty(datos[13].ToString().Trim()))
                            dr[13] = datos[13].ToString().Trim();
                        else
                        {
                            // Forma de pago is required only when the version text contains '2.',
                            // as in '2.0'. With versions '1.0' and '1.2' it may be left empty.
                            if (datos[1].ToString().Contains("2."))
                            {
                                HasError = true;
                                Observacion += "Forma de pago, ";
                            }

                        }

                    if (datos[14] != null)
                        if (!string.IsNullOrEmpty(datos[14].ToString().Trim()))
                            dr[14] = datos[14].ToString().Trim().ToUpper();
                        else
                        {
                            HasError = true;
                            Observacion += "Moneda, ";
                        }

                    if (datos[15] != null)
                        if (!string.IsNullOrEmpty(datos[15].ToString().Trim()))
                        {
                            Valor = 0;
                            // double.TryParse uses the current culture, so the decimal separator
                            // it accepts depends on the machine. A value that fails to parse puts
                            // a bracketed message at the front of Observacion rather than at the
                            // end.
                            if (double.TryParse(datos[15].ToString(), out Valor))
                                dr[15] = Valor;
                            else
                            {
                                HasError = true;
                                Observacion = "[Error de conversion de Tipo de Cambio] " + Observacion;
                            }
                        }
                        else
                        {
                            HasError = true;
                            Observacion += "Tipo de Cambio, ";
                        }

                    if (datos[16] != null)
                        if (!string.IsNullOrEmpty(datos[16].ToString().Trim()))
                        {
                            Valor = 0;
                            // Monto Pago is both required and numeric, so an empty value and an
                            // unparsable value produce different messages.
                            if (double.TryParse(datos[16].ToString(), out Valor))
                                dr[16] = Valor;
                            else
                            {
                                HasError = true;
                                Observacion = "[Error de conversion de Monto Pago] " + Observacion;
                            }
                        }
                        else
                        {
                            HasError = true;
                            Observacion += "Monto Pago, ";
                        }

                    if (datos[17] != null)
                        if (!string.IsNullOrEmpty(datos[17].ToString().Trim()))
                            dr[17] = datos[17].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "Fecha Registro, ";
                        }
                    #endregion

                    /*CARGA DE VALORES DOCUMENTO*/

                    #region valores documentos

                    if (datos[18] != null)
                        if (!string.IsNullOrEmpty(datos[18].ToString().Trim()))
                            dr[18] = datos[18].ToString().Trim();
                        else if (datos[20] == null || string.IsNullOrEmpty(datos[20].ToString().Trim()))
                        {
                            // An invoice is identified either by its UUID (field 20) or by both
                            // Serie (18) and Folio (19). Serie 'A' with Folio '15' and no UUID
                            // passes. Folio '15' alone fails both here and at the UUID check
                            // below, which adds two messages. A UUID with neither Serie nor Folio
                            // passes.
                            HasError = true;
                            Observacion += "Al no tener valor el UUID Factura la Serie Factura es obligatorio, ";
                        }

                    if (datos[19] != null)
                        if (!string.IsNullOrEmpty(datos[19].ToString().Trim()))
                            dr[19] = datos[19].ToString().Trim();
                        else if (datos[20] == null || string.IsNullOrEmpty(datos[20].ToString().Trim()))
                        {
                            HasError = true;
                            Observacion += "Al no tener valor el UUID Factura el Folio Factura es obligatorio, ";
                        }

                    if (datos[20] != null)
                        if (!string.IsNullOrEmpty(datos[20].ToString().Trim()))
                            dr[20] = datos[20].ToString().Trim().ToUpper();
                        else if (datos[18] == null || string.IsNullOrEmpty(datos[18].ToString().Trim())
                            || datos[19] == null || string.IsNullOrEmpty(datos[19].ToString().Trim()))
                        {
                            HasError = true;
                            Observacion += "Al no tener valor Serie y Folio Factura el UUID Factura es obligatorio, ";
                        }

                    if (datos[21] != null)
                        if (!string.IsNullOrEmpty(datos[21].ToString().Trim()))
                            dr[21] = datos[21].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "Fecha,  ";
                        }

                    if (datos[22] != null)
                        if (!string.IsNullOrEmpty(datos[22].ToString().Trim()))
                            dr[22] = datos[22].ToString().Trim().ToUpper();
                        else
                        {
                            HasError = true;
                            Observacion += "MonedaDR, ";
                        }

                    if (datos[23] != null)
                        if (!string.IsNullOrEmpty(datos[23].ToString().Trim()))
                        {
                            // TipoCambioDR is required and must parse. A parse failure prefixes
                            // Observacion, just like the other numeric fields.
                            if (double.TryParse(datos[23].ToString(), out Valor)) dr[23] = Valor;
                            else { HasError = true; Observacion = "[Error de conversion de Tipo de Cambio DR] " + Observacion; }
                        }
                        else
                        {
                            HasError = true;
                            Observacion += "Tipo de Cambio DR, ";
                        }

                    if (datos[24] != null)
                        if (!string.IsNullOrEmpty(datos[24].ToString().Trim()))
                            dr[24] = datos[24].ToString().Trim();

                    if (datos[25] != null)
                        if (!string.IsNullOrEmpty(datos[25].ToString().Trim()))
                        {
                            // ImporteFactura is optional, but when present it must parse as a
                            // number. SaldoFactura (field 27) follows the same rule.
                            Valor = 0;
                            if (double.TryParse(datos[25].ToString(), out Valor))
                                dr[25] = Valor;
                            else
                            {
                                HasError = true;
                                Observacion = "[Error de conversion de Importe factura] " + Observacion;
                            }
                        }
                    if (datos[26] != null)
                        if (!string.IsNullOrEmpty(datos[26].ToString().Trim()))
                        {
                            Valor = 0;
                            if (double.TryParse(datos[26].ToString(), out Valor))
                                dr[26] = Valor;
                            else
                            {
                                // ImportePagado is required, unlike the invoice amount and the
                                // balance around it.
                                HasError = true;
                                Observacion = "[Error de conversion de Importe pagado] " + Observacion;
                            }
                        }
                        else
                        {
                            HasError = true;
                            Observacion += "Importe Pagado, ";
                        }
                    if (datos[27] != null)
                        if (!string.IsNullOrEmpty(datos[27].ToString().Trim()))
                        {
                            Valor = 0;
                            if (double.TryParse(datos[27].ToString(), out Valor))
                                dr[27] = Valor;
                            else
                            {
                                HasError = true;
                                Observacion = "[Error de conversion de Saldo factura] " + Observacion;
                            }
                        }

                    if (datos[28] != null)
                        if (!string.IsNullOrEmpty(datos[28].ToString().Trim()))
                            dr[28] = datos[28].ToString().Trim();

                    if (datos[29] != null)
                        if (!string.IsNullOrEmpty(datos[29].ToString().Trim()))
                            dr[29] = datos[29].ToString().Trim();
                    #endregion

                    // Column 30 records the source file name, so the rows of a multi-file load can
                    // be traced back to their file.
                    dr[30] = archivo;
                    dr[31] = HasError;
                    // The last character of Observacion is cut, which turns 'Moneda, ' into
                    // 'Moneda,'. A conversion message alone, such as '[Error de conversion de
                    // Monto Pago] ', only loses its trailing space.
                    dr[32] = HasError ? "Campos requeridos faltantes: " + Observacion.Substring(0, Observacion.Length - 1) : "OK";
                    // NUM_DOC is 0 for every row built from a file. CreateRowSQL leaves it DBNull.
                    dr["NUM_DOC"] = 0;

                    // MetodoPago (field 30) and Comentarios (field 31) exist only on lines with more
                    // than 31 elements. A plain 31-element line leaves them DBNull.
                    if (datos.Length > 31)
                    {
                        dr["MetodoPago"] = datos[30];
                        if (datos[31] != null)
                        {
                            dr["Comentarios"] = datos[31].Trim();
                        }
                    }

                    dtLayoutPagos.Rows.Add(dr);
                    // Calling AcceptChanges after each add leaves every row Unchanged, so the grid
                    // reaches the callback with no pending Added state.
                    dtLayoutPagos.AcceptChanges();
                    Observacion = "";
                }
                else
                {
                    // Short lines still produce a row so that they can be seen: only No, the file
                    // name, HasError set to true and 'Valores incompletos' are filled in. count
                    // advances as it does for full rows.
                    dr = dtLayoutPagos.NewRow();
                    dr[0] = count++;
                    dr[30] = archivo;
                    dr[31] = true;
                    dr[32] = "Valores incompletos";
                    dtLayoutPagos.Rows.Add(dr);
                    dtLayoutPagos.AcceptChanges();
                }
                // resultInfo.HasError gathers the rows of the file that belonged to the company.
                // ProcesarArchivos folds it into ErrorLoad once per file.
                if (resultInfo.IsItCompany)
                {
                    // ArchivoEmpresa becomes true on the first row that passes the company check,
                    // and that is what lets ProcesarArchivos queue the file.
                    ArchivoEmpresa = true;
                    if (Convert.ToBoolean(dr[31]))
                        resultInfo.HasError = true;
                }
            }
            catch (Exception ex)
            {
                // Errors get a CreateRow prefix, and TextToRow and CargarDatos add their own, so a
                // message reads 'CargarDatos: TextToRow: CreateRow: ...'.
                throw new Exception(string.Format("CreateRow: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Builds the grid from a DataTable already in the field layout, reading columns 1 to 31 by
        /// index, with the same validations as CreateRow. It has no length test, so the table needs
        /// at least 32 columns or the indexing throws. It leaves No and NUM_DOC empty and the file
        /// name blank, always reads MetodoPago and Comentarios, and assigns the TipoCambioDR text
        /// to its Double column without TryParse. It queues no files.
        /// </summary>
        public void CreateRowSQL(DataTable datos)
        {
            try
            {
                // A fresh resultInfo and grid mean that nothing from a previous load survives.
                resultInfo = new CLS_Result_Info();
                CargarEstructuraTabla();
                DataRow dr;
                bool HasError;
                string Observacion;
                Double Valor;

                var contiene = new[] { "1.0", "1.2", "2.0" };
                int regs = 0;
                foreach (DataRow datos_Renglon in datos.Rows)
                {
                    // A row whose version text contains none of the accepted values is skipped
                    // without a row, as CreateRow drops such a line.
                    if (!contiene.Any(datos_Renglon[1].ToString().Contains))
                        continue;

                    HasError = false;
                    Observacion = "";
                    resultInfo.IsItCompany = true;
                    regs++;

                    dr = dtLayoutPagos.NewRow();

                    // The cells of a DataRow hold DBNull rather than null, so these null tests
                    // pass for empty cells. The emptiness checks below rely on ToString() of
                    // DBNull being empty.
                    if (datos_Renglon[2] != null && datos_Renglon[10] != null)
                    {
                        if (EsMultiempresa && dtEmpresas != null && dtEmpresas.Rows.Count > 0)
                        {
                            DataRow[] res = dtEmpresas.Select(string.Format("RFC = '{0}'", datos_Renglon[2].ToString().Trim().ToUpper().Replace("'", "''")));
                            if (res == null || res.Length == 0)
                            {
                                HasError = true;
                                Observacion += "RFC no pertenece a la empresa, ";
                                resultInfo.IsItCompany = false;
                            }
                        }
                        else
                        {
                            if (this.CompanyInfo.Rfc.ToUpper().Trim() != datos_Renglon[2].ToString().Trim().ToUpper())
                            {
                                HasError = true;
                                Observacion += "RFC no pertenece a la empresa, ";
                                resultInfo.IsItCompany = false;
                            }
                        }
                    }
                    else
                    {
                        HasError = true;
                        Observacion += "RFC Empresa Obligatorio, ";
                    }

                    if (datos_Renglon[1] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[1].ToString().Trim()))
                            dr[1] = datos_Renglon[1].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion = "Version, ";
                        }

                    if (datos_Renglon[2] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[2].ToString().Trim()))
                            dr[2] = datos_Renglon[2].ToString().Trim().ToUpper();

                    if (datos_Renglon[3] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[3].ToString().Trim()))
                            dr[3] = datos_Renglon[3].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "Origen Comprobante, ";
                        }

                    if (datos_Renglon[4] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[4].ToString().Trim()))
                            dr[4] = datos_Renglon[4].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "TipoComprobante, ";
                        }

                    if (datos_Renglon[5] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[5].ToString().Trim()))
                            dr[5] = datos_Renglon[5].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "No. Documento de Pago, ";
                        }

                    if (datos_Renglon[6] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[6].ToString().Trim()))
                            dr[6] = datos_Renglon[6].ToString().Trim();

                    if (datos_Renglon[7] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[7].ToString().Trim()))
                            dr[7] = datos_Renglon[7].ToString().Trim();

                    if (datos_Renglon[8] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[8].ToString().Trim()))
                            dr[8] = datos_Renglon[8].ToString().Trim().ToUpper();

                    if (datos_Renglon[9] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[9].ToString().Trim()))
                            dr[9] = datos_Renglon[9].ToString().Trim();

                    if (datos_Renglon[10] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[10].ToString().Trim()))
                            dr[10] = datos_Renglon[10].ToString().Trim().ToUpper();
                        else
                        {
                            HasError = true;
                            Observacion += "RFC Receptor, ";
                        }

                    if (datos_Renglon[11] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[11].ToString().Trim()))
                            dr[11] = datos_Renglon[11].ToString().Trim();

                    /*CARGA DE VALORES CONTINUOS*/
                    #region valores continuos

                    if (datos_Renglon[12] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[12].ToString().Trim()))
                            dr[12] = datos_Renglon[12].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "Fecha Pago, ";
                        }

                    if (datos_Renglon[13] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[13].ToString().Trim()))
                            dr[13] = datos_Renglon[13].ToString().Trim();
                        else
                        {
                            if (datos_Renglon[1].ToString().Contains("2."))
                            {
                                HasError = true;
                                Observacion += "Forma de pago, ";
                            }

                        }

                    if (datos_Renglon[14] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[14].ToString().Trim()))
                            dr[14] = datos_Renglon[14].ToString().Trim().ToUpper();
                        else
                        {
                            HasError = true;
                            Observacion += "Moneda, ";
                        }

                    if (datos_Renglon[15] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[15].ToString().Trim()))
                        {
                            Valor = 0;
                            if (double.TryParse(datos_Renglon[15].ToString(), out Valor))
                                dr[15] = Valor;
                            else
                            {
                                HasError = true;
                                Observacion = "[Error de conversion de Tipo de Cambio] " + Observacion;
                            }
                        }
                        else
                        {
                            HasError = true;
                            Observacion += "Tipo de Cambio, ";
                        }

                    if (datos_Renglon[16] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[16].ToString().Trim()))
                        {
                            Valor = 0;
                            if (double.TryParse(datos_Renglon[16].ToString(), out Valor))
                                dr[16] = Valor;
                            else
                            {
                                HasError = true;
                                Observacion = "[Error de conversion de Monto Pago] " + Observacion;
                            }
                        }
                        else
                        {
                            HasError = true;
                            Observacion += "Monto Pago, ";
                        }

                    if (datos_Renglon[17] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[17].ToString().Trim()))
                            dr[17] = datos_Renglon[17].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "Fecha Registro, ";
                        }
                    #endregion

                    /*CARGA DE VALORES DOCUMENTO*/

                    #region valores documentos

                    if (datos_Renglon[18] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[18].ToString().Trim()))
                            dr[18] = datos_Renglon[18].ToString().Trim();
                        else if (datos_Renglon[20] == null || string.IsNullOrEmpty(datos_Renglon[20].ToString().Trim()))
                        {
                            HasError = true;
                            Observacion += "Al no tener valor el UUID Factura la Serie Factura es obligatorio, ";
                        }

                    if (datos_Renglon[19] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[19].ToString().Trim()))
                            dr[19] = datos_Renglon[19].ToString().Trim();
                        else if (datos_Renglon[20] == null || string.IsNullOrEmpty(datos_Renglon[20].ToString().Trim()))
                        {
                            HasError = true;
                            Observacion += "Al no tener valor el UUID Factura el Folio Factura es obligatorio, ";
                        }

                    if (datos_Renglon[20] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[20].ToString().Trim()))
                            dr[20] = datos_Renglon[20].ToString().Trim().ToUpper();
                        else if (datos_Renglon[18] == null || string.IsNullOrEmpty(datos_Renglon[18].ToString().Trim())
                            || datos_Renglon[19] == null || string.IsNullOrEmpty(datos_Renglon[19].ToString().Trim()))
                        {
                            HasError = true;
                            Observacion += "Al no tener valor Serie y Folio Factura el UUID Factura es obligatorio, ";
                        }

                    if (datos_Renglon[21] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[21].ToString().Trim()))
                            dr[21] = datos_Renglon[21].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "Fecha,  ";
                        }

                    if (datos_Renglon[22] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[22].ToString().Trim()))
                            dr[22] = datos_Renglon[22].ToString().Trim().ToUpper();
                        else
                        {
                            HasError = true;
                            Observacion += "MonedaDR, ";
                        }

                    // Here the value is stored as text, where CreateRow parses it first.
                    if (datos_Renglon[23] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[23].ToString().Trim()))
                            dr[23] = datos_Renglon[23].ToString().Trim();
                        else
                        {
                            HasError = true;
                            Observacion += "Tipo de Cambio DR, ";
                        }

                    if (datos_Renglon[24] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[24].ToString().Trim()))
                            dr[24] = datos_Renglon[24].ToString().Trim();

                    if (datos_Renglon[25] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[25].ToString().Trim()))
                        {
                            Valor = 0;
                            if (double.TryParse(datos_Renglon[25].ToString(), out Valor))
                                dr[25] = Valor;
                            else
                            {
                                HasError = true;
                                Observacion = "[Error de conversion de Importe factura] " + Observacion;
                            }
                        }
                    if (datos_Renglon[26] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[26].ToString().Trim()))
                        {
                            Valor = 0;
                            if (double.TryParse(datos_Renglon[26].ToString(), out Valor))
                                dr[26] = Valor;
                            else
                            {
                                HasError = true;
                                Observacion = "[Error de conversion de Importe pagado] " + Observacion;
                            }
                        }
                        else
                        {
                            HasError = true;
                            Observacion += "Importe Pagado, ";
                        }
                    if (datos_Renglon[27] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[27].ToString().Trim()))
                        {
                            Valor = 0;
                            if (double.TryParse(datos_Renglon[27].ToString(), out Valor))
                                dr[27] = Valor;
                            else
                            {
                                HasError = true;
                                Observacion = "[Error de conversion de Saldo factura] " + Observacion;
                            }
                        }

                    if (datos_Renglon[28] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[28].ToString().Trim()))
                            dr[28] = datos_Renglon[28].ToString().Trim();

                    if (datos_Renglon[29] != null)
                        if (!string.IsNullOrEmpty(datos_Renglon[29].ToString().Trim()))
                            dr[29] = datos_Renglon[29].ToString().Trim();
                    #endregion

                    dr[30] = "";
                    dr[31] = HasError;
                    dr[32] = HasError ? "Campos requeridos faltantes: " + Observacion.Substring(0, Observacion.Length - 1) : "OK";

                    // Columns 30 and 31 must exist in the source. A DBNull MetodoPago is copied as
                    // DBNull.
                    dr["MetodoPago"] = datos_Renglon[30];
                    if (datos_Renglon[31] != null)
                    {
                        dr["Comentarios"] = datos_Renglon[31].ToString().Trim();
                    }

                    dtLayoutPagos.Rows.Add(dr);
                    dtLayoutPagos.AcceptChanges();
                    Observacion = "";
                    // Only company rows feed HasError, as in CreateRow.
                    if (resultInfo.IsItCompany)
                    {
                        if (Convert.ToBoolean(dr[31]))
                            resultInfo.HasError = true;
                    }
                }

                // ErrorLoad is updated once, after all rows; this is the counterpart of what
                // ProcesarArchivos does per file.
                resultInfo.ErrorLoad = resultInfo.HasError || resultInfo.ErrorLoad;
                CallBack.FireEvent(new CLS_BackgroundResponseInfo
                {
                    StepCustom = "REFRESHSOURCE",
                    TableValue = this.dtLayoutPagos
                });
            }
            catch (Exception ex)
            {
                // Errors carry the same CreateRow prefix as those of CreateRow itself.
                throw new Exception(string.Format("CreateRow: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Replaces the grid with a new, empty one, which drops the rows of any earlier load. The
        /// first 33 columns are addressed by position in CreateRow and CreateRowSQL, so their order
        /// must stay aligned with the field numbers of the layout. NUM_DOC, MetodoPago and
        /// Comentarios are addressed by name. Columns declared without a type hold strings.
        /// </summary>
        private void CargarEstructuraTabla()
        {
            dtLayoutPagos = new DataTable();
            dtLayoutPagos.Columns.Add("No", typeof(int));
            dtLayoutPagos.Columns.Add("Version");
            dtLayoutPagos.Columns.Add("RFCEmisor");
            dtLayoutPagos.Columns.Add("OrigenComprobante");
            dtLayoutPagos.Columns.Add("TipoComprobante");
            dtLayoutPagos.Columns.Add("NoDocumentoPago");
            dtLayoutPagos.Columns.Add("SeriePago");
            dtLayoutPagos.Columns.Add("FolioPago");
            dtLayoutPagos.Columns.Add("UUIDPago");
            dtLayoutPagos.Columns.Add("ClaveProveedor");
            dtLayoutPagos.Columns.Add("RFCProveedor");
            dtLayoutPagos.Columns.Add("RazonSocialProveedor");
            dtLayoutPagos.Columns.Add("FechaPago");
            dtLayoutPagos.Columns.Add("FormaPago");
            dtLayoutPagos.Columns.Add("Moneda");
            // The Double columns receive the parsed values of fields 15, 16, 23, 25, 26 and 27.
            dtLayoutPagos.Columns.Add("TipoCambio", typeof(Double));
            dtLayoutPagos.Columns.Add("MontoPago", typeof(Double));
            dtLayoutPagos.Columns.Add("FechaRegistro");
            dtLayoutPagos.Columns.Add("SerieFactura");
            dtLayoutPagos.Columns.Add("FolioFactura");
            dtLayoutPagos.Columns.Add("UUIDFactura");
            dtLayoutPagos.Columns.Add("FechaFacturacion");
            dtLayoutPagos.Columns.Add("MonedaDR");
            dtLayoutPagos.Columns.Add("TipoCambioDR", typeof(Double));
            dtLayoutPagos.Columns.Add("Parcialidad");
            dtLayoutPagos.Columns.Add("ImporteFactura", typeof(Double));
            dtLayoutPagos.Columns.Add("ImportePagado", typeof(Double));
            dtLayoutPagos.Columns.Add("SaldoFactura", typeof(Double));
            dtLayoutPagos.Columns.Add("Departamento");
            dtLayoutPagos.Columns.Add("ReferenciaERP");
            dtLayoutPagos.Columns.Add("NombreArchivoOrigen");
            dtLayoutPagos.Columns.Add("HasError", typeof(bool));
            dtLayoutPagos.Columns.Add("Observaciones");
            dtLayoutPagos.Columns.Add("NUM_DOC", typeof(int));
            dtLayoutPagos.Columns.Add("MetodoPago");
            dtLayoutPagos.Columns.Add("Comentarios");
        }
        #endregion

        #region "Metodos Exportacion Masiva de Pagos ERP TXT"
        /// <summary>
        /// Writes every row of dtPagos, in column order, as one '|'-joined line to a file named
        /// after the company RFC in the success folder. No leading or trailing '|' is written:
        /// cells '1', '1.0' and 'ABC' give '1|1.0|ABC', and DBNull cells become empty fields. A
        /// null or empty table writes nothing and leaves any existing file alone.
        /// </summary>
        public void CreateTXTPagosERPNoEmitidos(DataTable dtPagos)
        {
            try
            {
                if (dtPagos != null && dtPagos.Rows.Count > 0)
                {
                    // Running again for the same company targets the same file name, so each run
                    // replaces the previous output.
                    string archivo = string.Format("{0}\\{1}.txt", ConfigInfo.ExitososPath, CompanyInfo.Rfc);

                    try
                    {
                        // A failed delete is ignored, and the StreamWriter below, which opens the
                        // file for overwrite, then succeeds or fails on its own.
                        if (System.IO.File.Exists(archivo))
                            System.IO.File.Delete(archivo);
                    }
                    catch { }

                    this.CallBack.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "PROGRAMMESSAGE", MssgGral = "Generando Archivo TXT" });
                    // Escribimos el contenido del archivo
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(archivo))
                    {
                        int i = 1;
                        foreach (DataRow dr in dtPagos.Rows)
                        {
                            // One SHOWSPLASH event is sent for each row, showing its position out
                            // of the total.
                            this.CallBack.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "SHOWSPLASH", MssgGral = "Por favor espere...", MssgDet = string.Format("Guardando registros {0} de {1}", i, dtPagos.Rows.Count) });

                            var linea = String.Join("|", dr.ItemArray);

                            sw.WriteLine(linea);
                            i++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("CreateTXTPagosERPNoEmitidos: {0}", ex.Message));
            }
        }

        #endregion

        #region Exportacion Resumen de pagos

        /// <summary>
        /// Exports the reconciliation results for Tipo as two CSV files in the success folder of
        /// the configuration read here, not ConfigInfo: table 0 is reshaped as 'Resumen' into
        /// ResumenGlobal.csv, and table 1 as 'Detalle' into DetalladoGlobal.csv. OrderTablesResumen
        /// must run before each write, because it creates the Selection, Plantilla and Errores
        /// columns that CSVResumenPagos reads.
        /// </summary>
        public void CreateFileCsv(string Tipo)
        {
            CLS_PagoConciliado_BAL PagoBAL = new CLS_PagoConciliado_BAL();
            CLS_ConfigERP_BAL configBAL = new CLS_ConfigERP_BAL();
            CLS_ConfigERPInfo configInfo = configBAL.GetEntityObjectTopOne();

            DataSet ds = PagoBAL.GetConciliacionPagos("", "", Tipo, "", "", "NO");

            // The summary is reshaped first, and that step removes the 'Facturas' relation from
            // the dataset before the detail table is touched.
            DataTable Resumen = OrderTablesResumen(ds.Tables[0], "Resumen");
            string path = string.Format("{0}\\{1}.csv", configInfo.ExitososPath.ToString(), "ResumenGlobal");
            CSVResumenPagos(Resumen, path, "R");

            DataTable Detalle = OrderTablesResumen(ds.Tables[1], "Detalle");
            path = string.Format("{0}\\{1}.csv", configInfo.ExitososPath.ToString(), "DetalladoGlobal");
            CSVResumenPagos(Detalle, path, "D");
        }

        /// <summary>
        /// Writes a header of column names and then one line per row, joined by commas with no
        /// quoting. Commas are therefore replaced by spaces in the text columns listed for each
        /// type, so 'Norte, Sur' becomes 'Norte  Sur'. Columns not listed, such as MontoPago in the
        /// summary or the amount columns in the detail, are written as their ToString(). The
        /// replacement is done on the rows themselves, so the DataTable passed in is changed.
        /// </summary>
        public void CSVResumenPagos(DataTable Dt, string path, string tipo)
        {
            var sb = new System.Text.StringBuilder();

            var headers = Dt.Columns.Cast<DataColumn>().Select(column => column.ColumnName);
            sb.AppendLine(string.Join(",", headers));

            foreach (DataRow row in Dt.Rows)
            {

                // tipo 'R' expects the summary layout, and any other value the detail layout. A
                // listed column that is missing makes the indexer throw.
                if (tipo == "R")
                {
                    row["Selection"] = row["Selection"].ToString().Replace(",", " ");
                    row["No"] = row["No"].ToString().Replace(",", " ");
                    row["NoDocumentoPago"] = row["NoDocumentoPago"].ToString().Replace(",", " ");
                    row["RFCEmpresa"] = row["RFCEmpresa"].ToString().Replace(",", " ");
                    row["Clave"] = row["Clave"].ToString().Replace(",", " ");
                    row["RFC"] = row["RFC"].ToString().Replace(",", " ");
                    row["RazonSocial"] = row["RazonSocial"].ToString().Replace(",", " ");
                    row["FechaPago"] = row["FechaPago"].ToString().Replace(",", " ");
                    row["FormaPago"] = row["FormaPago"].ToString().Replace(",", " ");
                    row["Moneda"] = row["Moneda"].ToString().Replace(",", " ");
                    row["TipoComprobante"] = row["TipoComprobante"].ToString().Replace(",", " ");
                    row["TipoCambio"] = row["TipoCambio"].ToString().Replace(",", " ");
                    row["SeriePago"] = row["SeriePago"].ToString().Replace(",", " ");
                    row["FolioPago"] = row["FolioPago"].ToString().Replace(",", " ");
                    row["UUIDPago"] = row["UUIDPago"].ToString().Replace(",", " ");
                    row["RFCReceptorSAT"] = row["RFCReceptorSAT"].ToString().Replace(",", " ");
                    row["RFCEmisorSAT"] = row["RFCEmisorSAT"].ToString().Replace(",", " ");
                    row["NombreEmisorSAT"] = row["NombreEmisorSAT"].ToString().Replace(",", " ");
                    row["UUIDPagoSAT"] = row["UUIDPagoSAT"].ToString().Replace(",", " ");
                    row["FechaPagoSAT"] = row["FechaPagoSAT"].ToString().Replace(",", " ");
                    row["FechaFacturacionSAT"] = row["FechaFacturacionSAT"].ToString().Replace(",", " ");
                    row["FechaTimbradoSAT"] = row["FechaTimbradoSAT"].ToString().Replace(",", " ");
                    row["MonedaSAT"] = row["MonedaSAT"].ToString().Replace(",", " ");
                    row["ExisteSAT"] = row["ExisteSAT"].ToString().Replace(",", " ");
                    row["DatosCorrectos"] = row["DatosCorrectos"].ToString().Replace(",", " ");
                    row["ExisteEmpresa"] = row["ExisteEmpresa"].ToString().Replace(",", " ");
                    row["Notificar"] = row["Notificar"].ToString().Replace(",", " ");
                    row["CorreoProveedor"] = row["CorreoProveedor"].ToString().Replace(",", " ");
                    row["Plantilla1"] = row["Plantilla1"].ToString().Replace(",", " ");
                    row["Plantilla2"] = row["Plantilla2"].ToString().Replace(",", " ");
                    row["Plantilla3"] = row["Plantilla3"].ToString().Replace(",", " ");
                    row["Plantilla4"] = row["Plantilla4"].ToString().Replace(",", " ");
                    row["Plantilla5"] = row["Plantilla5"].ToString().Replace(",", " ");
                    row["Plantilla6"] = row["Plantilla6"].ToString().Replace(",", " ");
                    row["Mensajes"] = row["Mensajes"].ToString().Replace(",", " ");
                    row["Errores"] = row["Errores"].ToString().Replace(",", " ");
                    row["EstatusPagoSAT"] = row["EstatusPagoSAT"].ToString().Replace(",", " ");
                    sb.AppendLine(string.Join(",", row.ItemArray));

                }
                else
                {
                    row["Selection"] = row["Selection"].ToString().Replace(",", " ");
                    row["NoDocumentoPago"] = row["NoDocumentoPago"].ToString().Replace(",", " ");
                    row["RFCEmpresa"] = row["RFCEmpresa"].ToString().Replace(",", " ");
                    row["Clave"] = row["Clave"].ToString().Replace(",", " ");
                    row["RFC"] = row["RFC"].ToString().Replace(",", " ");
                    row["RazonSocial"] = row["RazonSocial"].ToString().Replace(",", " ");
                    row["FechaPago"] = row["FechaPago"].ToString().Replace(",", " ");
                    row["FormaPago"] = row["FormaPago"].ToString().Replace(",", " ");
                    row["Moneda"] = row["Moneda"].ToString().Replace(",", " ");
                    row["TipoComprobante"] = row["TipoComprobante"].ToString().Replace(",", " ");
                    row["MetodoPago"] = row["MetodoPago"].ToString().Replace(",", " ");
                    row["TipoCambio"] = row["TipoCambio"].ToString().Replace(",", " ");
                    row["SeriePago"] = row["SeriePago"].ToString().Replace(",", " ");
                    row["FolioPago"] = row["FolioPago"].ToString().Replace(",", " ");
                    row["UUIDPago"] = row["UUIDPago"].ToString().Replace(",", " ");
                    row["SerieFactura"] = row["SerieFactura"].ToString().Replace(",", " ");
                    row["FolioFactura"] = row["FolioFactura"].ToString().Replace(",", " ");
                    row["UUIDFactura"] = row["UUIDFactura"].ToString().Replace(",", " ");
                    row["MonedaDR"] = row["MonedaDR"].ToString().Replace(",", " ");
                    row["Parcialidad"] = row["Parcialidad"].ToString().Replace(",", " ");
                    row["Departamento"] = row["Departamento"].ToString().Replace(",", " ");
                    row["ReferenciaERP"] = row["ReferenciaERP"].ToString().Replace(",", " ");
                    row["FechaRegistro"] = row["FechaRegistro"].ToString().Replace(",", " ");
                    row["FechaFacturacion"] = row["FechaFacturacion"].ToString().Replace(",", " ");
                    row["Comentarios"] = row["Comentarios"].ToString().Replace(",", " ");
                    row["RFCReceptorSAT"] = row["RFCReceptorSAT"].ToString().Replace(",", " ");
                    row["RFCEmisorSAT"] = row["RFCEmisorSAT"].ToString().Replace(",", " ");
                    row["NombreEmisorSAT"] = row["NombreEmisorSAT"].ToString().Replace(",", " ");
                    row["UUIDPagoSAT"] = row["UUIDPagoSAT"].ToString().Replace(",", " ");
                    row["FechaPagoSAT"] = row["FechaPagoSAT"].ToString().Replace(",", " ");
                    row["MonedaSAT"] = row["MonedaSAT"].ToString().Replace(",", " ");
                    row["UUIDFacturaSAT"] = row["UUIDFacturaSAT"].ToString().Replace(",", " ");
                    row["FechaFacturacionSAT"] = row["FechaFacturacionSAT"].ToString().Replace(",", " ");
                    row["FechaTimbradoSAT"] = row["FechaTimbradoSAT"].ToString().Replace(",", " ");
                    row["MonedaDRSAT"] = row["MonedaDRSAT"].ToString().Replace(",", " ");
                    row["ValidarExistencia"] = row["ValidarExistencia"].ToString().Replace(",", " ");
                    row["DatosCorrectos"] = row["DatosCorrectos"].ToString().Replace(",", " ");
                    row["ExisteEmpresa"] = row["ExisteEmpresa"].ToString().Replace(",", " ");
                    row["Errores"] = row["Errores"].ToString().Replace(",", " ");
                    row["Mensajes"] = row["Mensajes"].ToString().Replace(",", " ");
                    row["EstatusPagoSAT"] = row["EstatusPagoSAT"].ToString().Replace(",", " ");
                    sb.AppendLine(string.Join(",", row.ItemArray));
                }
            }

            // Encoding.UTF8 writes a byte-order mark at the start of the file, and an existing
            // file is overwritten.
            System.IO.File.WriteAllText(path, sb.ToString(), System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Reshapes a reconciliation table in place and returns the same instance: it adds display
        /// columns, fixes the column order with SetOrdinal and removes the columns that are not
        /// exported. Every column named in a Remove call or an indexer, except FacturaObligatoria1
        /// and CambioEstatus1, must exist in the source, or the call throws. Any TipoReporte other
        /// than 'Resumen' gets the detail layout.
        /// </summary>
        public DataTable OrderTablesResumen(DataTable tmp, string TipoReporte)
        {
            if (TipoReporte == "Resumen")
            {
                // Each SetOrdinal moves one column to the given index and shifts the others, so
                // the sequence of calls fixes the final order, not just their targets. Inserting
                // or removing a line here changes every position after it.
                tmp.Columns.Add("Selection").SetOrdinal(0);
                tmp.Columns.Add("No", typeof(int)).SetOrdinal(1);
                tmp.Columns["NoDocumentoPago"].SetOrdinal(2);
                tmp.Columns["RFCEmpresa"].SetOrdinal(3);
                tmp.Columns["Clave"].SetOrdinal(4);
                tmp.Columns["RFC"].SetOrdinal(5);
                tmp.Columns["RazonSocial"].SetOrdinal(6);
                tmp.Columns["FechaPago"].SetOrdinal(7);
                tmp.Columns["FormaPago"].SetOrdinal(8);
                tmp.Columns["Moneda"].SetOrdinal(9);
                tmp.Columns["TipoComprobante"].SetOrdinal(10);
                // OrigenComprobante is removed between positions 10 and 11, so the indexes that
                // follow are counted without it.
                tmp.Columns.Remove("OrigenComprobante");
                tmp.Columns["TipoCambio"].SetOrdinal(11);
                tmp.Columns["MontoPago"].SetOrdinal(12);
                tmp.Columns["SeriePago"].SetOrdinal(13);
                tmp.Columns["FolioPago"].SetOrdinal(14);
                tmp.Columns["UUIDPago"].SetOrdinal(15);
                tmp.Columns["RFCReceptorSAT"].SetOrdinal(16);
                tmp.Columns["RFCEmisorSAT"].SetOrdinal(17);
                tmp.Columns["NombreEmisorSAT"].SetOrdinal(18);
                tmp.Columns["UUIDPagoSAT"].SetOrdinal(19);
                tmp.Columns["FechaPagoSAT"].SetOrdinal(20);
                tmp.Columns["FechaFacturacionSAT"].SetOrdinal(21);
                tmp.Columns["FechaTimbradoSAT"].SetOrdinal(22);
                tmp.Columns["MonedaSAT"].SetOrdinal(23);
                tmp.Columns["MontoPagoSAT"].SetOrdinal(24);
                tmp.Columns["ExisteSAT"].SetOrdinal(25);
                tmp.Columns["DatosCorrectos"].SetOrdinal(26);
                tmp.Columns["ExisteEmpresa"].SetOrdinal(27);
                tmp.Columns["Notificar"].SetOrdinal(28);
                tmp.Columns["CorreoProveedor"].SetOrdinal(29);
                tmp.Columns.Add("Plantilla1", typeof(System.String)).SetOrdinal(30);
                tmp.Columns.Add("Plantilla2", typeof(System.String)).SetOrdinal(31);
                tmp.Columns.Add("Plantilla3", typeof(System.String)).SetOrdinal(32);
                tmp.Columns.Add("Plantilla4", typeof(System.String)).SetOrdinal(33);
                tmp.Columns.Add("Plantilla5", typeof(System.String)).SetOrdinal(34);
                tmp.Columns.Add("Plantilla6", typeof(System.String)).SetOrdinal(35);
                tmp.Columns["Mensajes"].SetOrdinal(36);
                tmp.Columns.Add("Errores", typeof(System.String)).SetOrdinal(37);
                tmp.Columns["EstatusPagoSAT"].SetOrdinal(38);
                // No is numbered from 1 in row order, and Selection starts as the text 'False'.
                var count = 0;
                foreach (DataRow item in tmp.Rows)
                {
                    item["No"] = (count += 1);
                    item["Selection"] = "False";
                    // Each Plantilla flag tests whether the Plantillas text contains that digit:
                    // '1,3' gives SI for 1 and 3 and NO for the rest, and '12' sets both 1 and 2.
                    item["Plantilla1"] = item["Plantillas"].ToString().Contains("1") ? "SI" : "NO";
                    item["Plantilla2"] = item["Plantillas"].ToString().Contains("2") ? "SI" : "NO";
                    item["Plantilla3"] = item["Plantillas"].ToString().Contains("3") ? "SI" : "NO";
                    item["Plantilla4"] = item["Plantillas"].ToString().Contains("4") ? "SI" : "NO";
                    item["Plantilla5"] = item["Plantillas"].ToString().Contains("5") ? "SI" : "NO";
                    item["Plantilla6"] = item["Plantillas"].ToString().Contains("6") ? "SI" : "NO";

                    // Errores starts as a copy of Mensajes, and both columns are exported.
                    item["Errores"] = item["Mensajes"];
                }
                tmp.Columns.Remove("TipoCambioSAT");
                tmp.Columns.Remove("CambioEstatus");
                tmp.Columns.Remove("Obligatorio");
                tmp.Columns.Remove("SustitucionPago");
                tmp.Columns.Remove("Plantillas");
                tmp.Columns["NUM_DOC"].ColumnMapping = MappingType.Hidden;
                // The 'Facturas' relation is removed from this table's child relations before
                // NUM_DOC is dropped. DataRelationCollection.Remove throws when no relation of
                // that name exists, so the summary table must still carry it.
                tmp.Columns["NUM_DOC"].Table.ChildRelations.Remove("Facturas");
                tmp.Columns.Remove("NUM_DOC");

            }
            else
            {
                // The detail layout gets no row number. ExisteSAT is renamed to ValidarExistencia,
                // and the source's own Errores column is removed and then added again later so
                // that it sits at position 46.
                tmp.Columns.Add("Selection").SetOrdinal(0);
                tmp.Columns["NoDocumentoPago"].SetOrdinal(1);
                tmp.Columns["RFCEmpresa"].SetOrdinal(2);
                tmp.Columns["Clave"].SetOrdinal(3);
                tmp.Columns["RFC"].SetOrdinal(4);
                tmp.Columns["RazonSocial"].SetOrdinal(5);
                tmp.Columns["FechaPago"].SetOrdinal(6);
                tmp.Columns["FormaPago"].SetOrdinal(7);
                tmp.Columns["Moneda"].SetOrdinal(8);
                tmp.Columns["TipoComprobante"].SetOrdinal(9);
                tmp.Columns.Remove("OrigenComprobante");
                tmp.Columns["MetodoPago"].SetOrdinal(10);
                tmp.Columns["TipoCambio"].SetOrdinal(11);
                tmp.Columns["MontoPago"].SetOrdinal(12);
                tmp.Columns["SeriePago"].SetOrdinal(13);
                tmp.Columns["FolioPago"].SetOrdinal(14);
                tmp.Columns["UUIDPago"].SetOrdinal(15);
                tmp.Columns["SerieFactura"].SetOrdinal(16);
                tmp.Columns["FolioFactura"].SetOrdinal(17);
                tmp.Columns["UUIDFactura"].SetOrdinal(18);
                tmp.Columns.Remove("Obligatorio");
                tmp.Columns.Remove("CorreoProveedor");
                tmp.Columns.Remove("Plantillas");
                tmp.Columns["MonedaDR"].SetOrdinal(19);
                tmp.Columns["Parcialidad"].SetOrdinal(20);
                tmp.Columns["Departamento"].SetOrdinal(21);
                tmp.Columns["ReferenciaERP"].SetOrdinal(22);
                tmp.Columns["FechaRegistro"].SetOrdinal(23);
                tmp.Columns["FechaFacturacion"].SetOrdinal(24);
                tmp.Columns["ImporteFactura"].SetOrdinal(25);
                tmp.Columns["ImportePagado"].SetOrdinal(26);
                tmp.Columns["SaldoFactura"].SetOrdinal(27);
                tmp.Columns["Comentarios"].SetOrdinal(28);
                tmp.Columns["RFCReceptorSAT"].SetOrdinal(29);
                tmp.Columns["RFCEmisorSAT"].SetOrdinal(30);
                tmp.Columns["NombreEmisorSAT"].SetOrdinal(31);
                tmp.Columns["UUIDPagoSAT"].SetOrdinal(32);
                tmp.Columns["FechaPagoSAT"].SetOrdinal(33);
                tmp.Columns["MonedaSAT"].SetOrdinal(34);
                tmp.Columns["UUIDFacturaSAT"].SetOrdinal(35);
                tmp.Columns["FechaFacturacionSAT"].SetOrdinal(36);
                tmp.Columns["FechaTimbradoSAT"].SetOrdinal(37);
                tmp.Columns["MonedaDRSAT"].SetOrdinal(38);
                tmp.Columns["ImportePagadoSAT"].SetOrdinal(39);
                tmp.Columns["ImporteFacturaSAT"].SetOrdinal(40);
                tmp.Columns.Remove("MetodoPagoSAT");
                tmp.Columns.Remove("Errores");
                tmp.Columns.Remove("TipoCambioDRSAT");
                tmp.Columns["DiferenciaFactura"].SetOrdinal(41);
                tmp.Columns["DiferenciaPago"].SetOrdinal(42);
                // The column is renamed before it is moved by its new name, and CSVResumenPagos
                // reads it as ValidarExistencia.
                tmp.Columns["ExisteSAT"].ColumnName = "ValidarExistencia";
                tmp.Columns["ValidarExistencia"].SetOrdinal(43);
                tmp.Columns["DatosCorrectos"].SetOrdinal(44);
                tmp.Columns["ExisteEmpresa"].SetOrdinal(45);
                tmp.Columns.Remove("FacturaObligatoria");
                tmp.Columns.Remove("EstatusFacturaSAT");
                tmp.Columns.Remove("EstatusFacturaERPEnSAT");
                tmp.Columns.Remove("SustitucionFactura");
                tmp.Columns.Remove("Notificar");
                tmp.Columns.Remove("ExistePagoSAT");
                tmp.Columns.Remove("TipoCambioSAT");
                // Only these two columns are checked before removal, so the detail source may or
                // may not carry them.
                if (tmp.Columns.Contains("FacturaObligatoria1"))
                {
                    tmp.Columns.Remove("FacturaObligatoria1");
                }
                if (tmp.Columns.Contains("CambioEstatus1"))
                {
                    tmp.Columns.Remove("CambioEstatus1");
                }
                tmp.Columns.Remove("CambioEstatus");
                tmp.Columns.Remove("ExisteEmpresaPago");
                tmp.Columns.Remove("DatosCorrectosPago");
                tmp.Columns.Remove("NUM_DOC");
                tmp.Columns.Remove("TipoCambioDR");
                tmp.Columns.Remove("MontoPagoSAT");
                // Errores is added empty here and filled from Mensajes, row by row, below.
                tmp.Columns.Add("Errores").SetOrdinal(46);
                tmp.Columns["Mensajes"].SetOrdinal(47);
                tmp.Columns["EstatusPagoSAT"].SetOrdinal(48);
                foreach (DataRow item in tmp.Rows)
                {
                    item["Selection"] = "False";
                    item["Errores"] = item["Mensajes"].ToString();
                }
            }
            return tmp;
        }

        #endregion

        #region "CargarExcel"
        /// <summary>
        /// Tries SpreadsheetGear first and, on any exception, reads the file again with ClosedXML.
        /// Only a failure of both reaches the outer catch, which then reports the ClosedXML error.
        /// </summary>
        private DataSet GetExcelDataSet(string FileName)
        {
            try
            {
                try
                {
                    return GetExcelData(FileName);
                }
                catch
                {
                    return GetExcelDataXLSX(FileName);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetExcelDataSet: {0}", ex.Message));
            }
        }

        private DataSet GetExcelData(string FileName)
        {
            IWorkbook workbook = null;
            try
            {
                // Returns every sheet of the workbook as a DataTable of FormattedText values, that
                // is, the cell contents as text.
                workbook = Factory.GetWorkbook(FileName);// Load the file into the Workbook object.
                return workbook.GetDataSet(GetDataFlags.FormattedText);
            }
            catch (Exception ex)
            {
                workbook = null;
                // Only the message survives the rethrow. GetExcelDataSet ignores it anyway and
                // falls back to ClosedXML.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Reads every worksheet with ClosedXML into a string DataTable named after the sheet,
        /// inside a DataSet named after the file. Each sheet takes two passes: the first finds the
        /// starting and the last column numbers, and the second copies each row's cells in that
        /// range. All values are taken as Value.ToString().
        /// </summary>
        private DataSet GetExcelDataXLSX(string FileName)
        {
            try
            {
                DataSet ds = null;
                using (XLWorkbook wbook = new XLWorkbook(FileName, XLEventTracking.Disabled))
                {
                    // ClosedXML numbers worksheets from 1, which is why the loop runs from 1 to
                    // num_hojas inclusive.
                    int num_hojas = wbook.Worksheets.Count();
                    ds = new DataSet(Path.GetFileName(FileName));

                    for (int sheet = 1; sheet <= num_hojas; sheet++)
                    {
                        var Sheet = wbook.Worksheet(sheet);

                        int colIni = 0;
                        int colFin = 0;

                        //Revisamos el total de celdas de la hoja
                        foreach (var row in Sheet.Rows())
                        {
                            foreach (var cell in row.Cells())
                            {
                                // colIni is the column of the first cell met in the scan, and
                                // colFin the highest column seen.
                                if (colIni == 0)
                                    colIni = cell.Address.ColumnNumber;

                                if (cell.Address.ColumnNumber > colFin)
                                    colFin = cell.Address.ColumnNumber;
                            }
                        }

                        // The table gets colFin columns counted from column A, even when the data
                        // starts further right. Data in columns C to F gives colIni 3 and colFin
                        // 6, so six columns Column_0 to Column_5 are created, the first four
                        // receive values, and the last two stay empty, which TextToRow turns into
                        // extra empty fields.
                        DataTable newTable = new DataTable(Sheet.Name);

                        //Creamos las columnas basandonos en el numero de celdas que contiene la hoja                        
                        for (int cicl = 0; cicl < colFin; cicl++)
                            newTable.Columns.Add(string.Format("Column_{0}", cicl), typeof(String));

                        //Pasamos la hoja de excel a el nuevo DataTable
                        foreach (var row in Sheet.Rows())
                        {
                            // A row is added for every row the sheet returns, and the cells are
                            // written into that newest row.
                            newTable.Rows.Add();
                            int colIndex = 0;
                            foreach (var cell in row.Cells(colIni, colFin))
                            {
                                // The value is written by position, which is why colIndex restarts
                                // at 0 for each row, whatever colIni is.
                                newTable.Rows[newTable.Rows.Count - 1][colIndex] = cell.Value.ToString();
                                colIndex++;
                            }
                        }

                        Sheet = null;

                        ds.Tables.Add(newTable);
                    }

                    wbook.Dispose();
                }
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetExcelDataXLSX: {0}", ex.Message));
            }
        }
        #endregion

        #region "Subida masiva de pagos ERP multi-empresa"

        /// <summary>
        /// Reads the branch list from EmpresasAuditaNETConfig.xml, resolved against the current
        /// working directory, and returns its Sucursal table with an added RFC column. For each
        /// branch it switches the global project to the branch's Proyecto and asks CLS_CompaniaBAL
        /// for the RFC; a branch with no company found keeps DBNull. It returns null when the file
        /// is missing, the DataSet has fewer than two tables, or Sucursal is empty.
        /// </summary>
        public DataTable CargarEmpresas()
        {
            // Saved before the loop, because each VerifySelectProject call overwrites
            // CONFIG.ProjectCode.
            string projectCode = CONFIG.ProjectCode;
            try
            {
                DataTable dtEmps = new DataTable();
                var ConfigFile = string.Format("EmpresasAuditaNETConfig.xml");

                if (File.Exists(ConfigFile))
                {
                    DataSet dsEmps = new DataSet();
                    dsEmps.ReadXml(ConfigFile);

                    if (dsEmps != null && dsEmps.Tables.Count > 1)
                        if (dsEmps.Tables["Sucursal"].Rows.Count > 0)
                        {
                            // The column is added before the loop, so every row has it, whether or
                            // not its RFC gets resolved.
                            dsEmps.Tables["Sucursal"].Columns.Add("RFC", typeof(String));
                            foreach (DataRow row in dsEmps.Tables["Sucursal"].Rows)
                            {
                                // Proyecto must be an integer id, or the conversion inside
                                // VerifySelectProject throws. CLS_CompaniaBAL is created only
                                // after the switch.
                                VerifySelectProject(row["Proyecto"].ToString());
                                CLS_CompaniaBAL comp = new CLS_CompaniaBAL();
                                CLS_CompaniaInfo empresaInfo = comp.GetCompaniaInfo();
                                if (empresaInfo != null && empresaInfo.Id > 0)
                                {
                                    row["RFC"] = empresaInfo.Rfc;
                                }
                            }
                            return dsEmps.Tables["Sucursal"];
                        }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("LoadEmpresas: {0}", ex.Message));
            }
            finally
            {
                // The starting project is restored even after an error. If the restore itself
                // throws, that exception replaces the method's result or its earlier error.
                VerifySelectProject(projectCode);
            }
        }

        /// <summary>
        /// Loads files for every branch in dtEmpresas into one table. In folder mode, each branch's
        /// own TxtPath is scanned after switching to its project. In file mode, the
        /// pipe-separated file list is processed once.
        /// </summary>
        public void CargarDatosMultiempresa(string filesPath, bool IsFile = false)
        {
            // Saved so that the finally block can switch back after the loop has changed the
            // project for each branch.
            string projectCode = CONFIG.ProjectCode;
            CargarEstructuraTabla();
            // One resultInfo serves all branches, so ErrorLoad gathers errors across them, while
            // TextToRow resets HasError for each file.
            resultInfo = new CLS_Result_Info();
            try
            {
                int filesCount = 0;
                foreach (DataRow row in dtEmpresas.Rows)
                {
                    VerifySelectProject(row["Proyecto"].ToString());
                    CLS_ConfigERP_BAL configBAL = new CLS_ConfigERP_BAL();
                    // Each branch's configuration is read after switching to that branch's
                    // project.
                    CLS_ConfigERPInfo configInfo = configBAL.GetEntityObjectTopOne();
                    if (!IsFile)
                    {
                        // A branch with an empty TxtPath is skipped, while a null TxtPath throws
                        // and ends the whole load as an ERROR event. filesPath is not used in this
                        // mode.
                        if (!string.IsNullOrEmpty(configInfo.TxtPath.Trim()))
                        {
                            // BEGIN is fired once for every branch with a TxtPath, so a
                            // multi-branch load sends several.
                            DirectoryInfo d = new DirectoryInfo(configInfo.TxtPath);

                            //PROGRAMACIÓN DEL CALLBACK
                            CallBack.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BEGIN" });

                            if (d.GetFiles("*.txt").Length != 0 || d.GetFiles("*.xls*").Length != 0)
                            {
                                // These files are queued for moving to the folders of the
                                // ConfigInfo property, not to the branch's own, because
                                // ProcesarArchivos reads ConfigInfo.
                                filesCount += d.GetFiles("*.txt").Length;
                                foreach (FileInfo file in d.GetFiles("*.txt"))
                                {
                                    TextToRow(CallBack, file.FullName, file.Name);
                                }

                                filesCount += d.GetFiles("*.xls*").Length;
                                foreach (FileInfo file in d.GetFiles("*.xls*"))
                                {
                                    TextToRow(CallBack, file.FullName, file.Name);
                                }
                            }
                        }
                    }
                    else
                    {
                        var files = filesPath.Split('|');
                        // The list is loaded once, in the first branch: CreateRow checks each
                        // line's RFC against every branch.
                        filesCount = files.Length;
                        foreach (var file in files)
                        {
                            FileInfo fi = new FileInfo(file);
                            TextToRow(CallBack, file, fi.Name);
                        }
                        // The loop stops after the first branch, and the global project stays on
                        // that branch until the finally block restores it.
                        break;
                    }
                }


                //PROGRAMACIÓN DE CALLBACK
                CallBack.FireEvent(new CLS_BackgroundResponseInfo
                {
                    StepCustom = "REFRESHSOURCE",
                    TableValue = this.dtLayoutPagos
                });

                // In folder mode, filesCount is the sum over all branches.
                CallBack.FireEvent(new CLS_BackgroundResponseInfo
                {
                    StepCustom = "FINISHED",
                    MssgGral = filesCount > 0 ? "Archivo(s) importado(s) correctamente." : "No se encontraron archivos validos"
                });
            }
            catch (Exception ex)
            {
                // An exception from any branch stops the remaining branches and skips
                // REFRESHSOURCE, so rows already loaded are not sent.
                CallBack.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "ERROR", MssgError = string.Format("CargarDatos: {0}", ex.Message) });
            }
            finally
            {
                VerifySelectProject(projectCode);
            }
        }

        #region Verificar Proyecto
        /// <summary>
        /// Makes the given project current for the whole process. It finds the project's settings
        /// locally, or through the Service SOAP client when they are absent, copies them into the
        /// static CONFIG fields, rebuilds the three connection strings and checks that the system
        /// database answers. It throws when the service does not know the project or the connection
        /// test fails, by which time CONFIG has already been overwritten.
        /// </summary>
        public void VerifySelectProject(string ProjectId)
        {
            CLS_Project projectBAL = new CLS_Project();
            // ProjectId is parsed here, so a non-numeric value throws FormatException before any
            // CONFIG field changes.
            LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo project = projectBAL.GetProjectFromSys(Convert.ToInt32(ProjectId));

            if (project == null)
            {

                using (Service factory = new Service())
                {
                    // The SOAP header carries the user name and password values after they pass
                    // through CLS_Encryption.Encrypt, and the client is disposed after the single
                    // lookup.
                    factory.AuthSoapHdValue = new AuthSoapHd();
                    factory.AuthSoapHdValue.UserName = CLS_Encryption.Encrypt("service_user");
                    factory.AuthSoapHdValue.Password = CLS_Encryption.Encrypt("<PASSWORD>");

                    LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.CLS_ProjectInfo server_project = factory.GetProject(Convert.ToInt32(ProjectId));

                    if (server_project == null)
                    {
                        throw new Exception(string.Format("No fue posible encontrar al proyecto [{0}] especificado en el Projects.sys", ProjectId));
                    }
                    project = new LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo();
                    project.EstuderDatabase = server_project.EstuderDatabsase;
                    project.PasswordDatabase = server_project.PasswordDatabase;
                    project.EbookDatabase = server_project.EbookDatabase;
                    project.PasswordPassword = server_project.PasswordPassword;
                    project.ConfigurationName = server_project.ConfigurationName;
                    project.PasswordServer = server_project.PasswordServer;
                    project.PasswordUser = server_project.PasswordUser;
                    // A project built from the service gets IdSerial 0 and an empty LicenseSerial,
                    // which become LicenseCode '0' and an empty LicenseSerial in CONFIG.
                    project.IdSerial = 0;
                    project.Id = server_project.Id;
                    project.LicenseObjectId = server_project.LicenseObjectId;
                    project.LicenseSerial = string.Empty;
                }
            }
            CONFIG.DbEstuder = project.EstuderDatabase;
            CONFIG.DbPass = project.PasswordDatabase;
            CONFIG.DbSystem = project.EbookDatabase;
            CONFIG.Password = project.PasswordPassword;
            CONFIG.ProjectName = project.ConfigurationName;
            CONFIG.Server = project.PasswordServer;
            CONFIG.Username = project.PasswordUser;
            CONFIG.LicenseCode = project.IdSerial.ToString();
            CONFIG.ProjectCode = project.Id.ToString();
            CONFIG.LicenseObjectId = project.LicenseObjectId;
            CONFIG.LicenseSerial = project.LicenseSerial;

            // A non-empty Username gives SQL-authentication strings of the form
            // server=...;uid=...;pwd=...;database=..., while an empty one gives
            // integrated-security strings. All three strings share the server and credentials and
            // differ only in the database.
            if (!string.IsNullOrEmpty(CONFIG.Username))
            {
                CONFIG.SystemConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}"
                                                        , CONFIG.Server.ToString().Trim()
                                                        , CONFIG.Username.ToString().Trim()
                                                        , CONFIG.Password.ToString().Trim()
                                                        , CONFIG.DbSystem.ToString().Trim());

                CONFIG.PassConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}"
                                                        , CONFIG.Server.ToString().Trim()
                                                        , CONFIG.Username.ToString().Trim()
                                                        , CONFIG.Password.ToString().Trim()
                                                        , CONFIG.DbPass.ToString().Trim());

                CONFIG.EstuderConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}"
                                                        , CONFIG.Server.ToString().Trim()
                                                        , CONFIG.Username.ToString().Trim()
                                                        , CONFIG.Password.ToString().Trim()
                                                        , CONFIG.DbEstuder.ToString().Trim());
            }
            else
            {
                CONFIG.SystemConnectionString = string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}", CONFIG.DbSystem.ToString().Trim(), CONFIG.Server.ToString().Trim());
                CONFIG.PassConnectionString = string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}", CONFIG.DbPass.ToString().Trim(), CONFIG.Server.ToString().Trim());
                CONFIG.EstuderConnectionString = string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}", CONFIG.DbEstuder.ToString().Trim(), CONFIG.Server.ToString().Trim());
            }

            // CONN_STRING_SIST takes the Estuder string and CONN_STRING_BOOK the system string, so
            // these names do not pair one to one with the strings built above.
            CONFIG.CONN_STRING_SIST = CONFIG.EstuderConnectionString;
            CONFIG.CONN_STRING_PASS = CONFIG.PassConnectionString;
            CONFIG.CONN_STRING_BOOK = CONFIG.SystemConnectionString;
            CONFIG.CLAVE_SISTEMA = AuditaNETDorvitec.Properties.Resources.ProgramName;

            // Only the system connection is tested. A failure throws after CONFIG already points
            // at the new project; CargarEmpresas and CargarDatosMultiempresa switch back in their
            // finally blocks.
            if (!SqlHelper.VerifyDatabaseConnection(CONFIG.SystemConnectionString))
                throw new Exception(String.Format("No fue posible contectarse al proyecto especificado: {0}", ProjectId));
        }

        #endregion
        #endregion
    }
}
