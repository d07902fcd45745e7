using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess
{
    /// <summary>
    /// Data access of the SAT portal search jobs: the job row (SATProcess) and its flags, the CFDIs
    /// found (SATProcessCFDI), the result totals (ResultSATProcess), the complement catalogue
    /// (ComplementosSAT) and the status of invoices in gMaestraSAT.
    /// </summary>
    public class CLS_SATProcess_DAL
    {
        static string ConnectionString => CONFIG.SystemConnectionString;

        /// <summary>
        /// Stores a new job with its flags cleared; returns its ProcessId, or 0 when it was not stored.
        /// </summary>
        public static int InsertProcess(CLS_SATProcess_Info Info)
        {
            try
            {
                string Query = "INSERT INTO SATProcess (SaveInvoice, SaveReceived, InitialDate, FinalDate, StartOn, EndOn, Complement, ProcessUser, Overwrite, KeepFiles, " +
                               "ImportClients, ImportSuppliers, ImportEmployes, ImportProducts, ImportSuplierProduct, ImportEmployesProduct, RetryImport, RetryImportReceived, " +
                               "SearchFinished, DownloadFinished, ImportFinished, ImportReceivedFinished, Cookie, Comments) " +
                               "VALUES (@SaveInvoice, @SaveReceived, @InitialDate, @FinalDate, @StartOn, @EndOn, @Complement, @ProcessUser, @Overwrite, @KeepFiles, " +
                               "@ImportClients, @ImportSuppliers, @ImportEmployes, @ImportProducts, @ImportSuplierProduct, @ImportEmployesProduct, @RetryImport, @RetryImportReceived, " +
                               "0, 0, 0, 0, '', ''); SELECT SCOPE_IDENTITY()";
                object Id = SqlHelper.ExecuteScalar(Query, ConnectionString,
                                                    new SqlParameter("@SaveInvoice", Info.SaveInvoice),
                                                    new SqlParameter("@SaveReceived", Info.SaveReceived),
                                                    new SqlParameter("@InitialDate", Info.InitialDate),
                                                    new SqlParameter("@FinalDate", Info.FinalDate),
                                                    new SqlParameter("@StartOn", Info.StartOn),
                                                    new SqlParameter("@EndOn", Info.EndOn),
                                                    new SqlParameter("@Complement", Info.Complement ?? string.Empty),
                                                    new SqlParameter("@ProcessUser", Info.ProcessUser ?? string.Empty),
                                                    new SqlParameter("@Overwrite", Info.Overwrite),
                                                    new SqlParameter("@KeepFiles", Info.KeepFiles),
                                                    new SqlParameter("@ImportClients", Info.ImportClients),
                                                    new SqlParameter("@ImportSuppliers", Info.ImportSuppliers),
                                                    new SqlParameter("@ImportEmployes", Info.ImportEmployes),
                                                    new SqlParameter("@ImportProducts", Info.ImportProducts),
                                                    new SqlParameter("@ImportSuplierProduct", Info.ImportSuplierProduct),
                                                    new SqlParameter("@ImportEmployesProduct", Info.ImportEmployesProduct),
                                                    new SqlParameter("@RetryImport", Info.RetryImport),
                                                    new SqlParameter("@RetryImportReceived", Info.RetryImportReceived));
                return Id == null || Id == DBNull.Value ? 0 : Convert.ToInt32(Id);
            }
            catch (Exception)
            {
                // The callers read 0 as "the job could not be stored" and tell the user so.
                return 0;
            }
        }

        /// <summary>
        /// Marks the search of the job finished (the downloader and importers wait for it) with its comment.
        /// </summary>
        public static void SetFinishSearchToProcces(int ProcessId, string Comments)
        {
            try
            {
                SqlHelper.ExecuteNonQuery("UPDATE SATProcess SET SearchFinished = 1, Comments = @Comments WHERE ProcessId = @ProcessId", ConnectionString,
                                          new SqlParameter("@Comments", Comments ?? string.Empty), new SqlParameter("@ProcessId", ProcessId));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SetFinishSearchToProcces: {0}", ex.Message));
            }
        }

        public static bool IsDownloadFinished(int ProcessId)
        {
            return GetFlag("DownloadFinished", ProcessId);
        }

        public static bool IsImportFinished(int ProcessId)
        {
            return GetFlag("ImportFinished", ProcessId);
        }

        public static bool IsImportReceivedFinished(int ProcessId)
        {
            return GetFlag("ImportReceivedFinished", ProcessId);
        }

        static bool GetFlag(string Column, int ProcessId)
        {
            try
            {
                object Value = SqlHelper.ExecuteScalar(string.Format("SELECT {0} FROM SATProcess WHERE ProcessId = @ProcessId", Column), ConnectionString,
                                                       new SqlParameter("@ProcessId", ProcessId));
                return Value != null && Value != DBNull.Value && Convert.ToBoolean(Value);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Is{0}: {1}", Column, ex.Message));
            }
        }

        /// <summary>
        /// Sets the import-finished flag of one type: 0 issued (ImportFinished), 1 received (ImportReceivedFinished).
        /// </summary>
        public static void SetStatusImport(int CFDIType, int ProcessId, bool Finished)
        {
            try
            {
                string Column = CFDIType == 0 ? "ImportFinished" : "ImportReceivedFinished";
                SqlHelper.ExecuteNonQuery(string.Format("UPDATE SATProcess SET {0} = @Finished WHERE ProcessId = @ProcessId", Column), ConnectionString,
                                          new SqlParameter("@Finished", Finished), new SqlParameter("@ProcessId", ProcessId));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SetStatusImport: {0}", ex.Message));
            }
        }

        public static void SetEndTimeToProcces(int ProcessId, DateTime EndOn)
        {
            try
            {
                SqlHelper.ExecuteNonQuery("UPDATE SATProcess SET EndOn = @EndOn WHERE ProcessId = @ProcessId", ConnectionString,
                                          new SqlParameter("@EndOn", EndOn), new SqlParameter("@ProcessId", ProcessId));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SetEndTimeToProcces: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Appends a message to the job's comments (separated by a space from what is there).
        /// </summary>
        public static void AddMssgToProcess(int ProcessId, string Message)
        {
            try
            {
                object Current = SqlHelper.ExecuteScalar("SELECT Comments FROM SATProcess WHERE ProcessId = @ProcessId", ConnectionString, new SqlParameter("@ProcessId", ProcessId));
                string Comments = Current == null || Current == DBNull.Value ? string.Empty : Current.ToString();
                Comments = string.IsNullOrEmpty(Comments) ? Message : Comments + " " + Message;
                if (Comments.Length > 1000)
                    Comments = Comments.Substring(0, 1000);
                SqlHelper.ExecuteNonQuery("UPDATE SATProcess SET Comments = @Comments WHERE ProcessId = @ProcessId", ConnectionString,
                                          new SqlParameter("@Comments", Comments), new SqlParameter("@ProcessId", ProcessId));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("AddMssgToProcess: {0}", ex.Message));
            }
        }

        /// <summary>
        /// True while the job has downloaded CFDIs that are not imported yet, so its import can be resumed.
        /// </summary>
        public static bool CanRetryProcess(int ProcessId)
        {
            try
            {
                return Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT COUNT(*) FROM SATProcessCFDI WHERE SessionId = @ProcessId AND Downloaded = 1 AND Imported = 0",
                                                               ConnectionString, new SqlParameter("@ProcessId", ProcessId))) > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("CanRetryProcess: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Stores the portal session cookie that the downloader sends with each XML request.
        /// </summary>
        public static void SetCookieToProcces(int ProcessId, string Cookie)
        {
            try
            {
                SqlHelper.ExecuteNonQuery("UPDATE SATProcess SET Cookie = @Cookie WHERE ProcessId = @ProcessId", ConnectionString,
                                          new SqlParameter("@Cookie", Cookie ?? string.Empty), new SqlParameter("@ProcessId", ProcessId));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SetCookieToProcces: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Writes Status into gMaestraSAT.Estatus of each listed UUID (element 0); a date in element 1
        /// becomes its FechaCancelacion.
        /// </summary>
        public static void SetStatusByUUIDs(List<string[]> UUIDs, string Status)
        {
            try
            {
                foreach (string[] Item in UUIDs)
                {
                    DateTime Cancelacion;
                    if (Item.Length > 1 && DateTime.TryParse(Item[1], out Cancelacion))
                        SqlHelper.ExecuteNonQuery("UPDATE gMaestraSAT SET Estatus = @Estatus, FechaCancelacion = @FechaCancelacion WHERE UUID = @UUID", ConnectionString,
                                                  new SqlParameter("@Estatus", Status), new SqlParameter("@FechaCancelacion", Cancelacion), new SqlParameter("@UUID", Item[0]));
                    else
                        SqlHelper.ExecuteNonQuery("UPDATE gMaestraSAT SET Estatus = @Estatus WHERE UUID = @UUID", ConnectionString,
                                                  new SqlParameter("@Estatus", Status), new SqlParameter("@UUID", Item[0]));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SetStatusByUUIDs: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Stores the CFDIs of one search page for the job (rows with the SATProcessCFDI columns); a UUID
        /// the job already holds for that type is skipped. Returns how many were added.
        /// </summary>
        public static int InsertCFDIs(int SessionId, DataTable CFDIs)
        {
            try
            {
                int Added = 0;
                foreach (DataRow Row in CFDIs.Rows)
                {
                    if (Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT COUNT(*) FROM SATProcessCFDI WHERE SessionId = @SessionId AND UUID = @UUID AND CFDIType = @CFDIType", ConnectionString,
                                                                new SqlParameter("@SessionId", SessionId), new SqlParameter("@UUID", Row["UUID"]), new SqlParameter("@CFDIType", Row["CFDIType"]))) > 0)
                        continue;
                    SqlHelper.ExecuteNonQuery("INSERT INTO SATProcessCFDI (SessionId, UUID, URL, CFDIType, RFCEmisor, NombreEmisor, RFCReceptor, NombreReceptor, FechaEmision, FechaCertificacion, " +
                                              "Total, EfectoComprobante, Estatus, Cancelled, DateCancellation, Downloaded, Imported) " +
                                              "VALUES (@SessionId, @UUID, @URL, @CFDIType, @RFCEmisor, @NombreEmisor, @RFCReceptor, @NombreReceptor, @FechaEmision, @FechaCertificacion, " +
                                              "@Total, @EfectoComprobante, @Estatus, @Cancelled, @DateCancellation, 0, 0)", ConnectionString,
                                              new SqlParameter("@SessionId", SessionId),
                                              new SqlParameter("@UUID", Row["UUID"]),
                                              new SqlParameter("@URL", Row["URL"]),
                                              new SqlParameter("@CFDIType", Row["CFDIType"]),
                                              new SqlParameter("@RFCEmisor", Row["RFCEmisor"]),
                                              new SqlParameter("@NombreEmisor", Row["NombreEmisor"]),
                                              new SqlParameter("@RFCReceptor", Row["RFCReceptor"]),
                                              new SqlParameter("@NombreReceptor", Row["NombreReceptor"]),
                                              new SqlParameter("@FechaEmision", Row["FechaEmision"]),
                                              new SqlParameter("@FechaCertificacion", Row["FechaCertificacion"]),
                                              new SqlParameter("@Total", Row["Total"]),
                                              new SqlParameter("@EfectoComprobante", Row["EfectoComprobante"]),
                                              new SqlParameter("@Estatus", Row["Estatus"]),
                                              new SqlParameter("@Cancelled", Row["Cancelled"]),
                                              new SqlParameter("@DateCancellation", Row["DateCancellation"]));
                    Added++;
                }
                return Added;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("InsertCFDIs: {0}", ex.Message));
            }
        }

        /// <summary>
        /// How many CFDIs of a type (0 issued, 1 received) the job has found.
        /// </summary>
        public static int GetAmountCFDIs(int SessionId, int CFDIType)
        {
            try
            {
                return Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT COUNT(*) FROM SATProcessCFDI WHERE SessionId = @SessionId AND CFDIType = @CFDIType", ConnectionString,
                                                               new SqlParameter("@SessionId", SessionId), new SqlParameter("@CFDIType", CFDIType)));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetAmountCFDIs: {0}", ex.Message));
            }
        }

        /// <summary>
        /// The complement catalogue (Descripcion, Valor) in the order it was entered.
        /// </summary>
        public static DataTable GetComplements()
        {
            try
            {
                return SqlHelper.ExecuteDatatable("SELECT Descripcion, Valor FROM ComplementosSAT ORDER BY Id", ConnectionString);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetComplements: {0}", ex.Message));
            }
        }

        public static void AddComplement(string Descripcion, string Valor)
        {
            try
            {
                SqlHelper.ExecuteNonQuery("INSERT INTO ComplementosSAT (Descripcion, Valor) VALUES (@Descripcion, @Valor)", ConnectionString,
                                          new SqlParameter("@Descripcion", Descripcion), new SqlParameter("@Valor", Valor));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("AddComplement: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Creates the result row of a new job with zero totals.
        /// </summary>
        public static void InsertResult(CLS_SATProcess_Info Info)
        {
            try
            {
                SqlHelper.ExecuteNonQuery("INSERT INTO ResultSATProcess (ProcessId, InitialDate, FinalDate, StartOn, ProcessUser, FoundInvoices, FoundReceived, FoundCancelled, Downloaded, Imported) " +
                                          "VALUES (@ProcessId, @InitialDate, @FinalDate, @StartOn, @ProcessUser, 0, 0, 0, 0, 0)", ConnectionString,
                                          new SqlParameter("@ProcessId", Info.Id),
                                          new SqlParameter("@InitialDate", Info.InitialDate),
                                          new SqlParameter("@FinalDate", Info.FinalDate),
                                          new SqlParameter("@StartOn", Info.StartOn),
                                          new SqlParameter("@ProcessUser", Info.ProcessUser ?? string.Empty));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("InsertResult: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Recounts the job's CFDIs into its result row: found per type, cancelled, downloaded, imported.
        /// </summary>
        public static void UpdateResultAmounts(int ProcessId)
        {
            try
            {
                DataTable Counts = SqlHelper.ExecuteDatatable("SELECT CFDIType, Cancelled, Downloaded, Imported FROM SATProcessCFDI WHERE SessionId = @ProcessId", ConnectionString,
                                                              new SqlParameter("@ProcessId", ProcessId));
                int Invoices = 0, Received = 0, Cancelled = 0, Downloaded = 0, Imported = 0;
                foreach (DataRow Row in Counts.Rows)
                {
                    if (Convert.ToInt32(Row["CFDIType"]) == 0) Invoices++; else Received++;
                    if (Convert.ToBoolean(Row["Cancelled"])) Cancelled++;
                    if (Convert.ToBoolean(Row["Downloaded"])) Downloaded++;
                    if (Convert.ToBoolean(Row["Imported"])) Imported++;
                }
                SqlHelper.ExecuteNonQuery("UPDATE ResultSATProcess SET FoundInvoices = @Invoices, FoundReceived = @Received, FoundCancelled = @Cancelled, Downloaded = @Downloaded, Imported = @Imported WHERE ProcessId = @ProcessId",
                                          ConnectionString,
                                          new SqlParameter("@Invoices", Invoices), new SqlParameter("@Received", Received), new SqlParameter("@Cancelled", Cancelled),
                                          new SqlParameter("@Downloaded", Downloaded), new SqlParameter("@Imported", Imported), new SqlParameter("@ProcessId", ProcessId));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("UpdateResultAmounts: {0}", ex.Message));
            }
        }

        /// <summary>
        /// True when gMaestraSAT already holds the CFDI of that UUID (the downloader then skips its XML).
        /// </summary>
        public static bool ExistXMLgMaestraSAT(string UUID)
        {
            try
            {
                return Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT COUNT(*) FROM gMaestraSAT WHERE UUID = @UUID", ConnectionString, new SqlParameter("@UUID", UUID))) > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("ExistXMLgMaestraSAT: {0}", ex.Message));
            }
        }

        /// <summary>
        /// The result row of a job (period, totals) with its SATProcess end time and comments.
        /// </summary>
        public static DataTable GetResult(int ProcessId)
        {
            try
            {
                return SqlHelper.ExecuteDatatable("SELECT r.InitialDate, r.FinalDate, r.FoundInvoices, r.FoundReceived, r.FoundCancelled, r.Downloaded, r.Imported, p.Comments " +
                                                  "FROM ResultSATProcess r INNER JOIN SATProcess p ON p.ProcessId = r.ProcessId WHERE r.ProcessId = @ProcessId", ConnectionString,
                                                  new SqlParameter("@ProcessId", ProcessId));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetResult: {0}", ex.Message));
            }
        }

        /// <summary>
        /// The CFDIs of a job with their download status (URL holds 'Descargado:status' once closed) and import.
        /// </summary>
        public static DataTable GetProcessCFDIs(int ProcessId)
        {
            try
            {
                return SqlHelper.ExecuteDatatable("SELECT UUID, CASE CFDIType WHEN 0 THEN 'Emitido' ELSE 'Recibido' END AS Tipo, RFCEmisor, RFCReceptor, Total, " +
                                                  "Cancelled AS Cancelado, Downloaded AS Descargado, URL AS Estado, Imported AS Importado, ImportMessage AS Mensaje " +
                                                  "FROM SATProcessCFDI WHERE SessionId = @ProcessId ORDER BY Id", ConnectionString, new SqlParameter("@ProcessId", ProcessId));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetProcessCFDIs: {0}", ex.Message));
            }
        }

        #region Importación de los CFDI descargados

        public bool IsMISATIX { get; set; }

        /// <summary>
        /// Up to Top CFDIs of a type that the job downloaded and has not imported yet (UUID, Cancelled, DateCancellation).
        /// </summary>
        public DataTable GetDownloadedCFDIs(int SessionId, int CFDIType, int Top)
        {
            try
            {
                return SqlHelper.ExecuteDatatable("SELECT TOP (@Top) UUID, Cancelled, DateCancellation FROM SATProcessCFDI WHERE SessionId = @SessionId AND CFDIType = @CFDIType AND Downloaded = 1 AND Imported = 0 ORDER BY Id",
                                                  ConnectionString, new SqlParameter("@Top", Top), new SqlParameter("@SessionId", SessionId), new SqlParameter("@CFDIType", CFDIType));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetDownloadedCFDIs: {0}", ex.Message));
            }
        }

        /// <summary>
        /// The import settings and progress flags of the job (one row).
        /// </summary>
        public static DataTable GetImportStatus(int ProcessId)
        {
            try
            {
                return SqlHelper.ExecuteDatatable("SELECT ImportClients, ImportSuppliers, ImportEmployes, ImportProducts, ImportSuplierProduct, ImportEmployesProduct, DownloadFinished, SearchFinished, KeepFiles " +
                                                  "FROM SATProcess WHERE ProcessId = @ProcessId", ConnectionString, new SqlParameter("@ProcessId", ProcessId));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetImportStatus: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Records the import of one CFDI of the job: imported, or, when it failed, no longer downloaded
        /// (its file was set aside), with the message either way.
        /// </summary>
        public static void SetCFDIImported(int SessionId, int CFDIType, string UUID, bool Imported, string Message)
        {
            try
            {
                SqlHelper.ExecuteNonQuery(string.Format("UPDATE SATProcessCFDI SET {0} = @Value, ImportMessage = @Message WHERE SessionId = @SessionId AND CFDIType = @CFDIType AND UPPER(UUID) = UPPER(@UUID)",
                                                        Imported ? "Imported" : "Downloaded"), ConnectionString,
                                          new SqlParameter("@Value", Imported), new SqlParameter("@Message", Message ?? string.Empty), new SqlParameter("@SessionId", SessionId),
                                          new SqlParameter("@CFDIType", CFDIType), new SqlParameter("@UUID", UUID ?? string.Empty));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SetCFDIImported: {0}", ex.Message));
            }
        }

        #endregion
    }
}
