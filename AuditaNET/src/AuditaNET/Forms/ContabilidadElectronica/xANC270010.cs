using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AuditaNET.Classes;
using DevExpress.XtraBars;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA.BackgroundTask;

namespace AuditaNET.Forms.ContabilidadElectronica
{
    /// <summary>
    /// Electronic accounting filings of the company in the SAT portal: logs in with the company's
    /// e.firma, searches the filings by folio or by criteria, and downloads and imports the checked
    /// ones (Balanzas de Comprobación and Catálogos de Cuentas) in the background.
    /// </summary>
    public partial class xANC270010 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
    {
        /// <summary>
        /// Search page of the portal; it shares the session cookies of the login's hidden browser.
        /// </summary>
        private readonly WebBrowser SATWebBrowser = new WebBrowser { ScriptErrorsSuppressed = true };
        private GridCheckMarksSelection Selection;
        private DataTable Resultados;

        public xANC270010()
        {
            InitializeComponent();
        }

        private void xANC270010_Load(object sender, EventArgs e)
        {
            try
            {
                FormNameBarStaticItem.Caption = this.Name;
                CLS_CompaniaInfo Compania = new CLS_CompaniaBAL().GetCompaniaInfo();
                if (Compania == null)
                {
                    MessageBox.Show("Falta configurar datos de la Empresa", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Close();
                    return;
                }
                if (new CLS_GeneralConfig_BAL().GetGeneralConfigInfo().Id <= 0)
                {
                    MessageBox.Show("Falta guardar la configuración general", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Close();
                    return;
                }
                EmpresalabelControl.Text = string.Format(EmpresalabelControl.Text, Compania.Rfc, Compania.RazonSocial);
                TipoBusquedacomboBoxEdit.SelectedIndex = 1;
                AniospinEdit.Value = DateTime.Today.Year;
                MesInicialcomboBoxEdit.SelectedIndex = 0;
                MesFinalcomboBoxEdit.SelectedIndex = DateTime.Today.Month - 1;
                MotivocomboBoxEdit.SelectedIndex = 0;
                EstatuscomboBoxEdit.SelectedIndex = 0;
                TipoEnviocomboBoxEdit.SelectedIndex = 0;
                TipoArchivocheckedListBox.Items.AddRange(CLS_SATContabilidadElectronica.TipoArchivo);
                TipoArchivocheckedListBox.SetItemChecked(0, true);
                Resultados = CLS_SATContabilidadElectronica.FormatTable();
                ResultadosgridControl.DataSource = Resultados;
                Selection = new GridCheckMarksSelection(ResultadosgridView);
                StartLogin();
                bEnableEvents = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("xANC270010_Load: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The e.firma login runs on its own STA thread, whose message loop the class ends once the
        /// session is open; the search page is then opened here.
        /// </summary>
        private void StartLogin()
        {
            Thread LoginThread = new Thread(() =>
            {
                try
                {
                    Application.ThreadException += (s, Error) => { CLS_SATContabilidadElectronica.Message = Error.Exception.Message; Application.ExitThread(); };
                    new CLS_SATContabilidadElectronica().IniteFirmaLogin();
                    Application.Run();
                }
                catch (Exception ex)
                {
                    CLS_SATContabilidadElectronica.Message = ex.Message;
                }
                BeginInvoke(new Action(LoginFinished));
            });
            LoginThread.SetApartmentState(ApartmentState.STA);
            LoginThread.IsBackground = true;
            LoginThread.Start();
        }

        private void LoginFinished()
        {
            if (!CLS_SATContabilidadElectronica.LoginComplete)
            {
                MessageBox.Show(CLS_SATContabilidadElectronica.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            SATWebBrowser.Navigate(CLS_SATContabilidadElectronica.SATLinks.MainPage);
            BuscarbarButtonItem.Enabled = true;
        }

        private void BuscarbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!bEnableEvents)
                    return;
                bEnableEvents = false;
                // The portal's options go by position: 0 is "Todos" in Motivo, Estatus and Tipo de envío.
                CLS_SATContabilidadElectronica.TipoBusqueda = TipoBusquedacomboBoxEdit.SelectedIndex;
                CLS_SATContabilidadElectronica.NoFolio = FoliotextEdit.Text;
                CLS_SATContabilidadElectronica.Anio = Convert.ToInt32(AniospinEdit.Value);
                CLS_SATContabilidadElectronica.MesInicial = MesInicialcomboBoxEdit.SelectedIndex + 1;
                CLS_SATContabilidadElectronica.MesFinal = MesFinalcomboBoxEdit.SelectedIndex + 1;
                CLS_SATContabilidadElectronica.Motivo = MotivocomboBoxEdit.SelectedIndex;
                CLS_SATContabilidadElectronica.Estatus = EstatuscomboBoxEdit.SelectedIndex;
                CLS_SATContabilidadElectronica.TipoEnvio = TipoEnviocomboBoxEdit.SelectedIndex;
                CLS_SATContabilidadElectronica.TipoArchivos = string.Join(", ", TipoArchivocheckedListBox.CheckedItems.Cast<string>());
                Resultados = CLS_SATContabilidadElectronica.FormatTable();
                CLS_SATContabilidadElectronica.Search(SATWebBrowser, Resultados);
                Selection.ClearSelection();
                ResultadosgridControl.DataSource = Resultados;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("BuscarbarButtonItem_ItemClick: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                bEnableEvents = true;
            }
        }

        private void DescargarbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!bEnableEvents)
                    return;
                if (Selection.SelectedCount == 0)
                {
                    MessageBox.Show("Seleccione los archivos a descargar", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                DataTable Seleccionados = Resultados.Clone();
                for (int i = 0; i < Selection.SelectedCount; i++)
                    Seleccionados.ImportRow(((DataRowView)Selection.GetSelectedRow(i)).Row);
                string Cookie = XMLSATHandler.getCookie(CLS_SATContabilidadElectronica.SATLinks.MainPage);
                CLS_BackgroundCallBack CallBack = new CLS_BackgroundCallBack();
                CallBack.OnEvent += (s, Paso) => BeginInvoke(new Action(() => ShowStep(Paso)));
                bEnableEvents = false;
                ProgressBarEditItem.Visibility = BarItemVisibility.Always;
                new Thread(() => CLS_SATContabilidadElectronica.DownloadFiles(CallBack, Seleccionados, Cookie)) { IsBackground = true }.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("DescargarbarButtonItem_ItemClick: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// One step of the download and import: progress, message, end or error.
        /// </summary>
        private void ShowStep(CLS_BackgroundResponseInfo Paso)
        {
            ProgramMessageBarStaticItem.Caption = Paso.StepCustom == "ERROR" ? Paso.MssgError : Paso.MssgGral;
            if (Paso.StepCustom == "PROGRESS")
                ProgressBarEditItem.EditValue = Paso.IntValue;
            if (Paso.StepCustom != "FINISHED" && Paso.StepCustom != "ERROR")
                return;
            ProgressBarEditItem.Visibility = BarItemVisibility.Never;
            bEnableEvents = true;
            if (Paso.StepCustom == "ERROR")
                MessageBox.Show(Paso.MssgError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show(Paso.MssgGral, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
