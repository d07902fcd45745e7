using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace AuditaNET.Classes
{
    /// <summary>
    /// Engine of the SAT portal search shared by the search screens (xANC210015, xANC210016,
    /// xANC240010): the job state (step, link, settings), the queues of CFDI types, date ranges and
    /// RFCs, the range walk that fills the portal query page of the hidden WebBrowser and reads its
    /// results, and the launch of the download, import and report child processes
    /// (AuditaNET.exe &lt;login&gt; &lt;password&gt; &lt;option&gt; ...).
    /// </summary>
    public class CLS_SATProcess
    {
        #region " --- Tipos --- "

        //etapas del navegador oculto
        public enum SATStep
        {
            Login,
            GoToSelectCFDIType,
            IntoSelectCFDIType,
            GoToSelectByDate,
            IntoSelectByDate,
            SearchFinished,
            SearchFailed,
            Quiet,
            OnlyRefresh,
            None,
            Logout
        }

        //tipo de comprobante; el valor es el que guardan SATProcessCFDI.CFDIType y SetStatusImport
        public enum CFDIType
        {
            Invoice = 0,
            Received = 1
        }

        //resultado de una búsqueda en el portal
        private enum SearchResult
        {
            TimedOut,
            NoResults,
            Limit,
            Results
        }

        #endregion

        #region " --- SAT Links y controles --- "

        private const string MainPage = "https://portalcfdi.facturaelectronica.sat.gob.mx/";
        private const string InvoicePage = "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx/";
        private const string ReceivedPage = "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx/";

        //ambas páginas
        private const string DateCtrl = "ctl00_MainContent_RdoFechas";
        private const string RFCCtrl = "ctl00_MainContent_TxtRfcReceptor";
        private const string SearchCtrl = "ctl00_MainContent_BtnBusqueda";
        private const string ProgressCtrl = "ctl00_MainContent_UpdateProgress1";
        private const string NoResultsCtrl = "ctl00_MainContent_PnlNoResultados";
        private const string SiResultCtrl = "ctl00_MainContent_PnlResultados";
        private const string LimitPanelCtrl = "ctl00_MainContent_PnlLimiteRegistros";
        private const string ResultTableCtrl = "ctl00_MainContent_tblResult";
        private const string ComplementCtrl = "ddlComplementos";
        private const string StatusCtrl = "ctl00_MainContent_DdlEstadoComprobante";

        //emitidos: fecha y hora inicial y final
        private const string InvoiceInitialDateCtrl = "ctl00_MainContent_CldFechaInicial2_Calendario_text";
        private const string InvoiceFinalDateCtrl = "ctl00_MainContent_CldFechaFinal2_Calendario_text";
        private const string InvoiceInitialHourCtrl = "ctl00_MainContent_CldFechaInicial2_DdlHora";
        private const string InvoiceInitialMinuteCtrl = "ctl00_MainContent_CldFechaInicial2_DdlMinuto";
        private const string InvoiceInitialSecondCtrl = "ctl00_MainContent_CldFechaInicial2_DdlSegundo";
        private const string InvoiceFinalHourCtrl = "ctl00_MainContent_CldFechaFinal2_DdlHora";
        private const string InvoiceFinalMinuteCtrl = "ctl00_MainContent_CldFechaFinal2_DdlMinuto";
        private const string InvoiceFinalSecondCtrl = "ctl00_MainContent_CldFechaFinal2_DdlSegundo";

        //recibidos: año, mes, día y horario
        private const string ReceivedYearCtrl = "DdlAnio";
        private const string ReceivedMonthCtrl = "ctl00_MainContent_CldFecha_DdlMes";
        private const string ReceivedDayCtrl = "ctl00_MainContent_CldFecha_DdlDia";
        private const string ReceivedInitialHourCtrl = "ctl00_MainContent_CldFecha_DdlHora";
        private const string ReceivedInitialMinuteCtrl = "ctl00_MainContent_CldFecha_DdlMinuto";
        private const string ReceivedInitialSecondCtrl = "ctl00_MainContent_CldFecha_DdlSegundo";
        private const string ReceivedFinalHourCtrl = "ctl00_MainContent_CldFecha_DdlHoraFin";
        private const string ReceivedFinalMinuteCtrl = "ctl00_MainContent_CldFecha_DdlMinutoFin";
        private const string ReceivedFinalSecondCtrl = "ctl00_MainContent_CldFecha_DdlSegundofin";

        //valores del estado del comprobante en el portal
        private const string StatusCancelled = "0";
        private const string StatusCurrent = "1";

        //búsquedas permitidas por carga de página y espera máxima por búsqueda
        private const int MaxClickSearch = 250;
        private const int SearchTimeOut = 300000;
        private const int SelectByDateTimeOut = 60000;

        #endregion

        #region " --- Estado del proceso --- "

        public static SATStep CurrentStep { get; set; }
        public static string CurrentLink { get; set; }
        public static CFDIType CurrentCFDIType { get; set; }
        public static CLS_SATProcess_Info CurrentSettings { get; set; }
        public static CLS_GeneralConfig_Info GeneralConfig { get; set; }

        //horas en las que se alcanzó el límite de 500 comprobantes ("yyyy-MM-dd H:mm:ss," cada una)
        public static string Times500Invoices { get; set; }
        public static string Times500Received { get; set; }

        //true cuando NextRank* se detuvo antes de acabar los rangos y ya volvió a cargar la página
        public static bool ExpiredNumClickSearch { get; set; }
        public static bool ExpiredNumClickSearchReceived { get; set; }

        //procesos hijos lanzados para el proceso actual
        public static bool DownloadRunning { get; set; }
        public static bool ImportRunning { get; set; }
        public static bool ImportReceivedRunning { get; set; }

        //verificación de cancelados (xANC240010)
        public static bool SearchCancelled { get; set; }
        public static bool SearchCancelledInProcess { get; set; }
        public static int AmountUUIDsCancelled { get; set; }
        public static int AmountUUIDsInvoicesCancelled { get; set; }
        public static int AmountUUIDsReceivedCancelled { get; set; }

        public static DataTable CFDITypeSelected { get; set; }  //tipos de CFDI a buscar (Id, Finished)
        public static DataTable AllRanks { get; set; }  //rangos de búsqueda
        public static DataTable MonthsOfReceived { get; set; }  //meses completos de recibidas (StartMonth, EndMonth, Checked)
        public static DataTable RFCs { get; set; }  //RFCs del filtro (RFC, CFDIType, Processed)
        public static string CurrentRFC { get; set; }
        public static DataTable SATProcessCFDI { get; set; }  //comprobantes de la última página de resultados
        public static DataTable SATProcessCANC { get; set; }  //cancelados encontrados (UUID, CFDIType, FechaCancelacion)
        public static DataTable CANCEnProceso { get; set; }  //vigentes con cancelación en proceso (UUID)

        private static DataTable Complements { get; set; }  //catálogo de complementos (Descripcion, Valor)
        private static int RankCount { get; set; }

        #endregion

        #region " --- Complementos --- "

        /// <summary>
        /// Fills the combo with the complement catalogue, NO APLICA ("0", added to the catalogue when
        /// missing) first, then the others in catalogue order.
        /// </summary>
        public static void VerifyComplementsTable(ComboBoxEdit Combo)
        {
            try
            {
                DataTable Table = CLS_SATProcess_DAL.GetComplements();
                if (!Table.Rows.Cast<DataRow>().Any(x => x["Valor"].ToString() == "0"))
                {
                    CLS_SATProcess_DAL.AddComplement("NO APLICA", "0");
                    Table = CLS_SATProcess_DAL.GetComplements();
                }
                Complements = Table;

                Combo.Properties.Items.Clear();
                foreach (DataRow Row in Table.Rows.Cast<DataRow>().OrderBy(x => x["Valor"].ToString() == "0" ? 0 : 1))
                    Combo.Properties.Items.Add(Row["Descripcion"].ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("VerifyComplementsTable: {0}", ex.Message));
            }
        }

        /// <summary>
        /// The portal value of the complement shown as Text in the combo: "0" for NO APLICA, "-1" when
        /// the text is not one of the combo's complements.
        /// </summary>
        public static string GetValueFromCombo(ComboBoxEdit Combo, string Text)
        {
            try
            {
                if (Complements == null || !Combo.Properties.Items.Cast<object>().Any(x => string.Equals(x.ToString(), Text)))
                    return "-1";
                DataRow Row = Complements.Rows.Cast<DataRow>().FirstOrDefault(x => x["Descripcion"].ToString() == Text);
                return Row == null ? "-1" : Row["Valor"].ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetValueFromCombo: {0}", ex.Message));
            }
        }

        /// <summary>
        /// The combo text of a complement value (the inverse of GetValueFromCombo); empty when the
        /// combo does not list it.
        /// </summary>
        public static string GetTextFromCombo(ComboBoxEdit Combo, string Value)
        {
            try
            {
                if (Complements == null)
                    return string.Empty;
                DataRow Row = Complements.Rows.Cast<DataRow>().FirstOrDefault(x => x["Valor"].ToString() == Value);
                if (Row == null || !Combo.Properties.Items.Cast<object>().Any(x => string.Equals(x.ToString(), Row["Descripcion"].ToString())))
                    return string.Empty;
                return Row["Descripcion"].ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetTextFromCombo: {0}", ex.Message));
            }
        }

        #endregion

        #region " --- Tablas de resultados --- "

        /// <summary>
        /// Makes the table of the CFDIs read from a results page (the SATProcessCFDI columns), empty.
        /// </summary>
        public static void VerifySATProcessCFDIColumns()
        {
            if (SATProcessCFDI == null) SATProcessCFDI = new DataTable("SATProcessCFDI");
            if (SATProcessCFDI.Columns.Count == 0)
            {
                SATProcessCFDI.Columns.Add("UUID", typeof(string));
                SATProcessCFDI.Columns.Add("URL", typeof(string));
                SATProcessCFDI.Columns.Add("CFDIType", typeof(int));
                SATProcessCFDI.Columns.Add("RFCEmisor", typeof(string));
                SATProcessCFDI.Columns.Add("NombreEmisor", typeof(string));
                SATProcessCFDI.Columns.Add("RFCReceptor", typeof(string));
                SATProcessCFDI.Columns.Add("NombreReceptor", typeof(string));
                SATProcessCFDI.Columns.Add("FechaEmision", typeof(DateTime));
                SATProcessCFDI.Columns.Add("FechaCertificacion", typeof(DateTime));
                SATProcessCFDI.Columns.Add("Total", typeof(decimal));
                SATProcessCFDI.Columns.Add("EfectoComprobante", typeof(string));
                SATProcessCFDI.Columns.Add("Estatus", typeof(string));
                SATProcessCFDI.Columns.Add("Cancelled", typeof(bool));
                SATProcessCFDI.Columns.Add("DateCancellation", typeof(DateTime));
                SATProcessCFDI.Columns.Add("EstatusCancelacion", typeof(string));
            }
            SATProcessCFDI.Rows.Clear();
        }

        /// <summary>
        /// Makes the table of cancelled CFDIs found. A first pass (not SearchCancelledInProcess) starts
        /// it and the cancelled counters from zero; the in-process pass keeps them.
        /// </summary>
        public static void VerifySATProcessCANCColumns()
        {
            if (SATProcessCANC == null) SATProcessCANC = new DataTable("SATProcessCANC");
            if (SATProcessCANC.Columns.Count == 0)
            {
                SATProcessCANC.Columns.Add("UUID", typeof(string));
                SATProcessCANC.Columns.Add("CFDIType", typeof(int));
                SATProcessCANC.Columns.Add("FechaCancelacion", typeof(DateTime));
            }
            if (!SearchCancelledInProcess)
            {
                SATProcessCANC.Rows.Clear();
                AmountUUIDsCancelled = 0;
                AmountUUIDsInvoicesCancelled = 0;
                AmountUUIDsReceivedCancelled = 0;
            }
        }

        /// <summary>
        /// Makes the table of current CFDIs whose cancellation is in process (filled by the
        /// in-process pass); a first pass starts it empty.
        /// </summary>
        public static void VerifyCANCEnProcesoColumns()
        {
            if (CANCEnProceso == null) CANCEnProceso = new DataTable("CANCEnProceso");
            if (CANCEnProceso.Columns.Count == 0)
                CANCEnProceso.Columns.Add("UUID", typeof(string));
            if (!SearchCancelledInProcess)
                CANCEnProceso.Rows.Clear();
        }

        #endregion

        #region " --- Tipos de CFDI a buscar --- "

        private static void VerifyFindTypeColumns()
        {
            if (CFDITypeSelected == null) CFDITypeSelected = new DataTable("CFDITypeSelected");
            if (CFDITypeSelected.Columns.Count == 0)
            {
                CFDITypeSelected.Columns.Add("Id", typeof(int));
                CFDITypeSelected.Columns.Add("Finished", typeof(bool));
            }
        }

        /// <summary>
        /// Queues a type as not finished; a type already queued (an earlier job) is queued again.
        /// </summary>
        public static void AddCFDIType(CFDIType Id)
        {
            VerifyFindTypeColumns();
            DataRow Row = CFDITypeSelected.Rows.Cast<DataRow>().FirstOrDefault(x => Convert.ToInt32(x["Id"]) == (int)Id);
            if (Row == null)
                CFDITypeSelected.Rows.Add((int)Id, false);
            else
                Row["Finished"] = false;
        }

        public static bool CanFindCFDIType()
        {
            VerifyFindTypeColumns();
            return CFDITypeSelected.Rows.Cast<DataRow>().Any(x => !Convert.ToBoolean(x["Finished"]));
        }

        /// <summary>
        /// The first unfinished type, in the order queued.
        /// </summary>
        public static CFDIType GetNextType()
        {
            VerifyFindTypeColumns();
            return (CFDIType)Convert.ToInt32(CFDITypeSelected.Rows.Cast<DataRow>().First(x => !Convert.ToBoolean(x["Finished"]))["Id"]);
        }

        public static void SetCFDITypeAsFinished(CFDIType Id)
        {
            VerifyFindTypeColumns();
            foreach (DataRow Row in CFDITypeSelected.Rows.Cast<DataRow>().Where(x => Convert.ToInt32(x["Id"]) == (int)Id))
                Row["Finished"] = true;
        }

        private static bool IsCFDITypeFinished(CFDIType Id)
        {
            VerifyFindTypeColumns();
            return CFDITypeSelected.Rows.Cast<DataRow>().Any(x => Convert.ToInt32(x["Id"]) == (int)Id && Convert.ToBoolean(x["Finished"]));
        }

        public static void SetAllCFDITypeAsFinished()
        {
            VerifyFindTypeColumns();
            foreach (DataRow Row in CFDITypeSelected.Rows)
                Row["Finished"] = true;
        }

        #endregion

        #region " --- Rangos de búsqueda --- "

        private static void VerifyRankColumns()
        {
            if (AllRanks == null) AllRanks = new DataTable("AllRanks");
            if (AllRanks.Columns.Count == 0)
            {
                AllRanks.Columns.Add("Id", typeof(int));
                AllRanks.Columns.Add("InitialDate", typeof(DateTime));
                AllRanks.Columns.Add("FinalDate", typeof(DateTime));
                AllRanks.Columns.Add("CFDIType", typeof(int));
                AllRanks.Columns.Add("ParentId", typeof(int));
                AllRanks.Columns.Add("Processed", typeof(bool));
                AllRanks.Columns.Add("CanDownload", typeof(bool));
                AllRanks.PrimaryKey = new DataColumn[] { AllRanks.Columns["Id"] };
            }
        }

        private static void VerifyMonthColumns()
        {
            if (MonthsOfReceived == null) MonthsOfReceived = new DataTable("MonthsOfReceived");
            if (MonthsOfReceived.Columns.Count == 0)
            {
                MonthsOfReceived.Columns.Add("StartMonth", typeof(DateTime));
                MonthsOfReceived.Columns.Add("EndMonth", typeof(DateTime));
                MonthsOfReceived.Columns.Add("Checked", typeof(bool));
            }
        }

        //Los rangos se toman del final de la tabla: quien agrega rangos agrega el más antiguo al último
        private static void AddRank(DateTime Initial, DateTime Final, CFDIType T, int ParentId)
        {
            VerifyRankColumns();
            RankCount = RankCount + 1;
            AllRanks.Rows.Add(RankCount, Initial, Final, (int)T, ParentId, false, DBNull.Value);
        }

        private static DataRow GetLastRankToProcess(CFDIType T)
        {
            VerifyRankColumns();
            return AllRanks.Rows.Cast<DataRow>().LastOrDefault(x => Convert.ToInt32(x["CFDIType"]) == (int)T && !Convert.ToBoolean(x["Processed"]));
        }

        private static void UpdateRank(DataRow Rank, bool CanDownload)
        {
            Rank["Processed"] = true;
            Rank["CanDownload"] = CanDownload;
        }

        //Cierra los rangos del tipo que empiezan en el mes
        private static void UpdateRanksOfMonth(DateTime StartMonth, DateTime EndMonth, CFDIType T, bool CanDownload)
        {
            foreach (DataRow Rank in AllRanks.Rows.Cast<DataRow>().Where(x => Convert.ToInt32(x["CFDIType"]) == (int)T && !Convert.ToBoolean(x["Processed"]) &&
                                                                              (DateTime)x["InitialDate"] >= StartMonth && (DateTime)x["InitialDate"] <= EndMonth))
                UpdateRank(Rank, CanDownload);
        }

        private static void ClearRanksProcessed(CFDIType T)
        {
            foreach (DataRow Rank in AllRanks.Rows.Cast<DataRow>().Where(x => Convert.ToInt32(x["CFDIType"]) == (int)T && Convert.ToBoolean(x["Processed"])).ToList())
                AllRanks.Rows.Remove(Rank);
        }

        public static void SetAllRanksAsProcessed()
        {
            VerifyRankColumns();
            foreach (DataRow Rank in AllRanks.Rows)
                Rank["Processed"] = true;
        }

        //Divide cada día de la lista en Parts partes iguales (24 h / Parts), en orden de la más antigua a la más reciente
        private static List<Tuple<DateTime, DateTime>> SplitDays(DateTime Initial, DateTime Final, int Parts)
        {
            List<Tuple<DateTime, DateTime>> Blocks = new List<Tuple<DateTime, DateTime>>();
            int Minutes = 1440 / Parts;
            for (DateTime Day = Initial.Date; Day <= Final.Date; Day = Day.AddDays(1))
                for (int i = 0; i < Parts; i++)
                    Blocks.Add(Tuple.Create(Day.AddMinutes(Minutes * i), Day.AddMinutes(Minutes * (i + 1)).AddSeconds(-1)));
            return Blocks;
        }

        /// <summary>
        /// Seeds the issued ranges of the period: with PartDay1 = 1, blocks of IntervalDays days counted
        /// back from the final date (the earliest block holds the rest); otherwise every day cut into
        /// PartDay1 equal parts. The earliest range is searched first.
        /// </summary>
        public static void SetInitialsRanksInvoice(DateTime Initial, DateTime Final, CFDIType T)
        {
            try
            {
                int IntervalDays = Math.Max(1, GeneralConfig.IntervalDays);
                int Parts = GeneralConfig.PartDay1;
                VerifyRankColumns();

                if (Parts <= 1)
                {
                    DateTime End = Final;
                    while ((End - Initial).TotalDays >= IntervalDays)
                    {
                        DateTime Start = End.AddDays(-IntervalDays).AddSeconds(1);
                        AddRank(Start, End, T, 0);
                        End = Start.AddSeconds(-1);
                    }
                    if (End >= Initial)
                        AddRank(Initial, End, T, 0);
                }
                else
                {
                    List<Tuple<DateTime, DateTime>> Blocks = SplitDays(Initial, Final, Parts);
                    for (int i = Blocks.Count - 1; i >= 0; i--)
                        AddRank(Blocks[i].Item1, Blocks[i].Item2, T, 0);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SetInitialsRanksInvoice: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Seeds the received ranges of the period (the received query covers one day at most): with
        /// PartDay2 = 1 one range per day, and each month the period covers whole is recorded for a
        /// whole-month attempt; otherwise every day cut into PartDay2 equal parts. The earliest range
        /// is searched first.
        /// </summary>
        public static void SetInitialsRanksReceived(DateTime Initial, DateTime Final, CFDIType T)
        {
            try
            {
                int Parts = GeneralConfig.PartDay2;
                VerifyRankColumns();
                VerifyMonthColumns();

                if (Parts <= 1)
                {
                    for (DateTime Day = Final.Date; Day >= Initial.Date; Day = Day.AddDays(-1))
                    {
                        DateTime Start = Day < Initial ? Initial : Day;
                        DateTime End = Day.AddDays(1).AddSeconds(-1) > Final ? Final : Day.AddDays(1).AddSeconds(-1);
                        AddRank(Start, End, T, 0);
                    }

                    for (DateTime Month = new DateTime(Initial.Year, Initial.Month, 1); Month <= Final; Month = Month.AddMonths(1))
                    {
                        DateTime EndMonth = Month.AddMonths(1).AddSeconds(-1);
                        if (Month >= Initial && EndMonth <= Final)
                            MonthsOfReceived.Rows.Add(Month, EndMonth, false);
                    }
                }
                else
                {
                    List<Tuple<DateTime, DateTime>> Blocks = SplitDays(Initial, Final, Parts);
                    for (int i = Blocks.Count - 1; i >= 0; i--)
                        AddRank(Blocks[i].Item1, Blocks[i].Item2, T, 0);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SetInitialsRanksReceived: {0}", ex.Message));
            }
        }

        //Mes completo pendiente que empieza con el rango (solo con TryMonth)
        private static DataRow GetMonthToSearch(DateTime Initial)
        {
            if (!GeneralConfig.TryMonth || MonthsOfReceived == null)
                return null;
            return MonthsOfReceived.Rows.Cast<DataRow>().FirstOrDefault(x => (DateTime)x["StartMonth"] == Initial && !Convert.ToBoolean(x["Checked"]));
        }

        #endregion

        #region " --- RFCs --- "

        /// <summary>
        /// Makes the RFC filter table (RFC, CFDIType, Processed), empty for the new job.
        /// </summary>
        public static void VerifyRFCsColumns()
        {
            if (RFCs == null) RFCs = new DataTable("RFCs");
            if (RFCs.Columns.Count == 0)
            {
                RFCs.Columns.Add("RFC", typeof(string));
                RFCs.Columns.Add("CFDIType", typeof(int));
                RFCs.Columns.Add("Processed", typeof(bool));
            }
            RFCs.Rows.Clear();
            CurrentRFC = string.Empty;
        }

        public static void AddRFC(string RFC, CFDIType T)
        {
            if (RFCs == null || RFCs.Columns.Count == 0) VerifyRFCsColumns();
            RFCs.Rows.Add(RFC, (int)T, false);
        }

        //RFCs del tipo que se busca
        private static IEnumerable<DataRow> CurrentTypeRFCs()
        {
            if (RFCs == null || RFCs.Columns.Count == 0)
                return Enumerable.Empty<DataRow>();
            return RFCs.Rows.Cast<DataRow>().Where(x => Convert.ToInt32(x["CFDIType"]) == (int)CurrentCFDIType);
        }

        /// <summary>
        /// True when the type being searched has an RFC filter.
        /// </summary>
        public static bool HasRFC()
        {
            return CurrentTypeRFCs().Any();
        }

        public static bool CanGetNextRFC()
        {
            return CurrentTypeRFCs().Any(x => !Convert.ToBoolean(x["Processed"]));
        }

        /// <summary>
        /// True while no RFC of the type being searched has been processed.
        /// </summary>
        public static bool IsFirstRFC()
        {
            return !CurrentTypeRFCs().Any(x => Convert.ToBoolean(x["Processed"]));
        }

        public static string GetNextRFC()
        {
            DataRow Row = CurrentTypeRFCs().FirstOrDefault(x => !Convert.ToBoolean(x["Processed"]));
            return Row == null ? string.Empty : Row["RFC"].ToString();
        }

        public static void SetRFCAsProcessed(string RFC)
        {
            foreach (DataRow Row in CurrentTypeRFCs().Where(x => x["RFC"].ToString() == RFC))
                Row["Processed"] = true;
        }

        public static void SetAllRFCsAsProcessed()
        {
            if (RFCs == null) return;
            foreach (DataRow Row in RFCs.Rows)
                Row["Processed"] = true;
        }

        #endregion

        #region " --- Navegador: página de consulta --- "

        /// <summary>
        /// Switches the loaded query page to search by date and waits until its fields are enabled.
        /// Returns "" when ready; otherwise it reloads CurrentLink (so the page is tried again) and
        /// returns why.
        /// </summary>
        public static string SelectByDate(WebBrowser Browser)
        {
            try
            {
                HtmlElement Radio = Browser.Document == null ? null : Browser.Document.GetElementById(DateCtrl);
                if (Radio == null)
                {
                    Browser.Navigate(CurrentLink);
                    return "La página del SAT no tiene la búsqueda por fecha";
                }
                Radio.InvokeMember("Click");

                Stopwatch Watch = Stopwatch.StartNew();
                while (Watch.ElapsedMilliseconds < SelectByDateTimeOut)
                {
                    Pump();
                    HtmlElement RFC = Browser.Document.GetElementById(RFCCtrl);
                    if (RFC != null && !IsDisabled(RFC))
                        return string.Empty;
                }
                Browser.Navigate(CurrentLink);
                return "El SAT no habilitó la búsqueda por fecha";
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SelectByDate: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Searches the pending issued ranges on the loaded ConsultaEmisor page (see WalkRanks).
        /// </summary>
        public void NextRankInvoice(WebBrowser Browser, AuditaNET.Controls.ctrlProgress Progress)
        {
            try
            {
                WalkRanks(Browser, Progress, CFDIType.Invoice);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("NextRankInvoice: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Searches the pending received ranges on the loaded ConsultaReceptor page (see WalkRanks).
        /// </summary>
        public void NextRankReceived(WebBrowser Browser, AuditaNET.Controls.ctrlProgress Progress)
        {
            try
            {
                WalkRanks(Browser, Progress, CFDIType.Received);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("NextRankReceived: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Searches the pending ranges of the type, earliest first, until none is left. A range over
        /// the 500 limit is split in halves (a range of one second goes to Times500*); found CFDIs are
        /// stored and the workers launched. After MaxClickSearch searches on one page load, or a search
        /// that never answers, the expired flag of the type is set, the processed ranges are dropped
        /// and the query page is loaded again; the screen resumes on that load.
        /// </summary>
        private void WalkRanks(WebBrowser Browser, AuditaNET.Controls.ctrlProgress Progress, CFDIType T)
        {
            SetExpired(T, false);
            int CountSearch = 0;
            while (true)
            {
                // Stop marks every type finished (and every range processed); halves split off after
                // that must not keep the walk going.
                DataRow Rank = GetLastRankToProcess(T);
                if (Rank == null || IsCFDITypeFinished(T))
                    break;

                if (CountSearch == MaxClickSearch)
                {
                    Reload(Browser, T);
                    return;
                }
                CountSearch++;

                DateTime Initial = (DateTime)Rank["InitialDate"];
                DateTime Final = (DateTime)Rank["FinalDate"];

                DataRow Month = T == CFDIType.Received ? GetMonthToSearch(Initial) : null;
                if (Month != null)
                {
                    // Whole month first: with no results or under the limit it closes every day of
                    // the month at once; over the limit the days are searched one by one.
                    Month["Checked"] = true;
                    DateTime EndMonth = (DateTime)Month["EndMonth"];
                    SearchResult MonthResult = Search(Browser, T, Initial, EndMonth, true);
                    if (MonthResult == SearchResult.TimedOut)
                    {
                        Reload(Browser, T);
                        return;
                    }
                    if (MonthResult != SearchResult.Limit)
                    {
                        if (MonthResult == SearchResult.Results)
                            SaveResults(Browser, T);
                        UpdateRanksOfMonth(Initial, EndMonth, T, MonthResult == SearchResult.Results);
                        if (Progress != null) Progress.Refresh(Initial, EndMonth, (int)T);
                    }
                    continue;
                }

                SearchResult Result = Search(Browser, T, Initial, Final, false);
                switch (Result)
                {
                    case SearchResult.TimedOut:
                        Reload(Browser, T);
                        return;
                    case SearchResult.NoResults:
                        UpdateRank(Rank, false);
                        if (Progress != null) Progress.Refresh(Initial, Final, (int)T);
                        break;
                    case SearchResult.Results:
                        UpdateRank(Rank, true);
                        SaveResults(Browser, T);
                        if (Progress != null) Progress.Refresh(Initial, Final, (int)T);
                        break;
                    case SearchResult.Limit:
                        UpdateRank(Rank, false);
                        SplitRank(Rank, T);
                        break;
                }
            }
        }

        //Divide a la mitad un rango con más de 500 comprobantes; el de un segundo se anota en Times500*
        private static void SplitRank(DataRow Rank, CFDIType T)
        {
            DateTime Initial = (DateTime)Rank["InitialDate"];
            DateTime Final = (DateTime)Rank["FinalDate"];
            long Seconds = (long)(Final - Initial).TotalSeconds + 1;
            if (Seconds <= 1)
            {
                string Time = string.Format("{0},", Initial.ToString("yyyy-MM-dd H:mm:ss", CultureInfo.InvariantCulture));
                if (T == CFDIType.Invoice) Times500Invoices += Time; else Times500Received += Time;
                return;
            }
            DateTime Middle = Initial.AddSeconds((Seconds + 1) / 2);
            AddRank(Middle, Final, T, Convert.ToInt32(Rank["Id"]));
            AddRank(Initial, Middle.AddSeconds(-1), T, Convert.ToInt32(Rank["Id"]));
        }

        private static void SetExpired(CFDIType T, bool Value)
        {
            if (T == CFDIType.Invoice) ExpiredNumClickSearch = Value; else ExpiredNumClickSearchReceived = Value;
        }

        //Deja los rangos pendientes y vuelve a cargar la página de consulta del tipo
        private static void Reload(WebBrowser Browser, CFDIType T)
        {
            SetExpired(T, true);
            ClearRanksProcessed(T);
            CurrentStep = SATStep.IntoSelectCFDIType;
            CurrentLink = T == CFDIType.Invoice ? InvoicePage : ReceivedPage;
            Browser.Navigate(CurrentLink);
        }

        /// <summary>
        /// Fills the query page with the range (and RFC, complement and status filters), clicks search
        /// and waits for the answer: no results, the 500 limit panel, or the results panel.
        /// </summary>
        private static SearchResult Search(WebBrowser Browser, CFDIType T, DateTime Initial, DateTime Final, bool WholeMonth)
        {
            HtmlDocument Document = Browser.Document;
            if (T == CFDIType.Invoice)
            {
                Document.GetElementById(InvoiceInitialDateCtrl).InnerText = Initial.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                Document.GetElementById(InvoiceInitialHourCtrl).SetAttribute("value", Initial.Hour.ToString());
                Document.GetElementById(InvoiceInitialMinuteCtrl).SetAttribute("value", Initial.Minute.ToString());
                Document.GetElementById(InvoiceInitialSecondCtrl).SetAttribute("value", Initial.Second.ToString());
                Document.GetElementById(InvoiceFinalDateCtrl).InnerText = Final.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                Document.GetElementById(InvoiceFinalHourCtrl).SetAttribute("value", Final.Hour.ToString());
                Document.GetElementById(InvoiceFinalMinuteCtrl).SetAttribute("value", Final.Minute.ToString());
                Document.GetElementById(InvoiceFinalSecondCtrl).SetAttribute("value", Final.Second.ToString());
            }
            else
            {
                // An empty day asks the portal for the whole month.
                Document.GetElementById(ReceivedYearCtrl).SetAttribute("value", Initial.Year.ToString());
                Document.GetElementById(ReceivedMonthCtrl).SetAttribute("value", Initial.Month.ToString());
                Document.GetElementById(ReceivedDayCtrl).SetAttribute("value", WholeMonth ? string.Empty : Initial.Day.ToString("D2"));
                Document.GetElementById(ReceivedInitialHourCtrl).SetAttribute("value", Initial.Hour.ToString());
                Document.GetElementById(ReceivedInitialMinuteCtrl).SetAttribute("value", Initial.Minute.ToString());
                Document.GetElementById(ReceivedInitialSecondCtrl).SetAttribute("value", Initial.Second.ToString());
                Document.GetElementById(ReceivedFinalHourCtrl).SetAttribute("value", Final.Hour.ToString());
                Document.GetElementById(ReceivedFinalMinuteCtrl).SetAttribute("value", Final.Minute.ToString());
                Document.GetElementById(ReceivedFinalSecondCtrl).SetAttribute("value", Final.Second.ToString());
            }

            HtmlElement RFC = Document.GetElementById(RFCCtrl);
            if (RFC != null)
                RFC.SetAttribute("value", HasRFC() ? CurrentRFC : string.Empty);

            HtmlElement Complement = Document.GetElementById(ComplementCtrl);
            if (Complement != null && CurrentSettings != null && !string.IsNullOrEmpty(CurrentSettings.Complement))
                Complement.SetAttribute("value", CurrentSettings.Complement);

            if (SearchCancelled)
            {
                HtmlElement Status = Document.GetElementById(StatusCtrl);
                if (Status != null)
                    Status.SetAttribute("value", SearchCancelledInProcess ? StatusCurrent : StatusCancelled);
            }

            Document.GetElementById(SearchCtrl).InvokeMember("Click");

            // The first seconds only count once the progress panel has shown, so the panels of the
            // previous search are not read as the answer to this one.
            Stopwatch Watch = Stopwatch.StartNew();
            bool Started = false;
            while (Watch.ElapsedMilliseconds < SearchTimeOut)
            {
                Pump();
                Document = Browser.Document;
                HtmlElement ProgressPanel = Document.GetElementById(ProgressCtrl);
                if (ProgressPanel == null)
                    continue;
                if (!IsHidden(ProgressPanel))
                {
                    Started = true;
                    continue;
                }
                if (!Started && Watch.ElapsedMilliseconds < 2000)
                    continue;

                HtmlElement NoResults = Document.GetElementById(NoResultsCtrl);
                if (NoResults != null && IsShown(NoResults))
                    return SearchResult.NoResults;
                if (Document.GetElementById(LimitPanelCtrl) != null)
                    return SearchResult.Limit;
                HtmlElement Results = Document.GetElementById(SiResultCtrl);
                if (Results != null && IsShown(Results))
                    return SearchResult.Results;
            }
            return SearchResult.TimedOut;
        }

        /// <summary>
        /// Reads the results table and keeps its CFDIs: a download job stores them in SATProcessCFDI
        /// and starts the download and import workers; the cancelled check counts the cancelled ones,
        /// marks them in gMaestraSAT and, in the in-process pass, collects those whose cancellation is
        /// in process.
        /// </summary>
        private static void SaveResults(WebBrowser Browser, CFDIType T)
        {
            VerifySATProcessCFDIColumns();
            ReadResultsTable(Browser.Document, T, SATProcessCFDI);
            if (SATProcessCFDI.Rows.Count == 0)
                return;

            if (SearchCancelled)
            {
                List<string[]> Cancelled = new List<string[]>();
                foreach (DataRow Row in SATProcessCFDI.Rows)
                {
                    if (Convert.ToBoolean(Row["Cancelled"]))
                    {
                        SATProcessCANC.Rows.Add(Row["UUID"], (int)T, Row["DateCancellation"]);
                        Cancelled.Add(new string[] { Row["UUID"].ToString(), Row["DateCancellation"] == DBNull.Value ? string.Empty : ((DateTime)Row["DateCancellation"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) });
                        AmountUUIDsCancelled++;
                        if (T == CFDIType.Invoice) AmountUUIDsInvoicesCancelled++; else AmountUUIDsReceivedCancelled++;
                    }
                    else if (SearchCancelledInProcess && Row["EstatusCancelacion"].ToString().ToUpper().Contains("PROCESO"))
                        CANCEnProceso.Rows.Add(Row["UUID"]);
                }
                if (Cancelled.Count > 0)
                    CLS_SATProcess_DAL.SetStatusByUUIDs(Cancelled, "Cancelado");
                return;
            }

            if (CLS_SATProcess_DAL.InsertCFDIs(CurrentSettings.Id, SATProcessCFDI) > 0)
            {
                // The downloader reads the portal's session cookie from the job row before each batch.
                CLS_SATProcess_DAL.SetCookieToProcces(CurrentSettings.Id, XMLSATHandler.getCookie(Browser.Document.Url.ToString()));
                if (!DownloadRunning)
                    LaunchDownload();
                if (T == CFDIType.Invoice && !ImportRunning)
                    LaunchImport();
                if (T == CFDIType.Received && !ImportReceivedRunning)
                    LaunchImportReceived();
            }
        }

        /// <summary>
        /// Adds to Table one row per CFDI row of the portal's results table (22 cells: 8 UUID,
        /// 9-12 issuer and receiver RFC and name, 13-14 issue and certification date, 16 total, 17
        /// effect, 19 status, 20 cancellation status, 21 cancellation date), with its XML download
        /// link. Received CFDIs issued by the company to itself are left out.
        /// </summary>
        private static void ReadResultsTable(HtmlDocument Document, CFDIType T, DataTable Table)
        {
            HtmlElement ResultTable = Document.GetElementById(ResultTableCtrl);
            if (ResultTable == null)
                return;
            foreach (HtmlElement Row in ResultTable.GetElementsByTagName("tr"))
            {
                HtmlElementCollection Cells = Row.GetElementsByTagName("td");
                if (Cells.Count != 22)
                    continue;
                string UUID = CellText(Cells[8]);
                if (UUID.Length != 36 || Table.Rows.Cast<DataRow>().Any(x => x["UUID"].ToString() == UUID))
                    continue;
                if (T == CFDIType.Received && CellText(Cells[9]) == CellText(Cells[11]))
                    continue;

                bool Cancelled = CellText(Cells[19]).ToUpper().Contains("CANCELADO");
                DataRow Cfdi = Table.NewRow();
                Cfdi["UUID"] = UUID;
                Cfdi["URL"] = GetDownloadLink(Row);
                Cfdi["CFDIType"] = (int)T;
                Cfdi["RFCEmisor"] = CellText(Cells[9]);
                Cfdi["NombreEmisor"] = CellText(Cells[10]);
                Cfdi["RFCReceptor"] = CellText(Cells[11]);
                Cfdi["NombreReceptor"] = CellText(Cells[12]);
                Cfdi["FechaEmision"] = ParseDate(CellText(Cells[13]));
                Cfdi["FechaCertificacion"] = ParseDate(CellText(Cells[14]));
                decimal Total;
                Cfdi["Total"] = decimal.TryParse(CellText(Cells[16]).Replace("$", "").Replace(",", ""), NumberStyles.Number, CultureInfo.InvariantCulture, out Total) ? (object)Total : DBNull.Value;
                Cfdi["EfectoComprobante"] = CellText(Cells[17]);
                Cfdi["Estatus"] = CellText(Cells[19]);
                Cfdi["Cancelled"] = Cancelled;
                Cfdi["DateCancellation"] = Cancelled ? ParseDate(CellText(Cells[21])) : DBNull.Value;
                Cfdi["EstatusCancelacion"] = CellText(Cells[20]);
                Table.Rows.Add(Cfdi);
            }
        }

        //Liga de descarga del XML: el botón de la fila llama a RecuperaCfdi.aspx?Datos=...
        private static string GetDownloadLink(HtmlElement Row)
        {
            string Html = Row.InnerHtml ?? string.Empty;
            int Start = Html.IndexOf("RecuperaCfdi.aspx", StringComparison.OrdinalIgnoreCase);
            if (Start < 0)
                return string.Empty;
            int End = Html.IndexOfAny(new[] { '\'', '"' }, Start);
            string Link = End < 0 ? Html.Substring(Start) : Html.Substring(Start, End - Start);
            return MainPage + System.Net.WebUtility.HtmlDecode(Link);
        }

        private static string CellText(HtmlElement Cell)
        {
            return (Cell.InnerText ?? string.Empty).Trim();
        }

        private static object ParseDate(string Text)
        {
            DateTime Value;
            if (DateTime.TryParse(Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out Value) ||
                DateTime.TryParse(Text, new CultureInfo("es-MX"), DateTimeStyles.None, out Value))
                return Value;
            return DBNull.Value;
        }

        private static bool IsHidden(HtmlElement Element)
        {
            return StyleText(Element).Contains("display:none");
        }

        private static bool IsShown(HtmlElement Element)
        {
            string Style = StyleText(Element);
            return Style.Contains("display:inline") || Style.Contains("display:block");
        }

        //Estilo en minúsculas y sin espacios: MSHTML lo da como "display: none;" o "DISPLAY: none" según el modo
        private static string StyleText(HtmlElement Element)
        {
            return (Element.Style ?? string.Empty).ToLowerInvariant().Replace(" ", "");
        }

        //MSHTML da "disabled" o "True" para un campo deshabilitado
        private static bool IsDisabled(HtmlElement Element)
        {
            string Disabled = Element.GetAttribute("disabled") ?? string.Empty;
            return string.Equals(Disabled, "disabled", StringComparison.OrdinalIgnoreCase) || string.Equals(Disabled, "true", StringComparison.OrdinalIgnoreCase);
        }

        //Deja que el navegador procese la página mientras se espera
        private static void Pump()
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }

        #endregion

        #region " --- Procesos hijos --- "

        /// <summary>
        /// Starts the downloader of the current job: AuditaNET.exe &lt;login&gt; &lt;password&gt; ANBD &lt;ProcessId&gt;.
        /// </summary>
        public static void LaunchDownload()
        {
            StartChild("ANBD", CurrentSettings.Id.ToString());
            DownloadRunning = true;
        }

        /// <summary>
        /// Starts the import of the job's issued CFDIs: ANBN &lt;ProcessId&gt; 0 &lt;batch&gt; &lt;last batch&gt;.
        /// </summary>
        public static void LaunchImport()
        {
            StartChild("ANBN", CurrentSettings.Id.ToString(), "0", "1", "1");
            ImportRunning = true;
        }

        /// <summary>
        /// Starts the import of the job's received CFDIs: ANBN &lt;ProcessId&gt; 1 &lt;batch&gt; &lt;last batch&gt;.
        /// </summary>
        public static void LaunchImportReceived()
        {
            StartChild("ANBN", CurrentSettings.Id.ToString(), "1", "1", "1");
            ImportReceivedRunning = true;
        }

        /// <summary>
        /// Opens the result report of the current job in its own process: ANRS &lt;ProcessId&gt;.
        /// </summary>
        public static void LaunchReport()
        {
            StartChild("ANRS", CurrentSettings.Id.ToString());
        }

        /// <summary>
        /// Opens the report of the cancelled check in its own process: ANRC &lt;statistics token&gt;.
        /// </summary>
        public static void LaunchReportCancelled(string Stadistics)
        {
            StartChild("ANRC", Stadistics);
        }

        //AuditaNET.exe de esta instalación con el usuario actual, sin ventana de consola; la contraseña pasa por el entorno (Program)
        private static void StartChild(string Option, params string[] Parameters)
        {
            try
            {
                List<string> Arguments = new List<string> { gUsuario.Login, string.Empty, Option };
                Arguments.AddRange(Parameters);
                ProcessStartInfo Info = new ProcessStartInfo(Path.Combine(Application.StartupPath, "AuditaNET.exe"), string.Join(" ", Arguments.Select(Forms.SATProcess.xANC240010.QuoteArgument)))
                {
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                Process.Start(Info);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("StartChild {0}: {1}", Option, ex.Message));
            }
        }

        #endregion
    }
}
