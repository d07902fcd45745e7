using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using AuditaNETDorvitec.Classes;
using DevExpress.XtraSplashScreen;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.ERP;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.ERP;
using LORVAVEX.PROCNASA.BackgroundTask;

namespace AuditaNETDorvitec.Forms
{
    /// <summary>
    /// Importación de pagos ERP: loads payment files with CLS_PagosERP in the background, shows the
    /// validated rows, saves the valid ones and moves the files, and exports the reconciliation CSV
    /// and the TXT of the payments not issued in the SAT.
    /// </summary>
    public partial class xANC260012 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
    {
        public int m_MultiEmpresa { get; set; }
        internal CLS_PagosERP PagosERP;
        CLS_ConfigERPInfo ConfigInfo;
        CLS_CompaniaInfo CompanyInfo;
        SplashScreenManager splash;

        public xANC260012()
        {
            InitializeComponent();
        }

        private void xANC260012_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = this.Name;
            if (m_MultiEmpresa == 1)
                this.Text = this.Text + " MultiEmpresa";
            CompanyInfo = new CLS_CompaniaBAL().GetCompaniaInfo();
            ConfigInfo = new CLS_ConfigERP_BAL().GetEntityObjectTopOne();
            if (CompanyInfo == null || ConfigInfo == null)
            {
                MessageBox.Show("No se ha configurado la empresa o las carpetas de pagos ERP", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            }
        }

        private void CarpetabarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // In multi-company mode each branch's configured folder is read.
            if (m_MultiEmpresa == 1)
            {
                Cargar("", false);
                return;
            }
            using (FolderBrowserDialog Carpeta = new FolderBrowserDialog { SelectedPath = ConfigInfo.TxtPath })
                if (Carpeta.ShowDialog() == DialogResult.OK)
                    Cargar(Carpeta.SelectedPath, false);
        }

        private void ArchivosbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (OpenFileDialog Archivos = new OpenFileDialog { Multiselect = true, InitialDirectory = ConfigInfo.TxtPath, Filter = "Pagos ERP (*.txt;*.xls;*.xlsx)|*.txt;*.xls;*.xlsx" })
                if (Archivos.ShowDialog() == DialogResult.OK)
                    Cargar(string.Join("|", Archivos.FileNames), true);
        }

        /// <summary>
        /// Starts the load of a folder, or of a '|'-separated list of files, on a background thread;
        /// its steps come back through the callback.
        /// </summary>
        private void Cargar(string Ruta, bool EsArchivo)
        {
            try
            {
                PagosERP = new CLS_PagosERP { CallBack = new CLS_BackgroundCallBack(), ConfigInfo = ConfigInfo, CompanyInfo = CompanyInfo, EsMultiempresa = m_MultiEmpresa == 1 };
                PagosERP.CallBack.OnEvent += (s, Paso) => { if (InvokeRequired) BeginInvoke(new Action(() => MostrarPaso(Paso))); else MostrarPaso(Paso); };
                new Thread(() => PagosERP.LoadFiles(Ruta, EsArchivo)) { IsBackground = true }.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Cargar: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MostrarPaso(CLS_BackgroundResponseInfo Paso)
        {
            switch (Paso.StepCustom)
            {
                case "BEGIN":
                    MessageToSplash("Cargando archivos", "Por favor espere...");
                    break;
                case "SHOWSPLASH":
                    MessageToSplash(Paso.MssgGral, Paso.MssgDet);
                    break;
                case "PROGRAMMESSAGE":
                    SetProgramMessage(Paso.MssgGral);
                    break;
                case "REFRESHSOURCE":
                    PagosgridControl.DataSource = Paso.TableValue;
                    PagosgridView.BestFitColumns();
                    break;
                case "FINISHED":
                    CloseSplash();
                    MessageBox.Show(Paso.MssgGral, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case "ERROR":
                    PagosERP = null;
                    CloseSplash();
                    MessageBox.Show(Paso.MssgError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        private void GuardarbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                int Guardados = Guardar();
                if (Guardados >= 0)
                    MessageBox.Show(string.Format("{0} pago(s) guardado(s); archivos movidos a sus carpetas.", Guardados), "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("GuardarbarButtonItem_ItemClick: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves the rows without errors, then lets CLS_PagosERP move the loaded files; -1 when no
        /// load is left to save (none, a failed one, or one saved already).
        /// </summary>
        internal int Guardar()
        {
            if (PagosERP == null || PagosERP.dtLayoutPagos == null)
                return -1;
            int Guardados = new CLS_PagosERP_BAL().Save(PagosERP.dtLayoutPagos);
            PagosERP.MoverArchivos();
            PagosERP = null;
            return Guardados;
        }

        private void CSVbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                new CLS_PagosERP().CreateFileCsv("");
                MessageBox.Show(string.Format("Archivos ResumenGlobal.csv y DetalladoGlobal.csv generados en {0}", ConfigInfo.ExitososPath), "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("CSVbarButtonItem_ItemClick: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void NoEmitidosbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                int Pagos = GenerarNoEmitidos();
                CloseSplash();
                MessageBox.Show(string.Format("{0} pago(s) no emitido(s) en {1}\\{2}.txt", Pagos, ConfigInfo.ExitososPath, CompanyInfo.Rfc), "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                CloseSplash();
                MessageBox.Show(string.Format("NoEmitidosbarButtonItem_ItemClick: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the saved payments without a payment complement in the SAT (ExisteSAT "NO").
        /// </summary>
        internal int GenerarNoEmitidos()
        {
            DataTable Pagos = new DataView(new CLS_PagoConciliado_BAL().GetConciliacionPagos("", "", "", "", "", "NO").Tables[0], "ExisteSAT = 'NO'", "", DataViewRowState.CurrentRows).ToTable();
            CLS_PagosERP Exportar = new CLS_PagosERP { CallBack = new CLS_BackgroundCallBack(), ConfigInfo = ConfigInfo, CompanyInfo = CompanyInfo };
            Exportar.CallBack.OnEvent += (s, Paso) => MostrarPaso(Paso);
            Exportar.CreateTXTPagosERPNoEmitidos(Pagos);
            return Pagos.Rows.Count;
        }

        private void MessageToSplash(string _caption, string _description)
        {
            if (splash == null)
                splash = new SplashScreenManager(this, typeof(WaitForm1), false, false);
            if (!splash.IsSplashFormVisible)
                splash.ShowWaitForm();
            splash.SetWaitFormCaption(_caption);
            splash.SetWaitFormDescription(_description);
        }

        private void CloseSplash()
        {
            if (splash != null && splash.IsSplashFormVisible)
                splash.CloseWaitForm();
        }
    }
}
