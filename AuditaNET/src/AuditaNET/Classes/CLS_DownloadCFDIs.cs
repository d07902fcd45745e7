using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Diagnostics;

using LORVAVEX.MINETRA.Satelites.AuditaNET.Core;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.Bitacora;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;

using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.ProcLORVAVEX_Base;
using LORVAVEX.PROCNASA.ProcLORVAVEX_Base.Interface;
using LORVAVEX.PROCNASA.ProcLORVAVEX_Base.Presentation;

using System.Data;
using System.ComponentModel;

namespace AuditaNET.Classes
{
    class CLS_DownloadCFDIs
    {
        /// <summary>
        /// Read by every query helper below; the constructor fills it from the global configuration
        /// before any query runs.
        /// </summary>
        public string ConnectionString { get; set; }
        CLS_GeneralConfig_BAL GeneralConfigBAL;
        CLS_GeneralConfig_Info GeneralConfigInfo;

        /// <summary>
        /// Counts consecutive failed batch attempts in TryToDownload and is reset to 0 after a
        /// successful one.
        /// </summary>
        int IntentosDescarga = 0;
        int ProcessId = 0;
        /// <summary>
        /// Both paths are set in DownloadCFDIs as the configured folder plus a subfolder named
        /// after the process id.
        /// </summary>
        string RutaFactEmitidas = string.Empty;
        string RutaFactRecibidas = string.Empty;
        /// <summary>
        /// Process-level choice read from GetDownloadCFDITypes; it decides which folders are
        /// created and checked, while each row's own CFDIType picks its target folder.
        /// </summary>
        TipoComprobante ProcessingCFDIType;
        /// <summary>
        /// Read from SATProcess; when false, a UUID that ExistXMLgMaestraSAT reports is not
        /// downloaded again.
        /// </summary>
        bool Overwrite;
        /// <summary>
        /// Holds one entry per failed validation of a UUID, so the same UUID may appear up to three
        /// times; it persists across batches of this job.
        /// </summary>
        List<string> NoValidCFDIList = new List<string>();
        /// <summary>
        /// Suffix counter shared by the table and relation rename handlers; IsXmlValid resets it to
        /// 0 before each load.
        /// </summary>
        int DataSetCounter = 0;

        /// <summary>
        /// Maximum rows requested from GetFoundedCFDIs per batch.
        /// </summary>
        int BatchSize = 100;
        int BatchNumber = 1;
        /// <summary>
        /// Sum of the rows in every batch fetched inside the loop; the first batch, fetched before
        /// the loop, is not added.
        /// </summary>
        int ContFilesProcessed = 0;
        /// <summary>
        /// When ContFilesProcessed reaches this count, the job launches a new download and ends
        /// itself.
        /// </summary>
        int MaxFilesForProcess = 1000;
        // Launch mssgs
        string MssgProcessNew = "ProcesoDescargaNuevo";

        /// <summary>
        /// Holds the message of the exception caught in DownloadCFDIs, so the finally block and the
        /// constructor can tell a relaunch from a real failure.
        /// </summary>
        string ErrorMssg = string.Empty;
        /// <summary>
        /// Text searched for in each downloaded file; finding it means the file is a message page
        /// and not an XML.
        /// </summary>
        string Limit2000Mssg = @"Ya no puedes descargar más documentos";
        /// <summary>
        /// Exception message ParallelDownload raises once LimitGralMssg is set; TryToDownload looks
        /// for it to stop retrying.
        /// </summary>
        string Limit2000Code = "Limite2000";
        /// <summary>
        /// Filled with the text extracted from a message page; once set it stays set for the rest
        /// of the job.
        /// </summary>
        string LimitGralMssg = string.Empty;
        /// <summary>
        /// Bounds how long WaitToReady keeps trying to open a file; its Elapsed handler sets
        /// ExpiredTime.
        /// </summary>
        System.Timers.Timer ReadyTimer = new System.Timers.Timer();
        /// <summary>
        /// Set by ReadyTimer_Tick and polled by WaitToReady's loop; each WaitToReady call clears it
        /// first.
        /// </summary>
        bool ExpiredTime = false;
        /// <summary>
        /// Set when the last GetFoundedCFDIs failed: its empty batch is not the end of the job.
        /// </summary>
        bool FoundedCFDIsFailed = false;

        /// <summary>
        /// The whole job runs synchronously here, so constructing the object blocks until the
        /// download ends, fails or relaunches. Exceptions are not rethrown: any failure is stored
        /// as the process comment instead.
        /// </summary>
        public CLS_DownloadCFDIs(int ProcessId)
        {
            try
            {
                // At construction the property has not been set yet, so the global system
                // connection string is used.
                if (string.IsNullOrEmpty(ConnectionString))
                    ConnectionString = GLOBAL.CONFIG.SystemConnectionString;

                this.ProcessId = ProcessId;
                // Attached before DownloadCFDIs so that WaitToReady's timeout works from the first
                // file.
                ReadyTimer.Elapsed += ReadyTimer_Tick;

                // DownloadCFDIs wraps and rethrows its errors, so the catch below is the final
                // handler of every failure.
                DownloadCFDIs();
            }
            catch (Exception ex)
            {
                // A relaunch also arrives here as an exception; its message is in ErrorMssg, and
                // in that case no comment is written because the new process continues the work.
                if (!ErrorMssg.Contains(MssgProcessNew))
                {
                    // Set Comments
                    SetSatProcessComment(this.ProcessId, Funciones.StringLimit($"Descarga:{ex.Message}", 399, "..."));
                }
            }
        }

        #region FILEWATCHER
        /// <summary>
        /// Takes the created file's name without extension as the UUID and marks that row as
        /// downloaded with status OK; if that throws, a line with the path and error is appended to
        /// LOG.txt in the parent of the file's folder, e.g. C:\F\42\abc.xml logs to C:\F\LOG.txt.
        /// Errors while logging are ignored.
        /// </summary>
        private void onCreated(object sender, FileSystemEventArgs e)
        {
            try
            {
                string fileName = Path.GetFileNameWithoutExtension(e.Name).ToString();

                // Update UUID like Saved
                SetCFDIDownloadStatus(ProcessId, fileName, true, "OK");
            }
            catch (Exception ex)
            {
                try
                {
                    // Going to the parent puts the log next to the per-process folders and not
                    // among the XML files.
                    DirectoryInfo dirInfo = new DirectoryInfo(Path.GetDirectoryName(e.FullPath));
                    var file = Path.Combine(dirInfo.Parent.FullName, "LOG.txt");
                    if (!File.Exists(file))
                        File.Create(file).Close();
                    File.AppendAllLines(file, new string[] { $"{e.FullPath} - {ex.Message}" });
                }
                catch
                {
                }
            }
        }
        #endregion

        #region DATASET DATATABLE
        /// <summary>
        /// Runs after each relation is added during DataSet.ReadXml and appends the shared counter
        /// to both the child table's name and the relation's name, then advances the counter.
        /// </summary>
        private void Relations_CollectionChanged(object sender, System.EventArgs e)
        {
            // The handler is declared with plain EventArgs, so the arguments are cast back to
            // CollectionChangeEventArgs to reach the relation.
            CollectionChangeEventArgs ccea = (CollectionChangeEventArgs)e;
            DataRelation relation = (DataRelation)ccea.Element;
            relation.ChildTable.TableName = relation.ChildTable.TableName + DataSetCounter.ToString();
            relation.RelationName = relation.RelationName + DataSetCounter.ToString();
            DataSetCounter++;
        }
        #endregion

        #region DOWNLOAD CFDIs
        /// <summary>
        /// Main batch loop: reads the process row, fetches a first batch, and then alternates
        /// TryToDownload with re-reading the process row and fetching the next batch. Errors are
        /// wrapped with the method name and rethrown; the finally block runs on success and on
        /// failure alike.
        /// </summary>
        void DownloadCFDIs()
        {
            try
            {
                // GetDownloadCFDITypes returns 0, 1 or 2, which line up with Emitidos, Recibidos
                // and Ambos.
                ProcessingCFDIType = (TipoComprobante)GetDownloadCFDITypes(ProcessId);
                // Build Path
                CLS_GeneralConfig_BAL generalConfigBAL = new CLS_GeneralConfig_BAL();
                CLS_GeneralConfig_Info generalConfigInfo = new CLS_GeneralConfig_Info();
                generalConfigInfo = generalConfigBAL.GetGeneralConfigInfo();
                // Example: a configured folder "Emitidas" and process 42 give the full path of
                // Emitidas plus "\42", so each process writes to its own subfolder.
                RutaFactEmitidas = Path.Combine(Path.GetFullPath(generalConfigInfo.FolderFacturasEmitidas), ProcessId.ToString());
                RutaFactRecibidas = Path.Combine(Path.GetFullPath(generalConfigInfo.FolderFacturasRecibidas), ProcessId.ToString());

                // Folders are created only for the selected types; with Ambos both are created.
                if (ProcessingCFDIType == TipoComprobante.Emitidos || ProcessingCFDIType == TipoComprobante.Ambos)
                    if (!Directory.Exists(RutaFactEmitidas))
                        Directory.CreateDirectory(RutaFactEmitidas);

                if (ProcessingCFDIType == TipoComprobante.Recibidos || ProcessingCFDIType == TipoComprobante.Ambos)
                    if (!Directory.Exists(RutaFactRecibidas))
                        Directory.CreateDirectory(RutaFactRecibidas);

                // With no SATProcess row for this id, nothing is downloaded, but the finally block
                // still marks the process finished.
                DataTable dtSATProcess = GetSATProcess(ProcessId);

                bool CanDownload = false;
                string Cookie = string.Empty;
                DataTable dtCFDIsBatch = null;
                bool LostConnection = false;

                if (dtSATProcess.Rows.Count > 0)
                {
                    //Can Download Batch?
                    CanDownload = Convert.ToBoolean(dtSATProcess.Rows[0]["SearchFinished"]);
                    Cookie = Convert.ToString(dtSATProcess.Rows[0]["Cookie"]);
                    // Overwrite registers
                    Overwrite = Convert.ToBoolean(dtSATProcess.Rows[0]["Overwrite"]);

                    // An empty SkipUUID adds no exclusion, so the query only filters pending rows.
                    dtCFDIsBatch = GetFoundedCFDIs(ProcessId, BatchSize, string.Empty);

                    if (dtCFDIsBatch != null)
                    {
                        // Keeps going while the search is not finished, while rows are pending, or
                        // while the last query failed. Example: SearchFinished = 1, an empty batch
                        // and no failed query end the loop; SearchFinished = 0 keeps it polling
                        // even with empty batches.
                        while (!CanDownload || dtCFDIsBatch.Rows.Count > 0 || FoundedCFDIsFailed)
                        {
                            // TryToDownload is called even for an empty batch; then the internet
                            // check still runs but the parallel loop has no rows.
                            TryToDownload(dtCFDIsBatch, Cookie);

                            // Re-read on each pass so a change to SearchFinished or Cookie in the
                            // database applies to the next batch.
                            dtSATProcess = GetSATProcess(ProcessId);
                            if (dtSATProcess.Rows.Count > 0)
                            {
                                //Can Download Batch?
                                CanDownload = Convert.ToBoolean(dtSATProcess.Rows[0]["SearchFinished"]);
                                Cookie = Convert.ToString(dtSATProcess.Rows[0]["Cookie"]);
                            }

                            // The same top-N query works as paging because rows handled in the
                            // previous batch now have Downloaded = 1 or a 'Descargado:' URL and
                            // drop out of the pending set.
                            dtCFDIsBatch = GetFoundedCFDIs(ProcessId, BatchSize, string.Empty);

                            // When nothing can be downloaded yet, the loop waits 5 seconds so it
                            // does not poll the database continuously while the search is still
                            // adding rows, or before it asks again for the rows a failed query
                            // did not return.
                            if (dtCFDIsBatch == null)
                                Thread.Sleep(5000);
                            else if ((!CanDownload || FoundedCFDIsFailed) && dtCFDIsBatch.Rows.Count <= 0)
                                Thread.Sleep(5000);

                            if (dtCFDIsBatch != null && CanDownload && dtCFDIsBatch.Rows.Count <= 0)
                                LostConnection = true;

                            // Example: with batches of 100, the tenth full batch fetched in the
                            // loop brings the count to 1000 and triggers the relaunch below.
                            ContFilesProcessed += dtCFDIsBatch.Rows.Count;

                            // The new download is launched before this job stops, so the remaining
                            // pending rows are picked up by the new process.
                            if (ContFilesProcessed >= MaxFilesForProcess)
                            {
                                // relanzamos proceso
                                CLS_SATProcess.CurrentSettings = new CLS_SATProcess_Info();
                                CLS_SATProcess.CurrentSettings.Id = ProcessId;
                                CLS_SATProcess.LaunchDownload();
                                // Throwing this message sends control through the catch, which
                                // stores it in ErrorMssg, so the finally block skips the closing
                                // updates and the constructor skips the comment.
                                throw new Exception(MssgProcessNew);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMssg = ex.Message;
                throw new Exception($"DownloadCFDIs: {ex.Message}");
            }
            finally
            {
                // ErrorMssg is empty after a normal finish, so these closing steps run on success
                // and on any error other than a relaunch.
                if (!ErrorMssg.Contains(MssgProcessNew))
                {
                    // An empty UUID applies the cancelled status to every matching row of the
                    // process; these rows are never returned by GetFoundedCFDIs, so this gives
                    // them their final status.
                    SetCFDIStatusCancelled(ProcessId, string.Empty);

                    SetProccesAsDownloadFinished(ProcessId);
                    // Set totals
                    CLS_ResultSATProcess_BAL.UpdateAmounts(ProcessId);
                }
            }
        }

        /// <summary>
        /// Runs one batch and retries it after failures, sharing the IntentosDescarga counter
        /// across recursive calls. Example: the first failure sets the counter to 1 and retries
        /// after 6 seconds; the eleventh consecutive failure makes it 11, which writes the error to
        /// all pending rows and throws, so a batch gets at most 11 attempts.
        /// </summary>
        void TryToDownload(DataTable TableCFDIs, string Cookie)
        {
            try
            {
                // A missing connection counts as a failed attempt and goes through the same retry
                // path.
                if (!CLS_Internet.isConnectedtoInternet())
                    throw new Exception("Error en la conexión a Internet");

                ParallelDownload(TableCFDIs, Cookie);

                IntentosDescarga = 0;

            }
            catch (Exception ex)
            {
                // Debug
                Console.WriteLine(ex.Message);

                IntentosDescarga += 1;

                // The limit is not retried: the extracted page message is thrown so the
                // constructor stores it as the comment. ParallelDownload's message begins with its
                // own prefix, which is why Contains is used.
                if (ex.Message.Contains(Limit2000Code))
                    throw new Exception(LimitGralMssg);

                if (IntentosDescarga <= 10)
                {
                    Thread.Sleep(6000);
                    // The recursive call runs inside this catch, so an exception thrown by it
                    // after the last retry leaves this method directly instead of being caught
                    // here again.
                    TryToDownload(TableCFDIs, Cookie);
                }
                else
                {
                    // Last message descargado
                    SetCFDIDownloadErrorStatus(ProcessId, string.Empty, Funciones.StringLimit(ex.Message, 100, "..."));
                    // The UUID argument is empty, so every not-yet-downloaded row of the process
                    // gets this message in its URL status and leaves the pending set.
                    throw new Exception(ex.Message);
                }
            }
        }

        /// <summary>
        /// Downloads every row with a URL in parallel into the folder for its CFDIType, then checks
        /// each file in order and updates row statuses. Returns true on success and also when a
        /// TimeoutException or WebException reaches the outer catches, which only log.
        /// </summary>
        bool ParallelDownload(DataTable TableCFDIs, string Cookie)
        {
            try
            {
                // Both checks throw only when a folder needed by the process-level type was never
                // set.
                if (string.IsNullOrEmpty(RutaFactEmitidas) && (ProcessingCFDIType == TipoComprobante.Emitidos || ProcessingCFDIType == TipoComprobante.Ambos))
                    throw new Exception("Ruta de descarga no especificada");

                if (string.IsNullOrEmpty(RutaFactRecibidas) && (ProcessingCFDIType == TipoComprobante.Recibidos || ProcessingCFDIType == TipoComprobante.Ambos))
                    throw new Exception("Ruta de descarga no especificada");

                string RutaFactEmitidasBatch = RutaFactEmitidas;
                if (ProcessingCFDIType == TipoComprobante.Emitidos || ProcessingCFDIType == TipoComprobante.Ambos)
                    if (!Directory.Exists(RutaFactEmitidasBatch))
                        Directory.CreateDirectory(RutaFactEmitidasBatch);

                string RutaFactRecibidasBatch = RutaFactRecibidas;
                if (ProcessingCFDIType == TipoComprobante.Recibidos || ProcessingCFDIType == TipoComprobante.Ambos)
                    if (!Directory.Exists(RutaFactRecibidasBatch))
                        Directory.CreateDirectory(RutaFactRecibidasBatch);

                // Collects UUIDs that were skipped because they already exist, so the validation
                // pass does not treat their missing files as failures. Parallel bodies add to it,
                // hence the lock below.
                List<string> XMLsExists = new List<string>();

                // Exceptions thrown inside the bodies reach this method wrapped by Parallel.For in
                // an AggregateException, so they land in the general catch below and not in the
                // WebException one.
                Parallel.For(0, TableCFDIs.Rows.Count, (index, loopState) =>
                {
                    if (!string.IsNullOrEmpty(TableCFDIs.Rows[index]["URL"].ToString()))
                    {
                        // Each iteration uses its own WebClient because one WebClient instance
                        // cannot run concurrent downloads; every request carries the cookie read
                        // from SATProcess.
                        WebClient client = new WebClient();
                        client.Headers.Add(HttpRequestHeader.Cookie, Cookie);
                        try
                        {
                            // Determinamos el tipo de Factura a descargar
                            TipoComprobante tipoComprobante = (TipoComprobante)TableCFDIs.Rows[index]["CFDIType"];

                            string Path = string.Empty;
                            switch (tipoComprobante)
                            {
                                case TipoComprobante.Emitidos: Path = RutaFactEmitidasBatch; break;
                                case TipoComprobante.Recibidos: Path = RutaFactRecibidasBatch; break;
                            }
                            // A row whose CFDIType is Ambos, or any value other than Emitidos or
                            // Recibidos, leaves Path empty and fails here.
                            if (string.IsNullOrEmpty(Path))
                                throw new Exception("No se pudo identificar el tipo de CFD (Emitido, Recibido)");

                            // Concatenate FileName
                            string FileName = System.IO.Path.Combine(Path, TableCFDIs.Rows[index]["UUID"].ToString() + ".xml");

                            // Delete File
                            if (File.Exists(FileName))
                                File.Delete(FileName);

                            // The old file has already been deleted at this point, so when a UUID
                            // is skipped as existing no local copy remains; the validation pass
                            // relies on XMLsExists to skip it.
                            if (Overwrite)
                                client.DownloadFile(TableCFDIs.Rows[index]["URL"].ToString(), FileName);
                            else
                            {
                                // When CLS_SATProcess_DAL.ExistXMLgMaestraSAT reports the UUID,
                                // the file is not downloaded again.
                                if (!CLS_SATProcess_DAL.ExistXMLgMaestraSAT(TableCFDIs.Rows[index]["UUID"].ToString()))
                                    client.DownloadFile(TableCFDIs.Rows[index]["URL"].ToString(), FileName);
                                else
                                {
                                    lock (XMLsExists) XMLsExists.Add(TableCFDIs.Rows[index]["UUID"].ToString());
                                    // Downloaded stays 0, but the 'Descargado:' URL status removes
                                    // the row from later batches.
                                    SetCFDIDownloadStatus(ProcessId, TableCFDIs.Rows[index]["UUID"].ToString(), false, "El comprobante ya existe");
                                }
                            }
                        }
                        catch (WebException ex)
                        {
                            Console.WriteLine("WebException: " + ex.Message);
                            // set last UUID
                            SetCFDIDownloadErrorStatus(ProcessId, TableCFDIs.Rows[index]["UUID"].ToString(), Funciones.StringLimit(ex.Message, 100, "..."));
                            // Stop keeps new iterations from starting; iterations already running
                            // still finish before the exception surfaces.
                            loopState.Stop();
                            throw new Exception("La descarga se detuvo por problemas con el Internet");
                        }
                    }
                });

                // Validate Downloaded
                string UUIDBatch = string.Empty;
                bool ErrorSAT = false;
                // Runs sequentially after all downloads have finished, so XMLsExists and
                // NoValidCFDIList can be read and changed here without locks.
                foreach (DataRow Row in TableCFDIs.Rows)
                {
                    string UUID = Row["UUID"].ToString();

                    if (XMLsExists.Contains(UUID))
                        continue;

                    // Rows with an empty URL were not downloaded above but are still checked here,
                    // so unless a file is already in place they count as a failed attempt.
                    TipoComprobante tipoComprobante = (TipoComprobante)Row["CFDIType"];
                    string Path = string.Empty;
                    switch (tipoComprobante)
                    {
                        case TipoComprobante.Emitidos: Path = RutaFactEmitidasBatch; break;
                        case TipoComprobante.Recibidos: Path = RutaFactRecibidasBatch; break;
                    }
                    // Concatenate FileName
                    string FileName = System.IO.Path.Combine(Path, Row["UUID"].ToString() + ".xml");
                    // An empty result means the file could be opened for reading; any other text
                    // means it was missing or still locked when the 5-second timer expired.
                    string xmlFileLocked = WaitToReady(FileName);
                    CLS_IoXML_BAL XMLBAL = new CLS_IoXML_BAL();
                    string textFile = XMLBAL.ReadTextFile(FileName, null);

                    if (textFile.Contains(Limit2000Mssg))
                        LimitGralMssg = textFile.Substring(textFile.IndexOf("<span id=\"lblMensaje\">") + 22, textFile.IndexOf("</span>") - textFile.IndexOf("<span id=\"lblMensaje\">") - 22);
                    else
                    {
                        // The file must be openable and must also load into a DataSet; either
                        // failure counts against the UUID.
                        if (string.IsNullOrEmpty(xmlFileLocked) && IsXmlValid(FileName))
                        {
                            // Builds a quoted, comma-separated list for one IN clause, e.g.
                            // 'a','b', with quotes inside each UUID doubled.
                            UUIDBatch += string.IsNullOrEmpty(UUIDBatch) ? $"'{EscapeSql(UUID)}'" : $",'{EscapeSql(UUID)}'";
                            // A valid download clears any earlier failures recorded for this UUID.
                            NoValidCFDIList.RemoveAll(x => x == UUID);
                        }
                        else
                        {
                            ErrorSAT = true;
                            var CountInvalid = NoValidCFDIList.Count(value => value == UUID);
                            // Counts 0, 1 and 2 just add another entry, so the row stays pending
                            // and comes back in a later batch; on the fourth consecutive failure
                            // the count is 3 and the row gets the portal error status and leaves
                            // the pending set.
                            if (CountInvalid < 3)
                            {
                                NoValidCFDIList.Add(UUID);
                            }
                            else
                            {
                                SetCFDIDownloadStatus(ProcessId, UUID, false, "Error en el portal del SAT");
                                NoValidCFDIList.RemoveAll(x => x == UUID);
                            }
                        }
                    }
                }

                // Execute Update set multiples uUIDs
                if (!string.IsNullOrEmpty(UUIDBatch))
                    SetCFDIsDownloadStatus(ProcessId, UUIDBatch, true, "OK");

                // Pauses 3 seconds after a batch with invalid files before control returns to the
                // main loop.
                if (ErrorSAT)
                    Thread.Sleep(3000);

                // Valid rows of this batch are already marked above; only then is the limit
                // raised, so their status is kept.
                if (!string.IsNullOrEmpty(LimitGralMssg))
                    throw new Exception(Limit2000Code);
            }
            catch (TimeoutException ex)
            {
                // Debug
                Console.WriteLine($"ParallelDownload: {ex.Message}");
            }
            catch (WebException ex)
            {
                // Debug
                Console.WriteLine($"ParallelDownload: {ex.Message}");
            }
            catch (Exception ex)
            {
                // Keeps the inner message after the prefix so TryToDownload can still match
                // Limit2000Code with Contains.
                string mssgEx = $"ParallelDownload: {ex.Message}";
                // Debug
                Console.WriteLine(mssgEx);

                throw new Exception(mssgEx);
            }

            return true;
        }

        /// <summary>
        /// Loads the file into a throwaway DataSet with handlers that add a counter suffix to each
        /// new table and relation name. Returns true when the load succeeds or when the error text
        /// contains one of the two accepted phrases, and false for every other error, including a
        /// missing file.
        /// </summary>
        public bool IsXmlValid(string XmlFullPath)
        {
            try
            {
                DataSet dsXML = new DataSet();
                // Rename repeated tables and relations
                DataSetCounter = 0;
                // Changing fires before each table is added, so every table gets the current
                // counter appended to its name, e.g. the first becomes name0, the next name1.
                dsXML.Tables.CollectionChanging += Tables_CollectionChanging;
                dsXML.Relations.CollectionChanged += Relations_CollectionChanged;
                dsXML.ReadXml(XmlFullPath);
                dsXML.Dispose();

                return true;
            }
            catch (Exception ex)
            {
                // Messages are lowercased first, so the phrase match ignores case; these errors
                // still count as a valid download.
                if (ex.Message.ToLower().Contains("cannot add a column named"))
                    return true;
                if (ex.Message.ToLower().Contains("informacionaduanera"))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Appends the shared counter to the table being added and advances it; the counter is
        /// shared with Relations_CollectionChanged.
        /// </summary>
        private void Tables_CollectionChanging(object sender, CollectionChangeEventArgs e)
        {
            DataTable dtChangin = (DataTable)e.Element;
            dtChangin.TableName += DataSetCounter.ToString();
            DataSetCounter++;
        }

        /// <summary>
        /// Retries opening the file every 100 ms until it opens, it is missing, or ReadyTimer fires
        /// after 5 seconds. Returns an empty string when the file could be opened, otherwise a
        /// fixed error message.
        /// </summary>
        string WaitToReady(string FileName)
        {
            ExpiredTime = false;
            ReadyTimer.Interval = 5000;
            ReadyTimer.Start();
            bool ready = true;

            while (ready)
            {
                try
                {
                    if (ExpiredTime)
                        return "Por error del SAT, el archivo no se descargó.";

                    if (!File.Exists(FileName))
                        return "Por error del SAT, el archivo no se descargó.";

                    // Opening for read throws while another handle holds the file; the catch
                    // sleeps and loops again.
                    FileStream fs = File.OpenRead(FileName);
                    ready = false;
                    fs.Close();
                }
                catch
                { Thread.Sleep(100); }
            }
            ReadyTimer.Stop();
            return string.Empty;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so this only sets the flag
        /// that WaitToReady's loop checks, and stops the timer so it fires once.
        /// </summary>
        private void ReadyTimer_Tick(object sender, EventArgs e)
        {
            ExpiredTime = true;
            ReadyTimer.Stop();

        }
        #endregion

        #region LAUNCHS        
        /// <summary>
        /// Starts a separate hidden AuditaNET.exe to import one batch of emitted invoices (type 0).
        /// The argument order is login, password (empty: the child takes it from the environment),
        /// satellite code, process, type, batch and last batch, each quoted as one argument.
        /// </summary>
        public static void LaunchImport(int ProcessId, int BatchNumer, int LastBatch)
        {
            Process p = new Process();
            p.StartInfo.FileName = System.IO.Path.Combine(Application.StartupPath, "AuditaNET.exe");
            // login, pasword, satellite, processId, tipoComprobante, batchNumber
            // tipo 0 : Emitidos
            // tipo 1 : Recibidos
            string Arguments = string.Join(" ", new[] { GLOBAL.gUsuario.Login, string.Empty, "ANBN", ProcessId.ToString(), "0", BatchNumer.ToString(), LastBatch.ToString() }.Select(Forms.SATProcess.xANC240010.QuoteArgument));
            p.StartInfo.Arguments = Arguments;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // The child process runs on its own; this method does not wait for it or check its
            // exit code.
            p.Start();
        }

        /// <summary>
        /// Same launch as LaunchImport, but passes type 1 for received invoices in the fifth
        /// argument.
        /// </summary>
        public static void LaunchImportReceived(int ProcessId, int BatchNumer, int LastBatch)
        {
            Process p = new Process();
            p.StartInfo.FileName = System.IO.Path.Combine(Application.StartupPath, "AuditaNET.exe");
            // login, pasword, satellite, processId, tipoComprobante, batchNumber
            // tipo 0 : Emitidos
            // tipo 1 : Recibidos
            string Arguments = string.Join(" ", new[] { GLOBAL.gUsuario.Login, string.Empty, "ANBN", ProcessId.ToString(), "1", BatchNumer.ToString(), LastBatch.ToString() }.Select(Forms.SATProcess.xANC240010.QuoteArgument));
            p.StartInfo.Arguments = Arguments;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.Start();
        }

        /// <summary>
        /// Turns a UUID list into the quoted, comma-separated form GetFoundedCFDIs expects in
        /// SkipUUID. Example: a and b'c give 'a','b''c'; an empty list gives an empty string, which
        /// means no exclusion.
        /// </summary>
        public string SkipDownloadList(List<string> UUIDList)
        {
            try
            {
                string Result = string.Empty;

                foreach (string UUID in UUIDList)
                {
                    if (string.IsNullOrEmpty(Result))
                    {
                        Result += $"'{EscapeSql(UUID)}'";
                    }
                    else
                    {
                        Result += $",'{EscapeSql(UUID)}'";
                    }
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw new Exception($"SkipDownloadList: {ex.Message}");
            }
        }
        #endregion

        #region SATPROCESS
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. ab'c
        /// becomes ab''c; null stays null.
        /// </summary>
        static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Reads the flags that drive the main loop: SearchFinished, Cookie and Overwrite. An empty
        /// table means the process row does not exist.
        /// </summary>
        public DataTable GetSATProcess(int ProcessId)
        {
            try
            {
                string Query = $"select top 1 SearchFinished, Cookie, Overwrite from SATProcess where ProcessId = {ProcessId}";
                return SqlHelper.ExecuteDatatable(Query, ConnectionString);
            }
            catch (Exception ex)
            {
                throw new Exception($"GetSATProcess: {ex.Message}");
            }
        }

        /// <summary>
        /// Returns up to Top pending rows. A row is pending when it is not downloaded and its URL
        /// does not yet hold a 'Descargado:' status. Cancelled rows are skipped unless they were
        /// emitted. On any error, an empty table with the same columns is returned and
        /// FoundedCFDIsFailed is set, so callers see an empty batch that is not the end.
        /// </summary>
        public DataTable GetFoundedCFDIs(int SessionId, int Top, string SkipUUID)
        {
            try
            {
                string Condition = string.Empty;
                // Cleared on every call, so a successful query after a failure lets the main loop
                // end.
                FoundedCFDIsFailed = false;
                if (!string.IsNullOrEmpty(SkipUUID))
                    Condition = $"and UUID not in ({SkipUUID})";

                // Pending means Downloaded = 0 and no 'Descargado:' URL status; every status
                // setter below writes that prefix, which is how a handled row leaves this result.
                string Query = $@"select top {Top} UUID, URL, CFDIType from SATProcessCFDI where SessionId = {SessionId} and URL not like 'Descargado:%' and Downloaded = 0 and (Cancelled = 0 or CFDIType = {(byte)TipoComprobante.Emitidos}) {Condition}";
                return SqlHelper.ExecuteDatatable(Query, ConnectionString);
            }
            catch (Exception)
            {
                FoundedCFDIsFailed = true;
                DataTable DtError = new DataTable();
                DtError.Columns.Add("UUID", typeof(string));
                DtError.Columns.Add("URL", typeof(string));
                DtError.Columns.Add("CFDIType", typeof(int));
                return DtError;
            }
        }

        /// <summary>
        /// Sets Downloaded and writes 'Descargado:' plus Status into URL for one UUID. The T-SQL
        /// CATCH rolls back without re-raising, so errors inside the batch do not reach the C#
        /// catch. The result is true when the reported count is nonzero.
        /// </summary>
        public bool SetCFDIDownloadStatus(int SessionId, string UUID, bool Downloaded, string Status)
        {
            try
            {
                string Query = string.Empty;

                Query += $"BEGIN TRY {"\n"}";
                Query += $"  BEGIN TRANSACTION {"\n"}";
                Query += $"    update SATProcessCFDI set Downloaded = {(Downloaded ? 1 : 0)}, URL = 'Descargado:{EscapeSql(Status)}' where SessionId = {SessionId} and UUID = '{EscapeSql(UUID)}' {"\n"}";
                Query += $"  COMMIT TRANSACTION {"\n"}";
                Query += $"END TRY {"\n"}";
                Query += $"BEGIN CATCH {"\n"}";
                Query += $"  IF @@TRANCOUNT>0 ROLLBACK {"\n"}";
                Query += $"END CATCH {"\n"}";

                return Convert.ToBoolean(SqlHelper.ExecuteNonQuery(Query, ConnectionString));
            }
            catch (Exception ex)
            {
                string mssg = $"SetCFDIAsDownloaded: {ex.Message}";
                // Debug
                Console.WriteLine(mssg);

                return false;
            }
        }

        /// <summary>
        /// Same update for many rows at once. UUIDs must already be a quoted, escaped list such as
        /// the one ParallelDownload builds; an empty list returns false without querying.
        /// </summary>
        public bool SetCFDIsDownloadStatus(int SessionId, string UUIDs, bool Downloaded, string Status)
        {
            try
            {
                if (string.IsNullOrEmpty(UUIDs))
                    return false;

                string Query = string.Empty;

                Query += $"BEGIN TRY {"\n"}";
                Query += $"  BEGIN TRANSACTION {"\n"}";
                Query += $"    update SATProcessCFDI set Downloaded = {(Downloaded ? 1 : 0)}, URL = 'Descargado:{EscapeSql(Status)}' where SessionId = {SessionId} and UUID in ({UUIDs}) {"\n"}";
                Query += $"  COMMIT TRANSACTION {"\n"}";
                Query += $"END TRY {"\n"}";
                Query += $"BEGIN CATCH {"\n"}";
                Query += $"  IF @@TRANCOUNT>0 ROLLBACK {"\n"}";
                Query += $"END CATCH {"\n"}";

                return Convert.ToBoolean(SqlHelper.ExecuteNonQuery(Query, ConnectionString));
            }
            catch (Exception ex)
            {
                string mssg = $"SetCFDIAsDownloaded: {ex.Message}";
                // Debug
                Console.WriteLine(mssg);

                return false;
            }
        }

        /// <summary>
        /// Changes only the Downloaded flag and leaves URL alone, so a row set to 0 here stays
        /// pending for GetFoundedCFDIs.
        /// </summary>
        public bool SetCFDIDownload(int SessionId, string UUID, bool Downloaded)
        {
            try
            {
                string Query = string.Empty;

                Query += $"BEGIN TRY {"\n"}";
                Query += $"  BEGIN TRANSACTION {"\n"}";
                Query += $"    update SATProcessCFDI set Downloaded = {(Downloaded ? 1 : 0)} where SessionId = {SessionId} and UUID = '{EscapeSql(UUID)}' {"\n"}";
                Query += $"  COMMIT TRANSACTION {"\n"}";
                Query += $"END TRY {"\n"}";
                Query += $"BEGIN CATCH {"\n"}";
                Query += $"  IF @@TRANCOUNT>0 ROLLBACK {"\n"}";
                Query += $"END CATCH {"\n"}";

                return Convert.ToBoolean(SqlHelper.ExecuteNonQuery(Query, ConnectionString));
            }
            catch (Exception ex)
            {
                string mssg = $"SetCFDIAsDownloaded: {ex.Message}";
                // Debug
                Console.WriteLine(mssg);

                return false;
            }
        }

        /// <summary>
        /// Writes an error status only to rows that are not downloaded; with an empty UUID this
        /// covers every such row of the session, which is how TryToDownload ends a run after its
        /// last retry.
        /// </summary>
        public bool SetCFDIDownloadErrorStatus(int SessionId, string UUID, string Status)
        {
            try
            {
                string Condition = string.Empty;
                if (!string.IsNullOrEmpty(UUID))
                    Condition = $"and UUID = '{EscapeSql(UUID)}'";

                string Query = string.Empty;

                Query += $"BEGIN TRY {"\n"}";
                Query += $"  BEGIN TRANSACTION {"\n"}";
                Query += $"    update SATProcessCFDI set URL = 'Descargado:{EscapeSql(Status)}' where SessionId = {SessionId} and Downloaded <> 1 {Condition} {"\n"}";
                Query += $"  COMMIT TRANSACTION {"\n"}";
                Query += $"END TRY {"\n"}";
                Query += $"BEGIN CATCH {"\n"}";
                Query += $"  IF @@TRANCOUNT>0 ROLLBACK {"\n"}";
                Query += $"END CATCH {"\n"}";

                return Convert.ToBoolean(SqlHelper.ExecuteNonQuery(Query, ConnectionString));
            }
            catch (Exception ex)
            {
                string mssg = $"SetCFDIStatus: {ex.Message}";
                // Debug
                Console.WriteLine(mssg);

                return false;
            }
        }

        /// <summary>
        /// Like SetCFDIDownloadErrorStatus but without the Downloaded filter, so it also overwrites
        /// the URL of rows already downloaded.
        /// </summary>
        public bool SetCFDIStatus(int SessionId, string UUID, string Status)
        {
            try
            {
                string Condition = string.Empty;
                if (!string.IsNullOrEmpty(UUID))
                    Condition = $"and UUID = '{EscapeSql(UUID)}'";

                string Query = string.Empty;

                Query += $"BEGIN TRY {"\n"}";
                Query += $"  BEGIN TRANSACTION {"\n"}";
                Query += $"    update SATProcessCFDI set URL = 'Descargado:{EscapeSql(Status)}' where SessionId = {SessionId} {Condition} {"\n"}";
                Query += $"  COMMIT TRANSACTION {"\n"}";
                Query += $"END TRY {"\n"}";
                Query += $"BEGIN CATCH {"\n"}";
                Query += $"  IF @@TRANCOUNT>0 ROLLBACK {"\n"}";
                Query += $"END CATCH {"\n"}";

                return Convert.ToBoolean(SqlHelper.ExecuteNonQuery(Query, ConnectionString));
            }
            catch (Exception ex)
            {
                string mssg = $"SetCFDIStatus: {ex.Message}";
                // Debug
                Console.WriteLine(mssg);

                return false;
            }
        }

        /// <summary>
        /// Gives a final 'No tiene XML' status to received rows that are cancelled and not
        /// downloaded; GetFoundedCFDIs never returns them because it skips cancelled rows unless
        /// emitted. Returns the reported row count, or 0 on a C# exception.
        /// </summary>
        public int SetCFDIStatusCancelled(int SessionId, string UUID)
        {
            try
            {
                string Condition = string.Empty;
                if (!string.IsNullOrEmpty(UUID))
                    Condition = $"and UUID = '{EscapeSql(UUID)}'";

                string Query = string.Empty;

                Query += $"BEGIN TRY {"\n"}";
                Query += $"  BEGIN TRANSACTION {"\n"}";
                Query += $"    update SATProcessCFDI set URL = 'Descargado:No tiene XML' where SessionId = {SessionId} and Downloaded <> 1 and Cancelled = 1 and CFDIType = {(byte)TipoComprobante.Recibidos} {Condition} {"\n"}";
                Query += $"  COMMIT TRANSACTION {"\n"}";
                Query += $"END TRY {"\n"}";
                Query += $"BEGIN CATCH {"\n"}";
                Query += $"  IF @@TRANCOUNT>0 ROLLBACK {"\n"}";
                Query += $"END CATCH {"\n"}";

                return Convert.ToInt32(SqlHelper.ExecuteNonQuery(Query, ConnectionString));
            }
            catch (Exception ex)
            {
                string mssg = $"SetCFDIStatusCancelled: {ex.Message}";
                // Debug
                Console.WriteLine(mssg);

                return 0;
            }
        }

        /// <summary>
        /// Sets DownloadFinished = 1 for the process; DownloadCFDIs calls it in its finally block
        /// except when the job relaunched.
        /// </summary>
        public int SetProccesAsDownloadFinished(int ProcessId)
        {
            try
            {
                string Query = string.Empty;

                Query += $"BEGIN TRY {"\n"}";
                Query += $"  BEGIN TRANSACTION {"\n"}";
                Query += $"    update SATProcess set DownloadFinished = 1 where ProcessId = {ProcessId} {"\n"}";
                Query += $"  COMMIT TRANSACTION {"\n"}";
                Query += $"END TRY {"\n"}";
                Query += $"BEGIN CATCH {"\n"}";
                Query += $"  IF @@TRANCOUNT>0 ROLLBACK {"\n"}";
                Query += $"END CATCH {"\n"}";

                return Convert.ToInt32(SqlHelper.ExecuteNonQuery(Query, ConnectionString));
            }
            catch (Exception ex)
            {
                string mssg = $"SetProccesAsDownloadFinished: {ex.Message}";
                // Debug
                Console.WriteLine(mssg);

                return 0;
            }
        }

        /// <summary>
        /// Replaces the whole Comments value with a leading '|' followed by the text, e.g.
        /// Descarga:x becomes |Descarga:x. Returns the reported count, or 0 on exception.
        /// </summary>
        public int SetSatProcessComment(int ProcessId, string Comment)
        {
            try
            {
                string Query = string.Empty;

                Query += $"BEGIN TRY {"\n"}";
                Query += $"  BEGIN TRANSACTION {"\n"}";
                Query += $"    update SATProcess set Comments = '|{EscapeSql(Comment)}' where ProcessId = {ProcessId} {"\n"}";
                Query += $"  COMMIT TRANSACTION {"\n"}";
                Query += $"END TRY {"\n"}";
                Query += $"BEGIN CATCH {"\n"}";
                Query += $"  IF @@TRANCOUNT>0 ROLLBACK {"\n"}";
                Query += $"END CATCH {"\n"}";

                return Convert.ToInt32(SqlHelper.ExecuteNonQuery(Query, ConnectionString));
            }
            catch (Exception ex)
            {
                string mssg = $"SetSatProcessComment: {ex.Message}";
                // Debug
                Console.WriteLine(mssg);

                return 0;
            }
        }

        /// <summary>
        /// Numeric values match the DownloadType from GetDownloadCFDITypes and the CFDIType column;
        /// queries cast them to byte to embed the number.
        /// </summary>
        enum TipoComprobante { Emitidos = 0, Recibidos = 1, Ambos = 2 };

        public int GetDownloadCFDITypes(int ProcessId)
        {
            try
            {
                // Example: SaveInvoice = 1 and SaveReceived = 1 give 2 (Ambos); SaveInvoice = 0
                // and SaveReceived = 1 give 1; SaveInvoice = 1 and SaveReceived = 0 give 0, and so
                // do both flags at 0.
                string Query = $"select cast(case when SaveInvoice=1 and SaveReceived=1 then 2 else SaveReceived end as int) as [DownloadType] from SATProcess where ProcessId = {ProcessId}";
                return Convert.ToInt32(SqlHelper.ExecuteScalar(Query, ConnectionString));

            }
            catch (Exception ex)
            {
                throw new Exception($"GetDownloadCFDITypes: {ex.Message}");
            }
        }

        #endregion
    }
}
