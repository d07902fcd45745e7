using System;
using System.Drawing;
using System.Windows.Forms;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;

namespace AuditaNET.Controls
{
    /// <summary>
    /// Progress of one SAT portal search job: a wait notice, and for issued and received CFDIs the
    /// share of the period already searched, the CFDIs found (or the cancelled ones in the cancelled
    /// check) and, with an RFC filter, the RFCs done.
    /// </summary>
    public class ctrlProgress : UserControl
    {
        private readonly int ProcessId;
        private readonly DateTime InitialDate;
        private readonly DateTime FinalDate;
        private readonly double TotalSeconds;
        private readonly double[] SearchedSeconds = new double[2];
        private readonly int[] RFCsDone = new int[2];
        private readonly bool[] Searched = { true, true };
        private int RFCCount;
        private bool Cancelled;

        private readonly Label WaitLabel;
        private readonly Label PeriodLabel;
        private readonly Label[] TypeLabels = new Label[2];
        private readonly ProgressBar[] Bars = new ProgressBar[2];
        private readonly Label[] FoundLabels = new Label[2];
        private readonly Label[] RFCLabels = new Label[2];
        private readonly Label InProcessLabel;

        public ctrlProgress(int ProcessId, DateTime InitialDate, DateTime FinalDate)
        {
            this.ProcessId = ProcessId;
            this.InitialDate = InitialDate;
            this.FinalDate = FinalDate;
            TotalSeconds = Math.Max(1, (FinalDate - InitialDate).TotalSeconds + 1);

            Height = 190;
            WaitLabel = new Label { Text = "Buscando comprobantes en el portal del SAT, espere por favor...", Location = new Point(8, 6), AutoSize = true, ForeColor = Color.DarkBlue };
            PeriodLabel = new Label { Location = new Point(8, 28), AutoSize = true };
            InProcessLabel = new Label { Text = "Incluye vigentes con cancelación en proceso", Location = new Point(8, 170), AutoSize = true, Visible = false };
            Controls.Add(WaitLabel);
            Controls.Add(PeriodLabel);
            Controls.Add(InProcessLabel);

            string[] Captions = { "Emitidos", "Recibidos" };
            for (int i = 0; i < 2; i++)
            {
                int Top = 52 + i * 58;
                TypeLabels[i] = new Label { Text = Captions[i], Location = new Point(8, Top + 4), Width = 130 };
                Bars[i] = new ProgressBar { Location = new Point(142, Top), Size = new Size(300, 22), Minimum = 0, Maximum = 100 };
                FoundLabels[i] = new Label { Location = new Point(450, Top + 4), AutoSize = true };
                RFCLabels[i] = new Label { Location = new Point(142, Top + 26), AutoSize = true, Visible = false };
                Controls.Add(TypeLabels[i]);
                Controls.Add(Bars[i]);
                Controls.Add(FoundLabels[i]);
                Controls.Add(RFCLabels[i]);
            }
            // Only the types of the job are shown.
            Classes.CLS_SATProcess.CFDIType[] Types = { Classes.CLS_SATProcess.CFDIType.Invoice, Classes.CLS_SATProcess.CFDIType.Received };
            for (int i = 0; i < 2 && Classes.CLS_SATProcess.CurrentSettings != null; i++)
            {
                Searched[i] = Types[i] == Classes.CLS_SATProcess.CFDIType.Invoice ? Classes.CLS_SATProcess.CurrentSettings.SaveInvoice : Classes.CLS_SATProcess.CurrentSettings.SaveReceived;
                TypeLabels[i].Visible = Bars[i].Visible = FoundLabels[i].Visible = Searched[i];
            }
            PeriodLabel.Text = string.Format("Periodo: {0:dd/MM/yyyy HH:mm:ss} - {1:dd/MM/yyyy HH:mm:ss}", InitialDate, FinalDate);
            ShowFound(0);
            ShowFound(1);
        }

        /// <summary>
        /// Number of RFC filters of the job; with any, each type also shows how many RFCs are done.
        /// </summary>
        public int SearchByRFC
        {
            set
            {
                RFCCount = value;
                for (int i = 0; i < 2; i++)
                {
                    RFCLabels[i].Visible = value > 0 && Searched[i];
                    ShowRFCs(i, string.Empty);
                }
            }
        }

        /// <summary>
        /// The job is the cancelled check: the counts are of cancelled CFDIs.
        /// </summary>
        public bool SearchCancelled
        {
            set
            {
                Cancelled = value;
                TypeLabels[0].Text = value ? "Cancelados emitidos" : "Emitidos";
                TypeLabels[1].Text = value ? "Cancelados recibidos" : "Recibidos";
                ShowFound(0);
                ShowFound(1);
            }
        }

        /// <summary>
        /// Both types are searched; otherwise the notice says only one is.
        /// </summary>
        public bool SearchBothCFDIType
        {
            set { WaitLabel.Text = value ? "Buscando comprobantes emitidos y recibidos en el portal del SAT..." : "Buscando comprobantes en el portal del SAT, espere por favor..."; }
        }

        /// <summary>
        /// The check also looks for current CFDIs whose cancellation is in process.
        /// </summary>
        public bool SearchCancelledInProcess
        {
            set { InProcessLabel.Visible = value; }
        }

        public void HideWaitPanel()
        {
            WaitLabel.Visible = false;
        }

        /// <summary>
        /// Adds the searched range to the progress of the type (0 issued, 1 received) and shows the
        /// CFDIs found so far. A range covering the whole period fills the bar.
        /// </summary>
        public void Refresh(DateTime Initial, DateTime Final, int CFDIType)
        {
            try
            {
                SearchedSeconds[CFDIType] = Math.Min(TotalSeconds, SearchedSeconds[CFDIType] + (Final - Initial).TotalSeconds + 1);
                Bars[CFDIType].Value = (int)Math.Round(SearchedSeconds[CFDIType] * 100 / TotalSeconds);
                ShowFound(CFDIType);
                base.Refresh();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Refresh: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Counts the RFC as done for the type; the next RFC searches the period again from the start.
        /// </summary>
        public void Refresh(string RFC, int CFDIType)
        {
            RFCsDone[CFDIType]++;
            SearchedSeconds[CFDIType] = 0;
            Bars[CFDIType].Value = 0;
            ShowRFCs(CFDIType, RFC);
            ShowFound(CFDIType);
            base.Refresh();
        }

        private void ShowRFCs(int CFDIType, string LastRFC)
        {
            RFCLabels[CFDIType].Text = string.IsNullOrEmpty(LastRFC)
                ? string.Format("RFC {0} de {1}", RFCsDone[CFDIType], RFCCount)
                : string.Format("RFC {0} de {1} (último: {2})", RFCsDone[CFDIType], RFCCount, LastRFC);
        }

        //Comprobantes encontrados: del proceso guardado, o los cancelados contados por la verificación
        private void ShowFound(int CFDIType)
        {
            int Found;
            if (Cancelled || ProcessId <= 0)
                Found = CFDIType == 0 ? Classes.CLS_SATProcess.AmountUUIDsInvoicesCancelled : Classes.CLS_SATProcess.AmountUUIDsReceivedCancelled;
            else
                Found = CLS_SATProcess_DAL.GetAmountCFDIs(ProcessId, CFDIType);
            FoundLabels[CFDIType].Text = string.Format("{0} comprobantes {1}", Found, Cancelled ? "cancelados" : "encontrados");
        }
    }
}
