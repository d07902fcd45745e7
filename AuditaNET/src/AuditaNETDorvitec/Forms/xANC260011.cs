using System;
using System.Data;
using System.Windows.Forms;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.Dorvitec.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace AuditaNETDorvitec.Forms
{
    /// <summary>
    /// Comprobantes importados con sus pagos: for a year, month and origin, the payments, the credit
    /// notes and the invoices that SP_ComprobantesConPagosSATDorvitec returns.
    /// </summary>
    public partial class xANC260011 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
    {
        public enum SatelliteType
        {
            AuditaNET,
            Guardata
        }

        public SatelliteType CurrentSatellite { get; set; } = SatelliteType.AuditaNET;

        public xANC260011()
        {
            InitializeComponent();
        }

        private void xANC260011_Load(object sender, EventArgs e)
        {
            FormNameBarStaticItem.Caption = this.Name;
            this.Text = string.Format("{0} - {1}", this.Text, CurrentSatellite);
            AniospinEdit.Value = DateTime.Today.Year;
            MescomboBoxEdit.SelectedIndex = DateTime.Today.Month - 1;
            OrigencomboBoxEdit.SelectedIndex = 0;
        }

        private void ConsultarbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                if (!bEnableEvents)
                    return;
                bEnableEvents = false;
                Consultar(Convert.ToInt32(AniospinEdit.Value), MescomboBoxEdit.SelectedIndex + 1, OrigencomboBoxEdit.Text, CanceladoscheckEdit.Checked);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("ConsultarbarButtonItem_ItemClick: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                bEnableEvents = true;
            }
        }

        /// <summary>
        /// Runs the month's query and shows its three tables (Pag, NC, gMaestra) in the grids.
        /// </summary>
        public DataSet Consultar(int Anio, int MesNumero, string Origen, bool IncludeCancelled)
        {
            string Mes = MescomboBoxEdit.Properties.Items[MesNumero - 1].ToString();
            DataSet Comprobantes = new CLS_gMaestraBAL().GetDTbySP_ComprobantesConPagosSAT(Mes, MesNumero, Anio, IncludeCancelled, Origen, new CLS_gMaestraInfo.FieldNames(), null);
            PagosgridControl.DataSource = Comprobantes.Tables["Pag"];
            NCgridControl.DataSource = Comprobantes.Tables["NC"];
            FacturasgridControl.DataSource = Comprobantes.Tables["gMaestra"];
            PagosgridView.BestFitColumns();
            NCgridView.BestFitColumns();
            FacturasgridView.BestFitColumns();
            return Comprobantes;
        }
    }
}
