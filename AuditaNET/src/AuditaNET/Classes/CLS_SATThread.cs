/*
 * Drives a hidden WebBrowser through the SAT CFDI query pages to search issued and received CFDIs
 * over a date range, keeping the date ranges still to search in in-memory DataTables. The caller
 * first supplies the browser, both settings objects, the callback, the date range and the CFDI
 * types. StartSearch then loads the main page, and the DocumentCompleted handler acts as a state
 * machine on CurrentStep, calling SearchCFDI and then GetInvoices or GetReceived for each
 * unfinished type. Those methods seed ranges, then repeatedly take the last unprocessed one, fill
 * the portal form, click search and poll the page with Application.DoEvents until a result,
 * no-result or timeout signal. A range that shows the portal's record-limit panel is replaced by
 * two halves. Progress, metadata rows, limit hits and the end of a run reach the caller as
 * CLS_BackgroundResponseInfo events tagged through StepCustom.
 */
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATProcess;
using LORVAVEX.PROCNASA.BackgroundTask;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace AuditaNET.Classes
{
    //Clase para la búsqueda de comprobantes en el SAT
    public class CLS_SATThread
    {
        #region " --- SAT Links ---- "

        /// <summary>
        /// Addresses used for navigation and for the session check in the DocumentCompleted
        /// handler: any loaded URL that contains LogoutPartPage or LoginPartPage is treated as an
        /// expired session and fails the run.
        /// </summary>
        public class SATLinks
        {
            public const string MainPage = @"https://portalcfdi.facturaelectronica.sat.gob.mx/";   //link página principal
            public const string FIELPage = "https://cfdiau.sat.gob.mx/nidp/app/login?id=SATx509Custom"; //link ingreso con FIEL
            public const string InvoicePage = @"https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx/"; //link página invoice
            public const string ReceivedPage = @"https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx/"; //link página received
            public const string LogoutPartPage = @"https://cfdiau.sat.gob.mx/nidp/lofc.jsp";  //link página de error
            public const string LoginPartPage = @"https://cfdiau.sat.gob.mx/nidp/wsfed/ep?id=SATUPCFDiCon"; //otro ink página de error
            public const string LogoutLink = @"/logout.aspx?salir=y";
        }

        #endregion

        #region " --- Control Names --- "

        /// <summary>
        /// Element ids on the issued (Invoice) and received (Received) query pages, looked up with
        /// Document.GetElementById. When an id is not on the loaded page the lookup returns null,
        /// and the following SetAttribute, InnerText or InvokeMember call throws into the catch of
        /// the method that made it.
        /// </summary>
        public class ControlNamesSAT
        {
            //id de los campos, para que no se pierdan en caso de cambios
            public class Invoice
            {
                public const string DateCtrl = "ctl00_MainContent_RdoFechas";
                public const string RFCCtrl = "ctl00_MainContent_TxtRfcReceptor";

                //campos de ingreso de fecha inicio y fin
                public const string InitialDateCtrl = "ctl00_MainContent_CldFechaInicial2_Calendario_text";
                public const string FinalDateCtrl = "ctl00_MainContent_CldFechaFinal2_Calendario_text";
                //botón de buscar
                public const string SearchCtrl = "ctl00_MainContent_BtnBusqueda";
                //control que indica que la página se está cargando
                public const string ProgressCtrl = "ctl00_MainContent_UpdateProgress1";

                //campos del horario
                public const string InitialHourCtrl = "ctl00_MainContent_CldFechaInicial2_DdlHora";
                public const string InitialMinuteCtrl = "ctl00_MainContent_CldFechaInicial2_DdlMinuto";
                public const string InitialSecondCtrl = "ctl00_MainContent_CldFechaInicial2_DdlSegundo";
                public const string FinalHourCtrl = "ctl00_MainContent_CldFechaFinal2_DdlHora";
                public const string FinalMinuteCtrl = "ctl00_MainContent_CldFechaFinal2_DdlMinuto";
                public const string FinalSecondCtrl = "ctl00_MainContent_CldFechaFinal2_DdlSegundo";
                //Otros campos
                public const string NoResultsCtrl = "ctl00_MainContent_PnlNoResultados";
                public const string SiResultCtrl = "ctl00_MainContent_PnlResultados";
                public const string ComplementCtrl = "ddlComplementos";
                public const string LimitPanelCtrl = "ctl00_MainContent_PnlLimiteRegistros";
                public const string ResultTableCtrl = "ctl00_MainContent_tblResult";
                public const string StatusCtrl = "ctl00_MainContent_DdlEstadoComprobante";
                public const string StatusCurrentCtrl = "ddlVigente";
            }

            /// <summary>
            /// The received page takes a single calendar date through year, month and day
            /// selectors, plus separate start and end time selectors. NextRankReceived fills these
            /// from the current range, and it leaves the day empty for the month-wide attempt.
            /// </summary>
            public class Received
            {
                public const string DateCtrl = "ctl00_MainContent_RdoFechas";
                public const string RFCCtrl = "ctl00_MainContent_TxtRfcReceptor";

                //campos de ingreso de fecha: año, mes, día
                public const string YearCtrl = "DdlAnio";
                public const string MonthCtrl = "ctl00_MainContent_CldFecha_DdlMes";
                public const string DayCtrl = "ctl00_MainContent_CldFecha_DdlDia";

                //campos de ingreso del horario
                public const string InitialHourCtrl = "ctl00_MainContent_CldFecha_DdlHora";
                public const string InitialMinuteCtrl = "ctl00_MainContent_CldFecha_DdlMinuto";
                public const string InitialSecondCtrl = "ctl00_MainContent_CldFecha_DdlSegundo";
                public const string FinalHourCtrl = "ctl00_MainContent_CldFecha_DdlHoraFin";
                public const string FinalMinuteCtrl = "ctl00_MainContent_CldFecha_DdlMinutoFin";
                public const string FinalSecondCtrl = "ctl00_MainContent_CldFecha_DdlSegundofin";

                //botón de buscar
                public const string SearchCtrl = "ctl00_MainContent_BtnBusqueda";
                //control que indica que la página se está cargando
                public const string ProgressCtrl = "ctl00_MainContent_UpdateProgress1";
                //Otros campos
                public const string NoResultsCtrl = "ctl00_MainContent_PnlNoResultados";
                public const string SiResultCtrl = "ctl00_MainContent_PnlResultados";
                public const string ComplementCtrl = "ddlComplementos";
                public const string LimitPanelCtrl = "ctl00_MainContent_PnlLimiteRegistros";
                public const string StatusCtrl = "ctl00_MainContent_DdlEstadoComprobante";
                public const string StatusCurrentCtrl = "ddlVigente";
            }
        }

        #endregion

        #region " Column Names"

        /// <summary>
        /// Column names shared by the tables built in the Verify methods. They are also written
        /// into the Select filter strings built with string.Format, so a rename here changes both
        /// the schema and every filter.
        /// </summary>
        public class ColumnNames
        {
            //columnames de las tablas de la aplicación
            public class CFDITypeSelected
            {
                public const string Id = "Id";   //tipo selección
                public const string Finished = "Finished"; //indica si terminó la búsqueda
            }

            /// <summary>
            /// One row per date range to search. ParentId is the Id of the range it was split from,
            /// or 0 for seeded and month ranges. Processed marks a finished search. CanDownload
            /// stays DBNull until UpdateRank or UpdateRankByMonth records whether the search
            /// returned rows.
            /// </summary>
            public class Ranks
            {
                public const string Id = "Id"; //id del rango
                public const string InitialDate = "InitialDate"; //fecha incial busqueda
                public const string FinalDate = "FinalDate"; //fecha final busqueda
                public const string CFDIType = "CFDIType"; //tipo selección
                public const string ParentId = "ParentId"; //Id del padre
                public const string Processed = "Processed"; //indica si se procesó
                public const string CanDownload = "CanDownload"; //indica si se puede descargar
            }

            public class Metadata
            {
                public const string UUID = "UUID"; //UUID CFDI
                public const string RFCEmisor = "RFCEmisor"; //RFC del emisor
                public const string RazonSocialEmisor = "RazonSocialEmisor"; //RazonSocial del Emisor
                public const string RFCReceptor = "RFCReceptor"; //RFC del receptor
                public const string RazonSocialReceptor = "RazonSocialReceptor"; //Razon social del receptor
                public const string FechaEmision = "FechaEmision"; //Fecha de emisión
                public const string FechaCertificacion = "FechaCertificacion"; //Fecha de certificación
                public const string TipoComprobante = "TipoComprobante"; //Tipo de comprobante
                public const string Total = "Total"; //Total del comprobante
                public const string Vigente = "Vigente"; //Indica si el comprobante es vigente
                public const string FechaCancelacion = "FechaCancelacion";
            }

            /// <summary>
            /// Each row holds a whole calendar month of the received range. Checked turns true when
            /// the month-wide attempt is queued, so CanSearchMonth offers each month only once.
            /// </summary>
            public class MonthsReceived
            {
                public const string StartMonth = "StartMonth";
                public const string EndMonth = "EndMonth";
                public const string Checked = "Checked";
            }
        }

        #endregion

        #region " --- Tipos --- "

        //enumerador de los estados para la lógica del navegador
        public enum SATStep
        {
            /// <summary>
            /// The DocumentCompleted handler acts only on GoToSelectCFDIType and
            /// IntoSelectCFDIType, and its finally block ends the run on SearchFinished or
            /// SearchFailed. While CurrentStep holds any other value, a completed page load does
            /// nothing.
            /// </summary>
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

        //enumerador para el tipo de busqueda
        public enum SearchType
        {
            /// <summary>
            /// Only AnalysisMetadata changes behaviour in this class. It turns on BuildMetadata and
            /// the progress events, and it is the only type for which the DocumentCompleted handler
            /// fires FINISHONESEARCH at the end of a run.
            /// </summary>
            AnalysisMetadata,
            ByRFC,
            Cancelled,
            Import500
        }

        //enumerador para el tipo de comprobante
        public enum CFDIType
        {
            /// <summary>
            /// The numeric values, Invoice 0 and Received 1, are what the int CFDIType columns
            /// store and what the callback events carry in IntValue.
            /// </summary>
            Invoice,
            Received
        }

        //estructura para los rangos
        public struct Rank
        {
            /// <summary>
            /// A default Rank has its dates at DateTime.MinValue (year 1). GetInvoices and
            /// GetReceived read that Final year as "no pending range".
            /// </summary>
            public DateTime Initial;
            public DateTime Final;
            public CFDIType CFDI;
            public int Amount;
        }

        #endregion

        #region " --- Funciones --- "

        #region " XML columns"
        //Verifica las columnas de la tabla CFDI types
        private void VerifyFindTypeColumns()
        {
            // The table and its schema are created only once. Id is the primary key, so Rows.Find
            // in SetCFDITypeAsFinished can locate a type, and adding the same CFDIType twice
            // through AddCFDIType throws a ConstraintException.
            if (CFDITypeSelected == null) CFDITypeSelected = new DataTable("CFDITypeSelected");

            if (CFDITypeSelected.Columns.Count == 0)
            {
                //carga las columnas a la tabla
                CFDITypeSelected.Columns.Add(new DataColumn(ColumnNames.CFDITypeSelected.Id, typeof(int)));
                CFDITypeSelected.Columns.Add(new DataColumn(ColumnNames.CFDITypeSelected.Finished, typeof(bool)));
                CFDITypeSelected.PrimaryKey = new DataColumn[] { CFDITypeSelected.Columns[ColumnNames.CFDITypeSelected.Id] };
            }
        }

        //Verifica las columnas de la tabla Ranks
        private void VerifyRankColumns()
        {
            // Builds the ranges schema on first use; AddRank calls this before every insert. The
            // Id primary key is what UpdateRank searches with Rows.Find.
            if (AllRanks == null) AllRanks = new DataTable("AllRanks");
            if (AllRanks.Columns.Count == 0)
            {
                AllRanks.Columns.Add(new DataColumn(ColumnNames.Ranks.Id, typeof(int)));
                AllRanks.Columns.Add(new DataColumn(ColumnNames.Ranks.InitialDate, typeof(DateTime)));
                AllRanks.Columns.Add(new DataColumn(ColumnNames.Ranks.FinalDate, typeof(DateTime)));
                AllRanks.Columns.Add(new DataColumn(ColumnNames.Ranks.CFDIType, typeof(int)));
                AllRanks.Columns.Add(new DataColumn(ColumnNames.Ranks.ParentId, typeof(int)));
                AllRanks.Columns.Add(new DataColumn(ColumnNames.Ranks.Processed, typeof(bool)));
                AllRanks.Columns.Add(new DataColumn(ColumnNames.Ranks.CanDownload, typeof(bool)));

                AllRanks.PrimaryKey = new DataColumn[] { AllRanks.Columns[ColumnNames.Ranks.Id] };
            }
        }

        //Verifica las columnas de la tabla metadata
        public void VerifyMetadataColumns()
        {
            // Public, and also called by BuildMetadata when the table is still null. The date,
            // decimal and bool columns are typed, so the page strings that BuildMetadata assigns
            // are converted by the DataTable when the row is filled. There is no key on UUID;
            // duplicates are filtered with Select instead.
            if (dtMetadata == null) dtMetadata = new DataTable("Metadata");

            if (dtMetadata.Columns.Count == 0)
            {
                dtMetadata.Columns.Add(new DataColumn(ColumnNames.Metadata.UUID, typeof(string)));
                dtMetadata.Columns.Add(new DataColumn(ColumnNames.Metadata.RFCEmisor, typeof(string)));
                dtMetadata.Columns.Add(new DataColumn(ColumnNames.Metadata.RazonSocialEmisor, typeof(string)));
                dtMetadata.Columns.Add(new DataColumn(ColumnNames.Metadata.RFCReceptor, typeof(string)));
                dtMetadata.Columns.Add(new DataColumn(ColumnNames.Metadata.RazonSocialReceptor, typeof(string)));
                dtMetadata.Columns.Add(new DataColumn(ColumnNames.Metadata.FechaEmision, typeof(DateTime)));
                dtMetadata.Columns.Add(new DataColumn(ColumnNames.Metadata.FechaCertificacion, typeof(DateTime)));
                dtMetadata.Columns.Add(new DataColumn(ColumnNames.Metadata.TipoComprobante, typeof(string)));
                dtMetadata.Columns.Add(new DataColumn(ColumnNames.Metadata.Total, typeof(decimal)));
                dtMetadata.Columns.Add(new DataColumn(ColumnNames.Metadata.Vigente, typeof(bool)));
                dtMetadata.Columns.Add(new DataColumn(ColumnNames.Metadata.FechaCancelacion, typeof(DateTime)));

            }
        }

        private void VerifyMonthColumns()
        {
            // There is no primary key here, so CheckMonth and CanSearchMonth find months through
            // Select filters on StartMonth and EndMonth.
            if (MonthsOfReceived == null) MonthsOfReceived = new DataTable("MonthsOfReceived");

            if (MonthsOfReceived.Columns.Count == 0)
            {
                MonthsOfReceived.Columns.Add(new DataColumn(ColumnNames.MonthsReceived.StartMonth, typeof(DateTime)));
                MonthsOfReceived.Columns.Add(new DataColumn(ColumnNames.MonthsReceived.EndMonth, typeof(DateTime)));
                MonthsOfReceived.Columns.Add(new DataColumn(ColumnNames.MonthsReceived.Checked, typeof(bool)));
            }
        }
        #endregion

        #region "Tipos de CFDIs a Buscar"
        //Agrega el tipo de CFDI a buscar
        public void AddCFDIType(CFDIType Id)
        {
            // Each call queues one type as not finished. StartSearch refuses to start without at
            // least one unfinished type, and SearchCFDI later takes the types in the order
            // GetNextType returns them.
            VerifyFindTypeColumns();
            DataRow Row = CFDITypeSelected.NewRow();
            Row[ColumnNames.CFDITypeSelected.Id] = Id;
            Row[ColumnNames.CFDITypeSelected.Finished] = false;
            CFDITypeSelected.Rows.Add(Row);
        }

        //Verifica si hay tipos de CFDI's que faltan por buscar
        private bool CanFindCFDIType()
        {
            // Needs the table to exist, so at least one AddCFDIType call must come before this.
            // The result is true while any queued type still has Finished false.
            string FinalFilter = string.Format("{0}=false", ColumnNames.CFDITypeSelected.Finished);
            return (CFDITypeSelected.Select(FinalFilter).Count() > 0);
        }

        //Obtiene el tipo de CFDI a buscar
        private CFDIType GetNextType()
        {
            string FinalFilter = string.Format("{0}=false", ColumnNames.CFDITypeSelected.Finished);
            // Takes the first unfinished row. With the Id key, Invoice (0) comes back before
            // Received (1). Callers check CanFindCFDIType first, because an empty result makes the
            // [0] index throw.
            return (CFDIType)CFDITypeSelected.Select(FinalFilter)[0][ColumnNames.CFDITypeSelected.Id];
        }

        //Establece el tipo de CFDI como buscado
        private void SetCFDITypeAsFinished(CFDIType Id)
        {
            // Rows.Find works on the int Id key, so the enum is cast to int to match the stored
            // value.
            var CFDIType = CFDITypeSelected.Rows.Find((int)Id);
            CFDIType.BeginEdit();
            CFDIType[ColumnNames.CFDITypeSelected.Finished] = true;
            CFDIType.EndEdit();
        }

        #endregion

        #region "Rangos de Búsqueda"
        //Agrega un rango de búsqueda
        private void AddRank(DateTime Initial, DateTime Final, CFDIType T, int ParentId)
        {
            // Range ids come from RankCount, which only grows, so ids are never reused even after
            // ClearRanksProcessed removes rows. Example: after three calls the ids are 1, 2 and 3;
            // the next range gets 4 even if 1 and 2 were removed.
            VerifyRankColumns();
            DataRow Row = AllRanks.NewRow();
            Row[ColumnNames.Ranks.InitialDate] = Initial;
            Row[ColumnNames.Ranks.FinalDate] = Final;
            Row[ColumnNames.Ranks.CFDIType] = T;
            Row[ColumnNames.Ranks.ParentId] = ParentId;
            Row[ColumnNames.Ranks.Processed] = false;
            Row[ColumnNames.Ranks.CanDownload] = DBNull.Value;
            Row[ColumnNames.Ranks.Id] = RankCount + 1;
            AllRanks.Rows.Add(Row);
            RankCount = RankCount + 1;
        }

        //Verifica el último rango sin procesar
        private Rank GetLastRankToProcess(CFDIType T)
        {
            // Returns the last unprocessed range of the type in the Select result, or a default
            // Rank when none matches. The result comes back in Id order, and ranges are inserted
            // with later periods first, so this last row is the earliest pending period. Seeding
            // builds chunks backwards, and a split adds its second half before its first.
            Rank R = new Rank();
            string FinalFilter = string.Format("{0}={1} AND {2}={3}", ColumnNames.Ranks.Processed, false,
                ColumnNames.Ranks.CFDIType, Convert.ToInt32(T));

            var Rows = AllRanks.Select(FinalFilter);
            if (Rows != null)
            {
                if (Rows.Count() > 0)
                {
                    R.Initial = (DateTime)Rows[Rows.Count() - 1][ColumnNames.Ranks.InitialDate];
                    R.Final = (DateTime)Rows[Rows.Count() - 1][ColumnNames.Ranks.FinalDate];
                    R.CFDI = (CFDIType)Rows[Rows.Count() - 1][ColumnNames.Ranks.CFDIType];
                }
            }
            return R;
        }

        //Verifica si el rango a procesar está dividido
        private int GetIdRank(DateTime Initial, DateTime Final, CFDIType T)
        {
            int Id = 0;
            // Finds a range by exact initial date, final date and type. The dates go into the
            // filter through the default DateTime.ToString format. The first match's Id is
            // returned, or 0 when no row matches.
            string FinalFilter = string.Format("{0}='{1}' AND {2}='{3}' AND {4}={5}",
                ColumnNames.Ranks.InitialDate, Initial,
                ColumnNames.Ranks.FinalDate, Final, ColumnNames.Ranks.CFDIType, Convert.ToInt32(T));
            var Rows = AllRanks.Select(FinalFilter);
            if (Rows != null)
            {
                if (Rows.Count() > 0)
                    Id = Convert.ToInt32(Rows[0][ColumnNames.Ranks.Id]);
            }
            return Id;
        }

        //Limpia los rangos procesados
        private void ClearRanksProcessed(CFDIType T)
        {
            // Removes every processed range of the type, so a resumed batch only holds pending
            // ones.
            List<DataRow> ListR = new List<DataRow>();
            string FinalFilter = string.Format("{0}={1} AND {2}={3}",
               ColumnNames.Ranks.CFDIType, Convert.ToInt32(T), ColumnNames.Ranks.Processed, true);

            foreach (DataRow item in AllRanks.Rows)
            {
                if (Convert.ToInt32(item[ColumnNames.Ranks.CFDIType]) == Convert.ToInt32(T))
                {
                    if (Convert.ToBoolean(item[ColumnNames.Ranks.Processed]))
                        ListR.Add(item);
                }
            }

            // Rows are removed in a second pass because removing from AllRanks.Rows inside the
            // foreach above would invalidate its enumerator.
            foreach (DataRow item in ListR)
                AllRanks.Rows.Remove(item);
        }

        #endregion

        #region "Othrs"
        //Actualiza un rango específico
        private void UpdateRank(int Id, bool CanDownload)
        {
            // Marks one range as searched and records whether the portal returned rows. Processed
            // is set even when the range hit the limit panel; the halves added by the caller take
            // its place in the queue.
            var Detail = AllRanks.Rows.Find(Id);
            Detail.BeginEdit();
            Detail[ColumnNames.Ranks.Processed] = true;
            Detail[ColumnNames.Ranks.CanDownload] = CanDownload;
            Detail.EndEdit();
        }

        /// <summary>
        /// Marks every range whose start falls in the calendar month, of either CFDIType, as
        /// processed with the same CanDownload value. Example: yy and mm for February in a non-leap
        /// year give MonthStart Feb 1 00:00:00 and MonthEnd Feb 28 23:59:59. A range starting Feb
        /// 28 18:00 is marked; one starting Mar 1 is not.
        /// </summary>
        private void UpdateRankByMonth(int yy, int mm, bool CanDownload)
        {
            DateTime MonthStart = new DateTime(yy, mm, 1);
            DateTime MonthEnd = MonthStart.AddMonths(1).AddSeconds(-1);

            for (int i = 0; i < AllRanks.Rows.Count; i++)
            {
                DateTime Start = Convert.ToDateTime(AllRanks.Rows[i][ColumnNames.Ranks.InitialDate]);
                if (Start >= MonthStart && Start <= MonthEnd)
                {
                    AllRanks.Rows[i].BeginEdit();
                    AllRanks.Rows[i][ColumnNames.Ranks.Processed] = true;
                    AllRanks.Rows[i][ColumnNames.Ranks.CanDownload] = CanDownload;
                    AllRanks.Rows[i].EndEdit();
                }
            }
        }
        #endregion

        #region "Meses pendientes de recibidas"

        /// <summary>
        /// Records one whole month of the received range as not yet tried. SetInitialsRanksReceived
        /// calls this only for month pieces that begin on the 1st.
        /// </summary>
        private void AddMonthReceived(DateTime i, DateTime f)
        {
            VerifyMonthColumns();
            DataRow Row = MonthsOfReceived.NewRow();
            Row[ColumnNames.MonthsReceived.StartMonth] = i;
            Row[ColumnNames.MonthsReceived.EndMonth] = f;
            Row[ColumnNames.MonthsReceived.Checked] = false;
            MonthsOfReceived.Rows.Add(Row);
        }

        private void CheckMonth(DateTime i)
        {
            // Recomputes the month end the way SetInitialsRanksReceived stores it, the last day
            // plus one day minus one second, so the string filter matches the stored row. Example:
            // i = Apr 1 00:00:00 gives f = Apr 30 23:59:59. When no row matches, nothing is
            // marked.
            int LastDay = DateTime.DaysInMonth(i.Year, i.Month);
            DateTime f = new DateTime(i.Year, i.Month, LastDay);
            f = f.AddDays(1).AddSeconds(-1);

            string FinalFilter = string.Format("{0}='{1}' AND {2}='{3}'",
               ColumnNames.MonthsReceived.StartMonth, i, ColumnNames.MonthsReceived.EndMonth, f);

            var Months = MonthsOfReceived.Select(FinalFilter);
            if (Months != null)
            {
                if (Months.Count() > 0)
                {
                    Months[0].BeginEdit();
                    Months[0][ColumnNames.MonthsReceived.Checked] = true;
                    Months[0].EndEdit();
                }
            }
        }

        private bool CanSearchMonth(DateTime initial)
        {
            // A month-wide received search is offered only when TryMonth is on in the general
            // settings, month rows exist, and an unchecked row starts exactly at the given date.
            // So only the range beginning at a tracked month's stored start triggers it.
            if (!GeneralConfig.TryMonth) return false;
            if (MonthsOfReceived == null) return false;
            if (MonthsOfReceived.Rows.Count == 0) return false;

            int LastDay = DateTime.DaysInMonth(initial.Year, initial.Month);
            DateTime f = new DateTime(initial.Year, initial.Month, LastDay);
            f = f.AddDays(1).AddSeconds(-1);

            string FinalFilter = string.Format("{0}='{1}' AND {2}='{3}' AND {4}={5}",
               ColumnNames.MonthsReceived.StartMonth, initial,
               ColumnNames.MonthsReceived.EndMonth, f,
               ColumnNames.MonthsReceived.Checked, false);

            var Months = MonthsOfReceived.Select(FinalFilter);
            if (Months != null)
                if (Months.Count() > 0) return true;
            return false;
        }
        #endregion

        #endregion

        #region " --- Variables Locales --- "

        //Browser oculto para recibir y conectar 
        private WebBrowser SATWebBrowser { get; set; }

        //listado de errores al realizar la búsqueda
        private List<string> ErrorList { get; set; }

        private DataTable dtInitialDates { get; set; }  //fechas iniciales
        /// <summary>
        /// Pending and processed ranges of both CFDI types share this one table, told apart by the
        /// CFDIType column.
        /// </summary>
        private DataTable AllRanks { get; set; }  //rangos procesados
        private DataTable MonthsOfReceived { get; set; }  //meses recibidas


        /// <summary>
        /// Read by the DocumentCompleted handler to decide what a finished page load means. Methods
        /// set it before each Navigate or click, so the next load is handled as the following step.
        /// </summary>
        private SATStep CurrentStep { get; set; } //etapa del web browser hide
        /// <summary>
        /// Compared with the SATLinks constants in the handler. GoToSelectCFDIType proceeds to
        /// SearchCFDI only when this holds MainPage. IntoSelectCFDIType runs GetInvoices or
        /// GetReceived only when it holds the matching query page.
        /// </summary>
        private string CurrentLink { get; set; } //enlace actual del web browser

        private DataTable CFDITypeSelected { get; set; } //tipos de CFDI seleccionados
        public CFDIType CurrentCFDIType { get; set; }  //tipo CFDI actual
        private int NumClickSearch { get; set; }  //número de clicks para búsqueda de invoice
        private int NumClickSearchReceived { get; set; }
        /// <summary>
        /// True after an issued batch stopped early, at 250 searches or on a timeout, and the
        /// issued page was reloaded. The next GetInvoices then skips seeding and resumes with the
        /// ranges still pending; it clears the flag right after that check.
        /// </summary>
        private bool ExpiredNumClickSearch { get; set; }    //indica se expiró el total de clicks
        /// <summary>
        /// Same role as ExpiredNumClickSearch for the received batch in GetReceived.
        /// </summary>
        private bool ExpiredNumClickSearchReceived { get; set; }
        private DateTime InitialDate { get; set; } //fecha inical para busqueda
        private DateTime FinalDate { get; set; } //fecha final para búsqueda
        /// <summary>
        /// Last Id handed out by AddRank. It is never decreased, so it also counts every range ever
        /// added.
        /// </summary>
        private int RankCount { get; set; }  //número de rangos
        /// <summary>
        /// The range being searched. CurrentInitialDate and CurrentFinalDate are copied from it,
        /// and the form and the splitting logic read those copies.
        /// </summary>
        private Rank CurrentRank { get; set; }
        private DateTime CurrentInitialDate { get; set; }   //fecha inicial actual
        private DateTime CurrentFinalDate { get; set; } //fecha final actual
        private SearchType CurrentSearchType { get; set; }      //tipo de busqueda actual
        private DataTable dtMetadata { get; set; }      //tabla de metadata     
        /// <summary>
        /// TrySearchMonth is set when GetReceived queues a month-wide attempt. TriedSearchMonth is
        /// set once NextRankReceived has sent the form with an empty day, and it makes the outcome
        /// be recorded through the month branches below. Both are cleared once that outcome is
        /// handled.
        /// </summary>
        private bool TriedSearchMonth { get; set; }
        private bool TrySearchMonth { get; set; }

        /// <summary>
        /// Comma-terminated list of range starts written as yyyy-MM-dd H:mm:ss. Each entry is a
        /// range under one second that still showed the limit panel, so it could not be split
        /// further.
        /// </summary>
        public string Times500Invoices { get; set; } //horas en las que se alcanzó el límite de 500 comprobantes
        public string Times500Received { get; set; } //horas en las que se alcanzó el límite de 500 comprobantes

        /// <summary>
        /// A five-minute Windows Forms timer shared by every polling loop. Its Tick only runs when
        /// messages are pumped, which the loops do through DoEvents.
        /// </summary>
        private System.Windows.Forms.Timer WaitTimer;
        /// <summary>
        /// Cleared by StartWait and set by WaitTimer_Tick. The polling loops test it on every pass
        /// to stop waiting.
        /// </summary>
        private bool TimeOutExpired = false;
        /// <summary>
        /// A one-second timer that calls Application.DoEvents while it runs; StartDoEvents creates
        /// and starts it.
        /// </summary>
        private System.Windows.Forms.Timer DoEventsTimer;

        //configuración proceso SAT
        public CLS_SATProcess_Info CurrentSettings { get; set; }

        //configuración general
        public CLS_GeneralConfig_Info GeneralConfig { get; set; }

        //callback del proceso en background
        public CLS_BackgroundCallBack CallBack { get; set; }
        #endregion

        #region " --- Constructores --- "

        //constructor oficial
        public CLS_SATThread()
        {
            // Only the error list is created here. Before StartSearch the caller must set the
            // browser, GeneralConfig, CurrentSettings, CallBack, the date range and at least one
            // CFDI type. StartSearch checks all of these except the callback.
            this.ErrorList = new List<string>();
        }
        #endregion

        #region " --- Navegador hide SAT ---"

        //Establece el navegador web
        public void SetBrowser(WebBrowser _webBrowser)
        {
            //agrega el navegador
            this.SATWebBrowser = _webBrowser;
            // Uses the caller's browser without attaching any handler; StartSearch attaches
            // DocumentCompleted. Setting the static Form.CheckForIllegalCrossThreadCalls to false
            // turns off the cross-thread access check for every control in the process, not only
            // this browser.
            this.SATWebBrowser.ScriptErrorsSuppressed = true;

            //permite la carga asíncrona del navegador
            Form.CheckForIllegalCrossThreadCalls = false;
        }

        /// <summary>
        /// Creates a private browser instead. Unlike the other overload, it leaves the cross-thread
        /// check as it is.
        /// </summary>
        public void SetBrowser()
        {
            //Agrega el navegador
            this.SATWebBrowser = new WebBrowser();
            this.SATWebBrowser.ScriptErrorsSuppressed = true;
        }

        private bool TrySetSuppressScriptErrors(WebBrowser webBrowser, bool value)
        {
            // Reads the underlying IWebBrowser2 COM object from the WebBrowser's non-public
            // _axIWebBrowser2 field and sets its Silent property, which stops the control from
            // showing dialog boxes. It returns false when the field is not found or still holds
            // null.
            FieldInfo fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fiComWebBrowser == null) return false;
            object objComWebBrowser = fiComWebBrowser.GetValue(webBrowser);
            if (objComWebBrowser == null) return false;
            objComWebBrowser.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, objComWebBrowser, new object[] { value });
            return true;
        }

        #endregion

        #region " --- Service --- "

        //Establece la fecha inicial
        public void SetRankInitial(DateTime _Initial, DateTime _Final)
        {
            // InitialDate keeps its default year 1 until this is called, and StartSearch uses that
            // year to detect a missing range.
            InitialDate = _Initial;
            FinalDate = _Final;
        }

        //Establece el tipo de búsqueda
        public void SetSearchType(SearchType _st)
        {
            CurrentSearchType = _st;
        }

        //Devuelve la lista de errores
        public List<string> GetErrorList()
        {
            return ErrorList;
        }

        //Inicia la búsqueda de los datos faltantes
        public void StartSearch(SearchType _st)
        {
            try
            {
                // Each check throws into the catch below, which records the message and fires
                // FINISHONESEARCH without touching the browser.
                if (InitialDate.Year == 1) throw new Exception("No se ha establecido el rango de fechas a consultar");
                if (GeneralConfig == null) throw new Exception("No se ha establecido la configuración general");
                if (CurrentSettings == null) throw new Exception("No se ha establecido la configuración de búsqueda");
                if (SATWebBrowser == null) throw new Exception("No se ha establecido del navegador SAT");
                if (!CanFindCFDIType()) throw new Exception("No se ha establecido el tipo de comprobante a consultar");

                // CurrentLink and CurrentStep are set before Navigate, so the first
                // DocumentCompleted, for the main page, is handled as GoToSelectCFDIType and leads
                // to SearchCFDI.
                CurrentLink = SATLinks.MainPage;
                CurrentStep = SATStep.GoToSelectCFDIType;
                CurrentSearchType = _st;

                //comienza la búsqueda
                SATWebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(SATWebBrowserHide_DocumentCompleted);
                // The handler stays attached for the whole run and is removed when the run
                // finishes or fails. Calling StartSearch again before then adds a second
                // subscription.
                SATWebBrowser.Navigate(SATLinks.MainPage);
            }
            catch (Exception ex)
            {
                ErrorList.Add(string.Format("StartSearch:{0}", ex.Message));
                FinishSearch(string.Format("StartSearch:{0}", ex.Message));
            }
        }

        //Selecciona la búsqueda por fecha
        private string SelectByDate()
        {
            // CurrentStep moves to GoToSelectByDate before the click. The DocumentCompleted switch
            // has no case for that value, so page loads that complete while this method pumps
            // messages do nothing. A timeout throws, and the caller's catch ends the run.
            CurrentStep = SATStep.GoToSelectByDate;
            if (CurrentCFDIType == CFDIType.Invoice)
            {
                SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.DateCtrl).InvokeMember("Click");
                StartWait();
                // Waits until the RFC field is enabled, which is the sign that date search mode is
                // active. After the 5-minute wait (TimeOutExpired) the search ends with an error.
                while (true)
                {
                    if (TimeOutExpired)
                    {
                        throw new Exception("El SAT no habilitó la búsqueda por fecha, se agotó el tiempo de espera.");
                    }
                    // DoEvents lets the browser process the click and lets WaitTimer_Tick run.
                    // Without it, the page would not change while this loop holds the UI thread,
                    // and TimeOutExpired would never turn true.
                    DoEvents();     //no sacar por favor

                    var RFC = SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.RFCCtrl);
                    if (RFC != null)
                    {
                        if (!string.Equals(RFC.GetAttribute("disabled"), "disabled"))
                        {
                            break;
                        }
                    }
                }
                EndWait();
            }
            else if (CurrentCFDIType == CFDIType.Received)
            {
                // Same wait as the issued branch, using the Received ids, which have the same
                // values as the Invoice ids for these two controls.
                SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.DateCtrl).InvokeMember("Click");
                StartWait();
                while (true)
                {
                    if (TimeOutExpired)
                    {
                        throw new Exception("El SAT no habilitó la búsqueda por fecha, se agotó el tiempo de espera.");
                    }
                    DoEvents();     //no sacar es importante

                    var RFC = SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.RFCCtrl);
                    if (RFC != null)
                    {
                        if (!string.Equals(RFC.GetAttribute("disabled"), "disabled"))
                        {
                            break;
                        }
                    }
                }
                EndWait();
            }
            // Every path that returns gives an empty string; failures leave through the exceptions
            // above.
            return string.Empty;
        }

        //obtiene el siguiente tipo de cfdi a buscar
        private void SearchCFDI()
        {
            try
            {
                // Runs from the handler's GoToSelectCFDIType case after the main page loads. It
                // picks the next unfinished type and loads that type's query page. The
                // IntoSelectCFDIType step then makes the resulting DocumentCompleted call
                // GetInvoices or GetReceived.
                CurrentCFDIType = GetNextType();
                if (CurrentCFDIType == CFDIType.Invoice) CurrentLink = SATLinks.InvoicePage;
                if (CurrentCFDIType == CFDIType.Received) CurrentLink = SATLinks.ReceivedPage;

                CurrentStep = SATStep.IntoSelectCFDIType;
                SATWebBrowser.Navigate(CurrentLink);
            }
            catch (Exception ex)
            {
                // Detaching before reporting stops later page loads from re-entering the state
                // machine once the run is reported as ended.
                SATWebBrowser.DocumentCompleted -= SATWebBrowserHide_DocumentCompleted;
                ErrorList.Add(string.Format("SearchCFDI:{0}", ex.Message));
                FinishSearch(string.Format("SearchCFDI:{0}", ex.Message));
            }
        }

        //Obtiene los invoices
        private void GetInvoices()
        {
            try
            {
                // Runs inside the DocumentCompleted handler once the issued page loads. It
                // switches the form to date search, seeds ranges on a fresh start, then searches
                // pending ranges one at a time. It stops when none remain, when 250 searches have
                // been made, or when a timeout starts a reload.
                CurrentCFDIType = CFDIType.Invoice;
                string SelectMssg = SelectByDate();

                if (!string.IsNullOrEmpty(SelectMssg))
                {
                    return;
                }

                // Seeding happens only when the previous pass did not stop early. After a
                // 250-search stop or a timeout, the remaining ranges are kept, and the flag is
                // cleared just below so a later stop can set it again.
                if (!ExpiredNumClickSearch) SetInitialsRanksInvoice(InitialDate, FinalDate, CFDIType.Invoice);    //fecha inicial desde la que se descargarán los CFDI's AL TABLA 

                bool NextRank = true;
                int CountSearch = 0;
                ExpiredNumClickSearch = false;

                while (NextRank)
                {
                    CurrentRank = GetLastRankToProcess(CFDIType.Invoice);
                    // GetLastRankToProcess returns a default Rank when nothing matches, and that
                    // Rank's Final date is DateTime.MinValue.
                    if (CurrentRank.Final.Year == 1)
                    {
                        //ya no hay rangos sin procesar
                        break;
                    }

                    //asigna las fechas a buscar
                    CurrentInitialDate = CurrentRank.Initial;
                    CurrentFinalDate = CurrentRank.Final;

                    //Busca el grupo
                    CountSearch++;
                    // NextRankInvoice does one of three things: it marks this range processed,
                    // adds two split halves, or on timeout sets ExpiredNumClickSearch and reloads
                    // the page. After a split, the next pass takes the earlier half.
                    NextRankInvoice();

                    //si expiró el tiempo de espera la página ya se está recargando, se reanuda al cargar
                    if (ExpiredNumClickSearch)
                    {
                        break;
                    }

                    //verifica si ya expiró el número de clicks permitidos
                    if (CountSearch == 250)
                    {
                        break;
                    }
                }

                //verificamos si expiró el número de búsquedas
                if (CountSearch == 250)
                {
                    // After 250 searches the processed ranges are dropped and the issued page is
                    // loaded again. Because CurrentStep is IntoSelectCFDIType, that load calls
                    // GetInvoices again, which sees the flag and resumes without seeding.
                    ExpiredNumClickSearch = true;
                    ClearRanksProcessed(CFDIType.Invoice);      //limpiamos los rangos ya procesados de esta búsqueda
                    CurrentStep = SATStep.IntoSelectCFDIType;
                    SATWebBrowser.Navigate(SATLinks.InvoicePage);
                }

                // The flag is still false here only when the loop ran out of ranges. The type is
                // then marked finished and the main page loaded, where the handler starts the next
                // type or sets SearchFinished.
                if (!ExpiredNumClickSearch)
                {
                    //establecemos el tipo de cfdi como completo
                    SetCFDITypeAsFinished(CFDIType.Invoice);

                    //vamos a la página de selección
                    CurrentStep = SATStep.GoToSelectCFDIType;
                    CurrentLink = SATLinks.MainPage;
                    SATWebBrowser.Navigate(SATLinks.MainPage);
                }
            }
            catch (Exception ex)
            {
                SATWebBrowser.DocumentCompleted -= SATWebBrowserHide_DocumentCompleted;
                ErrorList.Add(string.Format("GetInvoices:{0}", ex.Message));
                FinishSearch(string.Format("GetInvoices:{0}", ex.Message));
            }
        }

        //Hace la próxima búsqueda en cfdi's emitidos
        private void NextRankInvoice()
        {
            // IdRank is looked up from the current bounds before the search, and every outcome
            // below writes to that row. Dates go in as dd/MM/yyyy text. Hours, minutes and seconds
            // are set as separate selector values without leading zeros.
            int IdRank = GetIdRank(CurrentInitialDate, CurrentFinalDate, CFDIType.Invoice);

            //Establecemos los campos a buscar
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.InitialDateCtrl).InnerText = CurrentInitialDate.ToString("dd/MM/yyyy"); //fecha inicial    
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.InitialHourCtrl).SetAttribute("value", CurrentInitialDate.Hour.ToString()); //hora inicial
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.InitialMinuteCtrl).SetAttribute("value", CurrentInitialDate.Minute.ToString()); //minuto inicial
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.InitialSecondCtrl).SetAttribute("value", CurrentInitialDate.Second.ToString()); //segundo inicial

            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.FinalDateCtrl).InnerText = CurrentFinalDate.ToString("dd/MM/yyyy"); //fecha final
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.FinalHourCtrl).SetAttribute("value", CurrentFinalDate.Hour.ToString()); //hora final
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.FinalMinuteCtrl).SetAttribute("value", CurrentFinalDate.Minute.ToString()); //minuto final
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.FinalSecondCtrl).SetAttribute("value", CurrentFinalDate.Second.ToString()); //segundo final

            // Polls three controls after the click. The progress control hidden with the results
            // panel at display: inline means rows were found. The no-results panel at its inline
            // style means no rows. With progress hidden and neither panel shown, the loop stops
            // after more than 100000 counted polls and treats the search as having rows. Otherwise
            // it pumps until the five-minute timeout. Polls only count while both the progress and
            // no-results controls exist.
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.SearchCtrl).InvokeMember("Click");   //hace clic en buscar
            int PollCount = 0;
            bool NoResultsFound = false;
            StartWait();
            while (true)
            {
                if (TimeOutExpired)
                {
                    break;
                }
                DoEvents();

                var Progress = SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.ProgressCtrl);    //leemos el progreso
                var NoResults = SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.NoResultsCtrl);      //leemos si no hay resultados

                if (Progress != null && NoResults != null)
                {
                    if (string.Equals(Progress.Style, "display: none;"))                          //si el progreso desapareció
                    {
                        var SiResult = SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.SiResultCtrl);   //lee si hay resultados
                        if (string.Equals(SiResult.Style, "display: inline;"))
                        {
                            break;    //si trajo resultados
                        }
                        if (PollCount > 100000)
                        {
                            break;
                        }
                    }
                    else if (string.Equals(NoResults.Style, "text-align: center; display: inline;"))         //si no hay resultados
                    {
                        NoResultsFound = true;
                        break;
                    }
                    PollCount++;
                }
            }
            EndWait();

            //verificamos si expiró el tiempo de espera
            if (TimeOutExpired)
            {
                // A timeout leaves the range unprocessed. Reloading the issued page with
                // IntoSelectCFDIType and the flag set makes GetInvoices search the range again on
                // the next load, without seeding.
                ExpiredNumClickSearch = true;
                CurrentStep = SATStep.IntoSelectCFDIType;
                SATWebBrowser.Navigate(SATLinks.InvoicePage);
            }
            else
            {
                //verificamos si no hubo resultados
                if (NoResultsFound)
                {
                    // For metadata runs the progress event still carries this range's length, even
                    // though no rows were read.
                    if (CurrentSearchType == SearchType.AnalysisMetadata)
                    {
                        RefreshProgressMetadata();          //refrescamos el progresometadata
                    }

                    //actualizamos el rango
                    UpdateRank(IdRank, false);
                }
                else
                {
                    // The limit panel marks a capped result. The range is marked processed without
                    // download, and unless it is under one second it is replaced by two halves.
                    if (SATWebBrowser.Document.GetElementById(ControlNamesSAT.Invoice.LimitPanelCtrl) != null)
                    {
                        UpdateRank(IdRank, false);
                        //ya trae mas de 500
                        TimeSpan Difference = CurrentFinalDate - CurrentInitialDate;

                        // A range under one second cannot be split further, so its start is
                        // appended to Times500Invoices and reported in a REFRESH500 event instead.
                        if (Difference.TotalSeconds < 1)
                        {
                            Times500Invoices += string.Format("{0},", CurrentInitialDate.ToString("yyyy-MM-dd H:mm:ss"));
                            this.Refresh500(CurrentInitialDate.ToString("yyyy-MM-dd H:mm:ss"), CurrentCFDIType);
                        }
                        else
                        {
                            // The split point comes from the largest non-zero part of Difference,
                            // checked in turn: whole days, then the Hours, Minutes and Seconds
                            // components. Each is halved with integer division. Example: Jan 1
                            // 00:00:00 to Jan 5 23:59:59 is 4 days 23:59:59, so TotalSplit is 2,
                            // giving Jan 1 00:00:00-Jan 2 23:59:59 and Jan 3 00:00:00-Jan 5
                            // 23:59:59. Exactly one day splits after one day.
                            int TotalSplit = Difference.Days == 1 ? 1 : Difference.Days > 1 ? Difference.Days / 2 : 0;
                            DateTime FirstHalfEnd = new DateTime();
                            DateTime SecondHalfStart = new DateTime();

                            bool FlagAddToAllRanks = true;
                            //se dividieron los días
                            if (TotalSplit > 0)
                            {
                                FirstHalfEnd = CurrentInitialDate.AddDays(TotalSplit).AddSeconds(-1);
                                SecondHalfStart = CurrentInitialDate.AddDays(TotalSplit);
                            }
                            else
                            {
                                // Below a day, a half larger than 1 gets one extra unit. Example:
                                // 00:00:00 to 23:59:59 has Hours 23; 23/2 = 11, plus 1 gives 12,
                                // so the halves are 00:00:00-11:59:59 and 12:00:00-23:59:59.
                                TotalSplit = Difference.Hours == 1 ? 1 : Difference.Hours > 1 ? Difference.Hours / 2 : 0;
                                if (TotalSplit > 0)
                                {
                                    FirstHalfEnd = CurrentInitialDate.AddHours(TotalSplit + (TotalSplit > 1 ? 1 : 0)).AddSeconds(-1);
                                    SecondHalfStart = CurrentInitialDate.AddHours(TotalSplit + (TotalSplit > 1 ? 1 : 0));
                                }
                                else
                                {
                                    // Example: 10:00:00 to 10:59:59 has Hours 0 and Minutes 59;
                                    // 59/2 = 29, plus 1 gives 30, so it splits at 10:30:00.
                                    TotalSplit = Difference.Minutes == 1 ? 1 : Difference.Minutes > 1 ? Difference.Minutes / 2 : 0;
                                    if (TotalSplit > 0)
                                    {
                                        FirstHalfEnd = CurrentInitialDate.AddMinutes(TotalSplit + (TotalSplit > 1 ? 1 : 0)).AddSeconds(-1);
                                        SecondHalfStart = CurrentInitialDate.AddMinutes(TotalSplit + (TotalSplit > 1 ? 1 : 0));
                                    }
                                    else
                                    {
                                        // Example: 10:00:00 to 10:00:59 splits at 10:00:30. A
                                        // one-second range, 10:00:00 to 10:00:01, becomes
                                        // 10:00:00-10:00:00 and 10:00:01-10:00:01.
                                        TotalSplit = Difference.Seconds == 1 ? 1 : Difference.Seconds > 1 ? Difference.Seconds / 2 : 0;
                                        if (TotalSplit > 0)
                                        {
                                            FirstHalfEnd = CurrentInitialDate.AddSeconds(TotalSplit + (TotalSplit > 1 ? 1 : 0)).AddSeconds(-1);
                                            SecondHalfStart = CurrentInitialDate.AddSeconds(TotalSplit + (TotalSplit > 1 ? 1 : 0));
                                        }
                                        else
                                        {
                                            FlagAddToAllRanks = false;
                                        }
                                    }
                                }
                            }

                            //hay que agregar los rangos a la tabla
                            if (FlagAddToAllRanks)
                            {
                                // The later half is added first, so the earlier half gets the
                                // higher Id and is the row GetLastRankToProcess takes next.
                                // ParentId links both halves to the capped range.
                                AddRank(SecondHalfStart, CurrentFinalDate, CFDIType.Invoice, IdRank);
                                AddRank(CurrentInitialDate, FirstHalfEnd, CFDIType.Invoice, IdRank);
                            }
                        }
                    }
                    else
                    {
                        // Rows under the limit: the range is marked downloadable and, for metadata
                        // runs, the visible result table is read and sent to the caller.
                        UpdateRank(IdRank, true);
                        //si es metadata
                        if (CurrentSearchType == SearchType.AnalysisMetadata)
                        {
                            BuildMetadata(SATWebBrowser);   //tabla de contenido
                            RefreshProgressMetadata();          //refrescamos el progresometadata
                        }
                    }
                }
            }
        }

        //Obtiene los recibidos
        private void GetReceived()
        {
            try
            {
                // Follows GetInvoices step for step, with the received flag, page and seeding. It
                // also queues the month-wide attempt before searching a range that starts a
                // tracked month.
                CurrentCFDIType = CFDIType.Received;
                string SelectMssg = SelectByDate();

                if (!string.IsNullOrEmpty(SelectMssg))
                {
                    return;
                }

                if (!ExpiredNumClickSearchReceived) SetInitialsRanksReceived(InitialDate, FinalDate, CFDIType.Received);    //fecha inicial desde la que se descargarán los CFDI's AL TABLA 

                bool NextRank = true;
                int CountSearch = 0;
                ExpiredNumClickSearchReceived = false;

                while (NextRank)
                {
                    CurrentRank = GetLastRankToProcess(CFDIType.Received);
                    if (CurrentRank.Final.Year == 1)
                    {
                        //ya no hay rangos sin procesar
                        break;
                    }

                    //asigna las fechas a buscar
                    CurrentInitialDate = CurrentRank.Initial;
                    CurrentFinalDate = CurrentRank.Final;

                    // When the range starts at an unchecked tracked month, three things happen. A
                    // range covering the whole month is queued with ParentId 0. The month is
                    // marked checked so it is offered only once. The flags tell NextRankReceived
                    // to send an empty day. The search itself still takes its year, month and
                    // times from the current range.
                    if (CanSearchMonth(CurrentInitialDate))
                    {
                        DateTime MonthStart = CurrentInitialDate;
                        // The month range ends one second before the same moment a month later.
                        // Example: Feb 1 00:00:00 gives Feb 28 23:59:59 in a non-leap year.
                        DateTime NextMonth = CurrentInitialDate.AddMonths(1);
                        AddRank(MonthStart, NextMonth.AddSeconds(-1), CFDIType.Received, 0);
                        CheckMonth(CurrentInitialDate);
                        TrySearchMonth = true;
                        TriedSearchMonth = false;
                    }

                    //Busca el grupo
                    CountSearch++;
                    NextRankReceived();

                    //si expiró el tiempo de espera la página ya se está recargando, se reanuda al cargar
                    if (ExpiredNumClickSearchReceived)
                    {
                        break;
                    }

                    //verifica si ya expiró el número de clicks permitidos
                    if (CountSearch == 250)
                    {
                        break;
                    }
                }

                //verificamos si expiró el número de búsquedas
                if (CountSearch == 250)
                {
                    // Same 250-search stop as in GetInvoices, using the received flag and the
                    // received page.
                    ExpiredNumClickSearchReceived = true;
                    ClearRanksProcessed(CFDIType.Received);     //limpiamos los rangos ya procesados de esta búsqueda
                    CurrentStep = SATStep.IntoSelectCFDIType;
                    SATWebBrowser.Navigate(SATLinks.ReceivedPage);
                }

                if (!ExpiredNumClickSearchReceived)
                {
                    //establecemos el tipo de cfdi como completo
                    SetCFDITypeAsFinished(CFDIType.Received);

                    //vamos a la página de selección
                    CurrentStep = SATStep.GoToSelectCFDIType;
                    CurrentLink = SATLinks.MainPage;
                    SATWebBrowser.Navigate(SATLinks.MainPage);
                }
            }
            catch (Exception ex)
            {
                SATWebBrowser.DocumentCompleted -= SATWebBrowserHide_DocumentCompleted;
                ErrorList.Add(string.Format("GetReceived:{0}", ex.Message));
                FinishSearch(string.Format("GetReceived:{0}", ex.Message));
            }
        }

        //Hace la próxima búsqueda en cfdi's recibidos
        private void NextRankReceived()
        {
            // Fills the received form from the current bounds: year and month from the initial
            // date, then the day, then the start and end times. Only one date is sent; the end
            // time comes from the final date's clock time alone.
            int IdRank = GetIdRank(CurrentInitialDate, CurrentFinalDate, CFDIType.Received);

            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.YearCtrl).SetAttribute("value", CurrentInitialDate.Year.ToString()); //Año
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.MonthCtrl).SetAttribute("value", CurrentInitialDate.Month.ToString()); //mes

            // The first search after a queued month attempt sends an empty day, and
            // TriedSearchMonth then routes the outcome to the month branches below. Other searches
            // send the day as two digits, for example 05.
            if (TrySearchMonth && !TriedSearchMonth)
            {
                TriedSearchMonth = true;
                SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.DayCtrl).SetAttribute("value", string.Empty); //dia                        
            }
            else
            {
                SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.DayCtrl).SetAttribute("value", CurrentInitialDate.Day.ToString("D2")); //dia            
            }

            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.InitialHourCtrl).SetAttribute("value", CurrentInitialDate.Hour.ToString()); //hora
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.InitialMinuteCtrl).SetAttribute("value", CurrentInitialDate.Minute.ToString()); //minuto
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.InitialSecondCtrl).SetAttribute("value", CurrentInitialDate.Second.ToString()); //segundo
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.FinalHourCtrl).SetAttribute("value", CurrentFinalDate.Hour.ToString()); //Hora fin
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.FinalMinuteCtrl).SetAttribute("value", CurrentFinalDate.Minute.ToString()); //minuto fin
            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.FinalSecondCtrl).SetAttribute("value", CurrentFinalDate.Second.ToString()); //segundo fin

            SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.SearchCtrl).InvokeMember("Click");     //buscar
            int PollCount = 0;
            bool NoResultsFound = false;
            StartWait();
            while (true)
            {
                if (TimeOutExpired)
                {
                    break;
                }

                DoEvents();

                var Progress = SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.ProgressCtrl);    //leemos el progreso
                var NoResults = SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.NoResultsCtrl);      //leemos si no hay resultados

                if (Progress != null && NoResults != null)
                {
                    // Unlike the issued loop, this one does not read the results panel. It stops
                    // on the no-results style, on timeout, or once the progress control is hidden
                    // while more than 100000 polls have been counted, which it treats as rows
                    // found.
                    if (string.Equals(Progress.Style, "display: none;") && PollCount > 100000)                          //si el progreso desapareció
                    {
                        break;
                    }
                    if (string.Equals(NoResults.Style, "text-align: center; display: inline;"))         //si no trajo se sale del ciclo
                    {
                        NoResultsFound = true;
                        break;
                    }
                    PollCount++;
                }
            }
            EndWait();

            //verificamos si expiró el tiempo de espera
            if (TimeOutExpired)
            {
                ExpiredNumClickSearchReceived = true;
                CurrentStep = SATStep.IntoSelectCFDIType;
                SATWebBrowser.Navigate(SATLinks.ReceivedPage);
            }
            else
            {
                //verificamos si no hubo resultados
                if (NoResultsFound)
                {
                    if (CurrentSearchType == SearchType.AnalysisMetadata)
                    {
                        RefreshProgressMetadata();          //refrescamos el progresometadata
                    }

                    //actualizamos el rango
                    if (TriedSearchMonth)
                    {
                        // After a month-wide search with no rows, every range starting in that
                        // month is marked processed without download, so none of them is searched
                        // again. This includes the queued month range and the per-day ranges.
                        UpdateRankByMonth(CurrentInitialDate.Year, CurrentInitialDate.Month, false);
                        TrySearchMonth = false;
                        TriedSearchMonth = false;
                    }
                    else
                    {
                        UpdateRank(IdRank, false);
                    }
                }
                else
                {
                    if (SATWebBrowser.Document.GetElementById(ControlNamesSAT.Received.LimitPanelCtrl) != null)
                    {
                        // This marks the current range. After a month attempt that hit the limit,
                        // only the flags are then cleared; the queued month range and the month's
                        // other ranges stay pending.
                        UpdateRank(IdRank, false);

                        if (TriedSearchMonth)
                        {
                            TrySearchMonth = false;
                            TriedSearchMonth = false;
                        }
                        else
                        {
                            //ya trae mas de 500
                            TimeSpan Difference = CurrentFinalDate - CurrentInitialDate;

                            if (Difference.TotalSeconds < 1)
                            {
                                Times500Received += string.Format("{0},", CurrentInitialDate.ToString("yyyy-MM-dd H:mm:ss"));
                                this.Refresh500(CurrentInitialDate.ToString("yyyy-MM-dd H:mm:ss"), CurrentCFDIType);
                            }
                            else
                            {
                                DateTime FirstHalfEnd = new DateTime();
                                DateTime SecondHalfStart = new DateTime();

                                bool FlagAddToAllRanks = true;
                                // Received splitting starts at the Hours component, with the same
                                // halving and extra unit as the issued code. Example: 00:00:00 to
                                // 23:59:59 splits at 12:00:00, and 10:00:00 to 10:59:59 at
                                // 10:30:00.
                                int TotalSplit = Difference.Hours == 1 ? 1 : Difference.Hours > 1 ? Difference.Hours / 2 : 0;
                                if (TotalSplit > 0)
                                {
                                    FirstHalfEnd = CurrentInitialDate.AddHours(TotalSplit + (TotalSplit > 1 ? 1 : 0)).AddSeconds(-1);
                                    SecondHalfStart = CurrentInitialDate.AddHours(TotalSplit + (TotalSplit > 1 ? 1 : 0));
                                }
                                else
                                {
                                    TotalSplit = Difference.Minutes == 1 ? 1 : Difference.Minutes > 1 ? Difference.Minutes / 2 : 0;
                                    if (TotalSplit > 0)
                                    {
                                        FirstHalfEnd = CurrentInitialDate.AddMinutes(TotalSplit + (TotalSplit > 1 ? 1 : 0)).AddSeconds(-1);
                                        SecondHalfStart = CurrentInitialDate.AddMinutes(TotalSplit + (TotalSplit > 1 ? 1 : 0));
                                    }
                                    else
                                    {
                                        TotalSplit = Difference.Seconds == 1 ? 1 : Difference.Seconds > 1 ? Difference.Seconds / 2 : 0;
                                        if (TotalSplit > 0)
                                        {
                                            FirstHalfEnd = CurrentInitialDate.AddSeconds(TotalSplit + (TotalSplit > 1 ? 1 : 0)).AddSeconds(-1);
                                            SecondHalfStart = CurrentInitialDate.AddSeconds(TotalSplit + (TotalSplit > 1 ? 1 : 0));
                                        }
                                        else
                                        {
                                            FlagAddToAllRanks = false;
                                        }
                                    }
                                }

                                //hay que agregar los rangos a la tabla
                                if (FlagAddToAllRanks)
                                {
                                    // Same order as in NextRankInvoice, so the earlier half is
                                    // searched next.
                                    AddRank(SecondHalfStart, CurrentFinalDate, CFDIType.Received, IdRank);
                                    AddRank(CurrentInitialDate, FirstHalfEnd, CFDIType.Received, IdRank);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Rows found: after a month attempt every range in the month is marked
                        // downloadable through UpdateRankByMonth; otherwise only this range is
                        // marked.
                        if (TriedSearchMonth)
                        {
                            UpdateRankByMonth(CurrentInitialDate.Year, CurrentInitialDate.Month, true);
                            TrySearchMonth = false;
                            TriedSearchMonth = false;
                        }
                        else
                        {
                            UpdateRank(IdRank, true);
                        }
                        //si es metadata                        
                        if (CurrentSearchType == SearchType.AnalysisMetadata)
                        {
                            BuildMetadata(SATWebBrowser);    //tabla de contenido
                            RefreshProgressMetadata();          //refrescamos el progresometadata
                        }
                    }
                }
            }
        }

        //Construye la tabla de metadata
        private void BuildMetadata(WebBrowser m_Browser)
        {
            // dtMetadata is cleared on every call, so each REFRESHDATA event carries only the rows
            // of the page just read. The UUID check below therefore only removes repeats within
            // that page.
            if (dtMetadata == null) VerifyMetadataColumns();
            dtMetadata.Rows.Clear();

            //buscamos y agregamos los datos a la tabla de metadata
            var OData = m_Browser.Document.GetElementById(ControlNamesSAT.Invoice.ResultTableCtrl);
            // The result table id comes from the Invoice names and is used for both CFDI types.
            // The tr rows of each child element of the table are scanned, and the first row of
            // each child is skipped as its header.
            var OChildren = OData.Children;

            foreach (HtmlElement child in OChildren)
            {
                var Rows = child.GetElementsByTagName("tr");
                int count = 0;
                foreach (HtmlElement row in Rows)
                {
                    if (count == 0) count++;        //fila del encabezado lo omitimos
                    else
                    {
                        //agregamos a la tabla de estatus
                        HtmlElementCollection columns = row.GetElementsByTagName("td");

                        if (columns != null)
                        {
                            // Only rows with exactly 22 cells are read, and the fixed indexes
                            // below depend on that layout. The UUID is put in single quotes, with
                            // any single quote inside it doubled, so it cannot end the filter
                            // string early.
                            if (columns.Count == 22)
                            {
                                //verificamos que el uuid no exista ya, repetido
                                if (dtMetadata.Select(string.Format("{0}='{1}'", ColumnNames.Metadata.UUID,
                                    (columns[8].InnerText ?? string.Empty).Replace("'", "''"))).Count() == 0)
                                {
                                    // Received rows whose issuer RFC (cell 9) equals the receiver
                                    // RFC (cell 11) are skipped; issued rows are taken without
                                    // that check.
                                    if (CurrentCFDIType == CFDIType.Invoice ||
                                        (CurrentCFDIType == CFDIType.Received && columns[9].InnerText != columns[11].InnerText))
                                    {
                                        DataRow MetadataRow = dtMetadata.NewRow();
                                        MetadataRow[ColumnNames.Metadata.UUID] = columns[8].InnerText;
                                        MetadataRow[ColumnNames.Metadata.RFCEmisor] = columns[9].InnerText;
                                        MetadataRow[ColumnNames.Metadata.RazonSocialEmisor] = columns[10].InnerText;
                                        MetadataRow[ColumnNames.Metadata.RFCReceptor] = columns[11].InnerText;
                                        MetadataRow[ColumnNames.Metadata.RazonSocialReceptor] = columns[12].InnerText;
                                        MetadataRow[ColumnNames.Metadata.FechaEmision] = columns[13].InnerText;
                                        MetadataRow[ColumnNames.Metadata.FechaCertificacion] = columns[14].InnerText;
                                        MetadataRow[ColumnNames.Metadata.TipoComprobante] = columns[17].InnerText;
                                        // Status text that contains VIGENTE after upper-casing is
                                        // stored as 1 (current), otherwise 0. Only received rows
                                        // with 0 get a cancellation date, from cell 21.
                                        MetadataRow[ColumnNames.Metadata.Vigente] = columns[19].InnerText.ToUpper().Contains("VIGENTE") ? 1 : 0;

                                        //FechaCancelacion = 21 
                                        if (!Convert.ToBoolean(MetadataRow[ColumnNames.Metadata.Vigente]) &&
                                        CurrentCFDIType == CFDIType.Received)
                                            MetadataRow[ColumnNames.Metadata.FechaCancelacion] = columns[21].InnerText;

                                        try
                                        {
                                            // The total loses its $ sign and its commas before
                                            // conversion, so $1,234.50 becomes 1234.50. A value
                                            // that still fails to convert is stored as DBNull.
                                            MetadataRow[ColumnNames.Metadata.Total] = Convert.ToDecimal(columns[16].InnerText.Replace("$", "").Replace(",", ""));
                                        }
                                        catch
                                        {
                                            //el total no es numérico, se deja vacío
                                            MetadataRow[ColumnNames.Metadata.Total] = DBNull.Value;
                                        }

                                        dtMetadata.Rows.Add(MetadataRow);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The event carries the table object itself, which the next BuildMetadata call clears.
            RefreshData(dtMetadata, CurrentCFDIType);
        }

        //refresca la barra de progreso
        private void RefreshProgressMetadata()
        {
            // Sends the searched range's length in seconds, for example 86399 for 00:00:00 to
            // 23:59:59.
            double ProgressDouble = (CurrentFinalDate - CurrentInitialDate).TotalSeconds;
            CallBack.FireEvent(new CLS_BackgroundResponseInfo()
            {
                StepCustom = "REFRESHPROGRESS",
                DoubleValue = ProgressDouble
            });
        }

        //refrescar los datos
        private void RefreshData(DataTable _dt, CFDIType _t)
        {
            // Sends the metadata table with the CFDI type as an int (Invoice 0, Received 1).
            CallBack.FireEvent(new CLS_BackgroundResponseInfo()
            {
                StepCustom = "REFRESHDATA",
                TableValue = _dt,
                IntValue = Convert.ToInt32(_t)
            });
        }

        //Refrescar los 500 o más CFDIS
        private void Refresh500(string _fha, CFDIType _t)
        {
            // Reports a range under one second that still showed the limit panel, passing its
            // start text and the CFDI type as an int.
            CallBack.FireEvent(new CLS_BackgroundResponseInfo()
            {
                StepCustom = "REFRESH500",
                MssgGral = _fha,
                IntValue = Convert.ToInt32(_t)
            });
        }

        //termina el total de la búsqueda
        private void FinishSearch(string _mssg)
        {
            // FINISHONESEARCH ends a run for the caller. An empty message marks success; otherwise
            // the message starts with the name of the method that failed.
            CallBack.FireEvent(new CLS_BackgroundResponseInfo()
            {
                StepCustom = "FINISHONESEARCH",
                MssgGral = _mssg
            });
        }

        //Procesa las acciones del hilo principal
        private void DoEvents()
        {
            // Pumps the UI message queue so the browser, its scripts and WaitTimer can run while a
            // polling loop holds the handler on the UI thread.
            Application.DoEvents();
        }

        //Inicia la espera
        private void StartWait()
        {
            // The timer is created once and reused. Each call restarts the 300000 ms countdown
            // (five minutes) and clears TimeOutExpired, so every wait gets a full timeout of its
            // own.
            if (WaitTimer == null)
            {
                WaitTimer = new System.Windows.Forms.Timer();
                WaitTimer.Interval = 300000;
                WaitTimer.Tick += new System.EventHandler(WaitTimer_Tick);
            }
            WaitTimer.Start();
            TimeOutExpired = false;
        }

        //Termina la espera
        private void EndWait()
        {
            WaitTimer.Stop();
        }

        //evento del temporizador de espera
        private void WaitTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped before the flag is set, so it fires at most once per wait.
            EndWait();
            TimeOutExpired = true;
        }


        //Inicia la procesada de eventos del hilo principal de windows
        private void StartDoEvents()
        {
            // Created once. While running it pumps messages once a second on the UI thread.
            if (DoEventsTimer == null)
            {
                DoEventsTimer = new System.Windows.Forms.Timer();
                DoEventsTimer.Interval = 1000;
                DoEventsTimer.Tick += new System.EventHandler(DoEventsTimer_Tick);
            }
            DoEventsTimer.Start();
        }

        //Termina la prcesada de eventos del hilo principal de windows
        private void EndDoEventsTimer()
        {
            DoEventsTimer.Stop();
        }

        //evento del temporizador de do events
        private void DoEventsTimer_Tick(object sender, EventArgs e)
        {
            Application.DoEvents();
        }

        //evento de completitud del navegador invisible del SAT
        private void SATWebBrowserHide_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Document is null before any page has loaded, and the event is skipped then.
                if (SATWebBrowser.Document == null) return;

                //Verificamos que la sesión siga abierta
                if (SATWebBrowser.Url.ToString().Contains(SATLinks.LogoutPartPage) ||
                    SATWebBrowser.Url.ToString().Contains(SATLinks.LoginPartPage))
                {
                    // Loading either session page counts as an expired session. The exception sets
                    // SearchFailed in the catch below, and the finally block detaches the handler
                    // and reports the failure.
                    throw new Exception("La sesión con el SAT expiró, el SAT no respondió.");
                }

                switch (CurrentStep)
                {
                    case SATStep.GoToSelectCFDIType:
                        // about:blank on this step starts another load of the main page. Otherwise
                        // the main page either starts the next unfinished type or, with none left,
                        // sets SearchFinished for the finally block.
                        if (SATWebBrowser.Url.ToString().Contains("about:blank"))
                        {
                            SATWebBrowser.Navigate(SATLinks.MainPage);
                        }
                        else if (CurrentLink == SATLinks.MainPage && CanFindCFDIType()) SearchCFDI();
                        else CurrentStep = SATStep.SearchFinished;
                        break;
                    case SATStep.IntoSelectCFDIType:
                        // GetInvoices and GetReceived run synchronously inside this handler,
                        // pumping messages while they search. Each ends by loading a page, so a
                        // later DocumentCompleted continues the run.
                        if (CurrentLink == SATLinks.InvoicePage && CurrentCFDIType == CFDIType.Invoice) GetInvoices();
                        if (CurrentLink == SATLinks.ReceivedPage && CurrentCFDIType == CFDIType.Received) GetReceived();
                        break;
                }
            }
            catch (Exception ex)
            {
                // GetInvoices and GetReceived handle their own exceptions in their own catch
                // blocks. Errors raised in this handler are stored in CurrentSettings.Comments for
                // the failure message below.
                ErrorList.Add(string.Format("SATWebBrowserHide_DocumentCompleted:{0}", ex.Message));
                CurrentStep = SATStep.SearchFailed;
                CurrentSettings.Comments = ex.Message;
            }
            finally
            {
                // The handler is detached before reporting, so no further load re-enters it. Only
                // AnalysisMetadata runs fire FINISHONESEARCH here; other search types end with no
                // event from this block.
                if (CurrentStep == SATStep.SearchFinished)
                {
                    SATWebBrowser.DocumentCompleted -= SATWebBrowserHide_DocumentCompleted;
                    switch (CurrentSearchType)
                    {
                        case SearchType.AnalysisMetadata:
                            FinishSearch(string.Empty);
                            break;
                    }
                }

                if (CurrentStep == SATStep.SearchFailed)
                {
                    SATWebBrowser.DocumentCompleted -= SATWebBrowserHide_DocumentCompleted;
                    switch (CurrentSearchType)
                    {
                        case SearchType.AnalysisMetadata:
                            FinishSearch(string.Format("SATWebBrowserHide_DocumentCompleted:{0}", CurrentSettings.Comments));
                            break;
                    }
                }
            }
        }

        //error al cargar el web browser
        private void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            // Marks a script error as handled and shows a plain message box.
            e.Handled = true;
            MessageBox.Show("error");
        }


        //Divide una fecha en n partes
        private static DataTable SplitDates(List<DateTime> DateList, int Parts)
        {
            try
            {
                // PartLength is in hours when Parts is 24 or less: 24/Parts with integer division,
                // so 4 parts gives 6 hours. It is 30 minutes for 48 parts and 15 minutes for any
                // other count above 24. Parts 0 divides by zero and leaves through the catch
                // below.
                int PartLength = (Parts <= 24 ? 24 / Parts : (Parts == 48 ? 30 : 15));
                DataTable DtDates = new DataTable();
                DtDates.Columns.Add("StartDate", Type.GetType("System.DateTime"));
                DtDates.Columns.Add("EndDate", Type.GetType("System.DateTime"));

                foreach (DateTime item in DateList)
                {
                    for (int i = 0; i < Parts; i++)
                    {
                        DataRow Block = DtDates.NewRow();
                        if (Parts <= 24)
                        {
                            // Blocks start at midnight of each day, because item.Date drops the
                            // time, and each ends one second before the next. Example with 4
                            // parts: 00:00:00-05:59:59, then 06:00:00-11:59:59, and so on.
                            Block["StartDate"] = item.Date.AddHours(PartLength * i);
                            Block["EndDate"] = item.Date.AddHours(PartLength * (i + 1)).AddSeconds(-1);
                        }
                        else
                        {
                            Block["StartDate"] = item.Date.AddMinutes(PartLength * i);
                            Block["EndDate"] = item.Date.AddMinutes(PartLength * (i + 1)).AddSeconds(-1);
                        }
                        // InsertAt(0) reverses the order. The table starts with the last block of
                        // the last day and ends with the first block of the first day, so when
                        // added in that order the earliest block gets the highest range Id.
                        DtDates.Rows.InsertAt(Block, 0);
                    }
                }
                return DtDates;
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a new Exception prefixed with SplitDays, without the
                // caught exception as its inner exception.
                throw new Exception(string.Format("SplitDays: {0}", e.Message));
            }
        }



        //Establece las fechas iniciales
        private void SetInitialsRanksInvoice(DateTime ini, DateTime fin, CFDIType T)
        {
            // When PartDay1 is 1, the range is cut into IntervalDays-day chunks from its end
            // backwards. Any other value cuts each calendar day into PartDay1 blocks through
            // SplitDates. Either way later periods are added first, so the last pending row is the
            // earliest period.
            int IntervalDays = this.GeneralConfig.IntervalDays;
            int Parts = this.GeneralConfig.PartDay1;
            TimeSpan Total = fin - ini;

            if (Parts == 1)
            {
                // A range no longer than IntervalDays becomes one range with the given bounds.
                // With IntervalDays 0 and a longer range, the integer division below throws
                // DivideByZeroException, which ends the run through the catch in GetInvoices.
                if (Total.TotalDays <= IntervalDays)
                {
                    AddRank(ini, fin, T, 0);
                }
                else
                {
                    // Integer division counts the full IntervalDays chunks, taken from the end
                    // backwards. Example: IntervalDays 7 with Jan 1 00:00 to Jan 20 23:59:59 gives
                    // Intervals=2. The ranks are Jan 14..20 and Jan 7..13, then the rest, Jan 1..6.
                    double Intervals = Total.Days / IntervalDays;
                    var ChunkStart = ini;
                    for (int i = 0; i < Intervals; i++)
                    {
                        ChunkStart = fin.AddDays(IntervalDays * -1).AddSeconds(1);
                        AddRank(ChunkStart, fin, T, 0);
                        fin = ChunkStart.AddSeconds(-1);
                    }

                    if ((ChunkStart - ini).TotalSeconds > 0)
                    {
                        AddRank(ini, fin, T, 0);
                    }
                }
            }
            else
            {
                List<DateTime> Days = new List<DateTime>();
                // One entry per calendar day, from ini to ini plus Total.Days. Example: Jan 1
                // 00:00:00 to Jan 3 23:59:59 has Total.Days 2, giving three days, each covered
                // from midnight by SplitDates.
                for (int i = 0; i <= Total.Days; i++) Days.Add(ini.AddDays(i));

                //Insertamos los rangos fecha a fecha nuevamente
                DataTable DtParts = SplitDates(Days, Parts);

                //Insertamos a todo range en primer lugar
                foreach (DataRow Row in DtParts.Rows) AddRank(Convert.ToDateTime(Row[0]), Convert.ToDateTime(Row[1]), T, 0);
            }
        }

        //Establece las fechas iniciales
        private void SetInitialsRanksReceived(DateTime ini, DateTime fin, CFDIType T)
        {
            // When PartDay2 is 1, ranges are seeded a day at a time (IntervalDays 1) in three
            // steps. First the range is cut at month ends into dtMonths. Then months covered from
            // their first day are registered in MonthsOfReceived. Last, each piece is cut into
            // one-day ranges from its end backwards. Any other PartDay2 value splits every day
            // through SplitDates.
            int IntervalDays = 1;
            int Parts = this.GeneralConfig.PartDay2;
            DataTable dtMonths = new DataTable();
            dtMonths.Columns.Add("IniMonth", typeof(DateTime));
            dtMonths.Columns.Add("EndMonth", typeof(DateTime));

            TimeSpan Total = fin.Subtract(ini);
            if (Parts == 1)
            {
                DateTime Ini = ini;
                DateTime LastMonthEnd = ini;
                // days counts how far Ini is from the start of the current month piece. Example in
                // a non-leap year: Jan 15 00:00:00 to Mar 10 23:59:59 gives Jan 15-Jan 31
                // 23:59:59, then Feb 1-Feb 28 23:59:59, then, on the last pass, Mar 1-Mar 10
                // 23:59:59. Only February begins on the 1st, so only it goes into
                // MonthsOfReceived.
                for (int days = 0, i = 0; i <= Total.Days; i++)
                {
                    if (Ini.Day == DateTime.DaysInMonth(Ini.Year, Ini.Month))
                    {
                        // The piece runs from days back up to the end of this last day. The lookup
                        // below finds it only when it began on the month's first day at 00:00:00,
                        // and only then is the month registered.
                        dtMonths.Rows.Add(Ini.AddDays(days * -1), Ini.AddDays(1).AddSeconds(-1));

                        //obtiene los meses para añadir a la tabla received
                        var r = dtMonths.Select(string.Format("IniMonth='{0}'", new DateTime(Ini.Year, Ini.Month, 1, 0, 0, 0)));
                        if (r != null)
                        {
                            if (r.Length != 0)
                                AddMonthReceived(Ini.AddDays(days * -1), Ini.AddDays(1).AddSeconds(-1));
                        }

                        // LastMonthEnd keeps the end of the last complete piece, so the trailing
                        // piece can start one second later.
                        LastMonthEnd = Ini.AddDays(1).AddSeconds(-1);
                        Ini = Ini.AddDays(1);
                        days = 0;
                        continue;   //Ini ya está en el día siguiente, no se avanza otra vez
                    }
                    else if (i == Total.Days)
                    {
                        //días restantes del mes
                        if (LastMonthEnd < fin)
                        {
                            // With no month end reached, LastMonthEnd is still ini, so the range starts there.
                            // Otherwise it starts one second after the previous month's end.
                            dtMonths.Rows.Add(LastMonthEnd == ini ? LastMonthEnd : LastMonthEnd.AddSeconds(1), fin);
                        }
                    }

                    days++;
                    Ini = Ini.AddDays(1);
                }

                // Pieces are walked from the last month back, and each is cut into one-day ranges
                // from its end, so the earliest day of the earliest month is added last. Example:
                // Mar 1 00:00:00 to Mar 10 23:59:59 has 9 whole days, giving Mar 10, Mar 9 and so
                // on down to Mar 2, then the remainder, Mar 1.
                for (int i = dtMonths.Rows.Count - 1; i >= 0; i--)
                {
                    DateTime MonthStart = Convert.ToDateTime(dtMonths.Rows[i]["IniMonth"]);
                    DateTime MonthEnd = Convert.ToDateTime(dtMonths.Rows[i]["EndMonth"]);

                    TimeSpan MonthSpan = MonthEnd - MonthStart;
                    // A piece of one day or less becomes a single range with its own bounds.
                    if (MonthSpan.TotalDays <= IntervalDays)
                    {
                        AddRank(MonthStart, MonthEnd, T, 0);
                    }
                    else
                    {
                        double Intervals = MonthSpan.Days / IntervalDays;
                        var ChunkStart = MonthStart;
                        for (int ii = 0; ii < Intervals; ii++)
                        {
                            ChunkStart = MonthEnd.AddDays(IntervalDays * -1).AddSeconds(1);
                            AddRank(ChunkStart, MonthEnd, T, 0);
                            MonthEnd = ChunkStart.AddSeconds(-1);
                        }

                        if ((ChunkStart - MonthStart).TotalSeconds > 0)
                        {
                            AddRank(MonthStart, MonthEnd, T, 0);
                        }
                    }
                }
            }
            else
            {
                // Same per-day splitting as the issued seeding, using PartDay2. No
                // MonthsOfReceived rows are added on this path.
                List<DateTime> Days = new List<DateTime>();

                for (int i = 0; i <= Total.Days; i++) Days.Add(ini.AddDays(i));

                //Insertamos los rangos fecha a fecha nuevamente
                DataTable DtParts = SplitDates(Days, Parts);

                //Insertamos a todo range en primer lugar
                foreach (DataRow Row in DtParts.Rows)
                    AddRank(Convert.ToDateTime(Row[0]), Convert.ToDateTime(Row[1]), T,0);
            }
        }

        #endregion

    }
}
