using System;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.ContabilidadElectronica;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.ContabilidadElectronica;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.ContabilidadElectronica
{
    /// <summary>
    /// Catálogos de Cuentas of the company (book Aud_CatalogoCuentas), one per year and month.
    /// </summary>
    public class CLS_CatalogoCuenta_BAL
    {
        private const string Book = "Aud_CatalogoCuentas";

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

        public void Save(CLS_CatalogoCuentas_v1_3_Info.Catalogo Catalogo)
        {
            try
            {
                int HeaderId = CLS_ContabilidadElectronica_DAL.Insert(Book, new { Catalogo.Anio, Catalogo.Mes, Catalogo.RFC, Catalogo.NoCertificado, Catalogo.Certificado, Catalogo.Version, Catalogo.Sello });
                foreach (CLS_CatalogoCuentas_v1_3_Info.Ctas Cta in Catalogo.Ctas)
                    CLS_ContabilidadElectronica_DAL.Insert(Book + "Ctas", new { HeaderId, Cta.CodAgrup, Cta.NumCta, Cta.Desc, Cta.SubCtaDe, Cta.Nivel, Cta.Natur });
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Save: {0}", ex.Message));
            }
        }
    }
}
