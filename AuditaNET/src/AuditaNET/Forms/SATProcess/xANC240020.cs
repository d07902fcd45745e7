using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AuditaNET.Classes;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATWSProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess;

namespace AuditaNET.Forms.SATProcess
{
    /// <summary>
    /// Runs one bulk-download request (book Solicitud) through the SAT web services: files it when it
    /// has no IdSolicitud yet, checks it until the service ends it (saving each check with its
    /// packages), downloads the packages into the configured folder and shows the result.
    /// </summary>
    public partial class xANC240020 : Form
    {
        private const int SecondsBetweenChecks = 5;

        public int SolicitudId { get; set; }

        public xANC240020()
        {
            InitializeComponent();
        }

        private async void xANC240020_Shown(object sender, EventArgs e)
        {
            try
            {
                ResultLabel.Text = await Task.Run(() => ProcessSolicitud());
            }
            catch (Exception ex)
            {
                ResultLabel.Text = ex.Message;
                MessageBox.Show(string.Format("xANC240020_Shown: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on a worker thread (under Mono a web-service call made on the UI thread waits for
        /// that thread) and returns the result to show.
        /// </summary>
        private string ProcessSolicitud()
        {
            CLS_Solicitud_BAL SolicitudBAL = new CLS_Solicitud_BAL();
            CLS_SolicitudInfo Solicitud = SolicitudBAL.GetEntityObject(SolicitudId);
            if (Solicitud == null)
                throw new Exception(string.Format("No existe la solicitud {0}", SolicitudId));
            AddStep(string.Format("Solicitud {0}: RFC {1}, del {2:dd/MM/yyyy} al {3:dd/MM/yyyy}", SolicitudId, Solicitud.RFCSolicitante, Solicitud.FechaInicial, Solicitud.FechaFinal));

            if (string.IsNullOrEmpty(Solicitud.IdSolicitud))
            {
                string Error = CLS_SATWSProcess.SendRequestWSSAT(ref Solicitud);
                if (Error != string.Empty)
                    throw new Exception(Error);
                SolicitudBAL.Update(Solicitud);
                AddStep(string.Format("Solicitud enviada al SAT: {0} ({1} {2})", Solicitud.IdSolicitud, Solicitud.CodEstatus, Solicitud.Mensaje));
            }

            CLS_VerificacionInfo Verificacion;
            while (true)
            {
                Verificacion = CLS_SATWSProcess.VerifyRequestWSSAT(ref Solicitud);
                if (Verificacion == null)
                    throw new Exception("No fue posible verificar la solicitud " + Solicitud.IdSolicitud);
                new CLS_Verificacion_BAL().Save(Verificacion);
                SolicitudBAL.Update(Solicitud);
                AddStep(string.Format("Verificación: {0} ({1} {2})", Solicitud.DescEstatusAuditaNET, Verificacion.CodigoEstadoSolicitud, Verificacion.Mensaje));
                if (Solicitud.EstatusAuditaNET != CLS_SolicitudInfo.Estatus.Aceptada && Solicitud.EstatusAuditaNET != CLS_SolicitudInfo.Estatus.EnProceso)
                    break;
                Thread.Sleep(SecondsBetweenChecks * 1000);
            }

            List<CLS_DescargaInfo> Descargas = new List<CLS_DescargaInfo>();
            if (Solicitud.EstatusAuditaNET == CLS_SolicitudInfo.Estatus.Terminada)
            {
                string Error = string.Empty;
                Descargas = CLS_SATWSProcess.DownloadFromSWSAT(ref Solicitud, new CLS_GeneralConfig_BAL().GetGeneralConfigInfo().DownloadZipPath, ref Error);
                Descargas.ForEach(x => AddStep("Paquete descargado: " + x.RutaZip));
                if (Error != string.Empty)
                    AddStep(Error);
            }
            return string.Format("Solicitud: {0}\nEstado: {1}\nMensaje: {2}\nCFDI: {3}\nPaquetes descargados: {4}",
                                 Solicitud.IdSolicitud, Solicitud.DescEstatusAuditaNET, Verificacion.Mensaje, Verificacion.NumeroCFDIs, Descargas.Count);
        }

        private void AddStep(string Step)
        {
            BeginInvoke(new Action(() => StepsListBox.Items.Add(string.Format("{0:HH:mm:ss} {1}", DateTime.Now, Step))));
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
