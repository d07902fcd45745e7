using System;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.ContabilidadElectronica;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.ContabilidadElectronica;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.ContabilidadElectronica
{
    /// <summary>
    /// Balanzas de Comprobación of the company (book Aud_BalanzaComprobacion), one per year and month.
    /// </summary>
    public class CLS_BalanzaComprobacion_BAL
    {
        private const string Book = "Aud_BalanzaComprobacion";

        public void Delete(int Anio, string Mes)
        {
            try
            {
                CLS_ContabilidadElectronica_DAL.Delete(Book, Anio, Mes);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Delete: {0}", ex.Message));
            }
        }

        public void Save(CLS_BalanzaComprobacion_v1_3.Balanza Balanza)
        {
            try
            {
                int HeaderId = CLS_ContabilidadElectronica_DAL.Insert(Book, new { Balanza.Anio, Balanza.Mes, Balanza.RFC, Balanza.TipoEnvio, Balanza.NoCertificado, Balanza.Certificado, Balanza.Version, Balanza.Sello });
                foreach (CLS_BalanzaComprobacion_v1_3.Ctas Cta in Balanza.Ctas)
                    CLS_ContabilidadElectronica_DAL.Insert(Book + "Ctas", new { HeaderId, Cta.NumCta, Cta.SaldoIni, Cta.Debe, Cta.Haber, Cta.SaldoFin });
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Save: {0}", ex.Message));
            }
        }
    }
}
