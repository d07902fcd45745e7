using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace AuditaNET.Classes
{
    /// <summary>
    /// Import of the CFDI XML that a SAT download job (SATProcess) saved, one type at a time, into the
    /// books (ImportXMLSAT_Overwrite): started by the job as AuditaNET.exe ... ANBN &lt;ProcessId&gt; &lt;0|1&gt; ...
    /// </summary>
    public partial class CLS_ImportarCFDISAT
    {
        const string MssgProcessNew = "ProcesoImportacionNuevo";

        int SesionId;
        CLS_SATProcess.CFDIType Tipo;
        CLS_GeneralConfig_BAL ConfGeneralBAL = new CLS_GeneralConfig_BAL();
        CLS_GeneralConfig_Info ConfGeneralInfo;
        string RetencionesEmitidasDir;
        string RetencionesRecibidasDir;
        bool AutoImmportClient, AutoImmportSupplier, AutoImmportTrabajador, AutoImmportProduct, AutoImportSupplierProduct, AutoImportTrabajadorProduct;
        bool TerminoDescargas;
        bool TerminoBusqueda;
        CLS_UtilImport UtilImport;
        CLS_MAESTRA gMaestraDAl;
        int MaxFilesByBulk = 100;
        int MaxFilesForProcess = 1000;
        int ContFilesProcessed;
        string UUIDActivo;
        string ErrorMssg = string.Empty;

        public CLS_ImportarCFDISAT(int SesionId)
        {
            this.SesionId = SesionId;
        }

        /// <summary>
        /// Imports the job's downloaded CFDIs of the type (the only import there is: it overwrites earlier imports of a UUID).
        /// </summary>
        public void Import(CLS_SATProcess.CFDIType CFDIType)
        {
            Tipo = CFDIType;
            ImportXMLSAT_Overwrite(CFDIType);
        }

        DataTable CargarStatusProcesos()
        {
            return CLS_SATProcess_DAL.GetImportStatus(SesionId);
        }

        void InicializarBooksAdicionales(CLS_gMaestraSAT_BAL gMaestraBAL)
        {
            gMaestraDAl = new CLS_MAESTRA { ConnectionString = gMaestraBAL.ConnectionString };
            UtilImport.ConnectionString = gMaestraBAL.ConnectionString;
        }

        void UpdateSATProcessCFDI(bool Imported, string Message, string UUID)
        {
            CLS_SATProcess_DAL.SetCFDIImported(SesionId, (int)Tipo, UUID, Imported, Message);
        }

        void UpdatagMaestraCancelado(List<string[]> Cancelados)
        {
            new CLS_gMaestraSAT_DAL().Save4(Cancelados);
        }

        /// <summary>
        /// Closes the import of the type in the job and recounts the job's result.
        /// </summary>
        void UpdateImportSATProcess(int ProcessId, int CFDIType, string Error)
        {
            CLS_SATProcess_DAL.SetStatusImport(CFDIType, ProcessId, true);
            CLS_SATProcess_DAL.UpdateResultAmounts(ProcessId);
        }

        //elementos con ese nombre local en el texto del CFDI
        static List<XmlElement> Elements(string XML, string LocalName)
        {
            XmlDocument Document = new XmlDocument();
            Document.LoadXml(XML);
            return Document.GetElementsByTagName("*").Cast<XmlElement>().Where(x => x.LocalName == LocalName).ToList();
        }

        /// <summary>
        /// The order number (NumOrden, element or attribute) of the CFDI's addenda; none when it has no addenda.
        /// </summary>
        CLS_AddendaNumOrden_Info GetAddendanumOrden(CLS_gMaestraInfo Info, CLS_AddendaNumOrden_Info Addenda)
        {
            XmlElement Element = Elements(Info.XML, "Addenda").FirstOrDefault();
            XmlNode NumOrden = Element?.SelectSingleNode("descendant-or-self::*[local-name()='NumOrden'] | descendant-or-self::*/@NumOrden");
            return new CLS_AddendaNumOrden_Info { UUID = Info.uuid, NumOrden = NumOrden == null ? null : NumOrden is XmlAttribute ? NumOrden.Value : NumOrden.InnerText };
        }

        /// <summary>
        /// The meal-voucher complement of the CFDI; an empty one when it has none.
        /// </summary>
        CLS_ValesDeDespensa_Info GetComplementoValesDeDespensa(CLS_gMaestraInfo Info)
        {
            CLS_ValesDeDespensa_Info Vales = new CLS_ValesDeDespensa_Info { UUID = Info.uuid };
            XmlElement Element = Elements(Info.XML, "ValesDeDespensa").FirstOrDefault();
            if (Element == null)
                return Vales;
            Vales.TipoOperacion = Element.GetAttribute("tipoOperacion");
            Vales.RegistroPatronal = Element.GetAttribute("registroPatronal");
            Vales.NumeroDeCuenta = Element.GetAttribute("numeroDeCuenta");
            Vales.Total = decimal.Parse(Element.GetAttribute("total"), System.Globalization.CultureInfo.InvariantCulture);
            foreach (XmlElement Concepto in Element.GetElementsByTagName("Concepto", Element.NamespaceURI))
                Vales.Conceptos.Add(Concepto.Attributes.Cast<XmlAttribute>().ToDictionary(x => x.Name, x => (object)x.Value));
            return Vales;
        }
    }
}
