using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using LORVAVEX.MINETRA.WinForms.Common;

namespace AuditaNET.Forms.SATProcess
{
    /// <summary>
    /// Picks the RFCs that filter a SAT download: the counterparts of SourceType ("Clientes",
    /// "Recibos de Nómina" or "Proveedores") found in the imported invoices, with the RFCs of
    /// CurrentRFCs already checked. Aceptar leaves the checked RFCs in CurrentRFCs as "RFC1,RFC2";
    /// Cancelar leaves CurrentRFCs as it was given.
    /// </summary>
    public partial class xANC250010 : Form
    {
        private GridCheckMarksSelection Selection;

        public string SourceType { get; set; } = "Clientes";

        /// <summary>RFCs separated by ',' without spaces.</summary>
        public string CurrentRFCs { get; set; } = string.Empty;

        public xANC250010()
        {
            InitializeComponent();
        }

        private void xANC250010_Load(object sender, EventArgs e)
        {
            try
            {
                Text = string.Format("{0} - {1}", Text, SourceType);
                Selection = new GridCheckMarksSelection(RFCGridView);
                RFCGridControl.DataSource = new CLS_ComprobanteBAL().GetRFCs(SourceType);

                List<string> Current = new List<string>((CurrentRFCs ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                for (int i = 0; i < RFCGridView.RowCount; i++)
                    if (Current.Contains(RFCGridView.GetDataRow(i)["RFC"].ToString()))
                        Selection.SelectRow(i, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("xANC250010_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void AcceptSimpleButton_Click(object sender, EventArgs e)
        {
            List<string> RFCs = new List<string>();
            for (int i = 0; i < Selection.SelectedCount; i++)
                RFCs.Add(((DataRowView)Selection.GetSelectedRow(i))["RFC"].ToString().Trim());
            CurrentRFCs = string.Join(",", RFCs);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CancelSimpleButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
