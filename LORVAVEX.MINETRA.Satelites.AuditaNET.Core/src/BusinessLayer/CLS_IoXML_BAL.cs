using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.Complementos.ComercioExterior;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.Complementos.Pagos;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.PROCNASA;
using cfdv3_2 = LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_2;
using cfdv3_3 = LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_3;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
    /// <summary>
    /// Reads CFDI XML files and maps them into the books' entity objects. GetXMLInfo* fill the master
    /// record and gather the document's taxes, payments and foreign-trade complement, which the Get*
    /// methods then return; the Set* methods add the local taxes.
    /// </summary>
    public class CLS_IoXML_BAL
    {
        public enum DocumentType
        {
            Comprobante
        }

        public CLS_CompaniaInfo FacturakInfo { get; set; }
        public CLS_GeneralConfig_Info GralConfig { get; set; }
        public List<CLS_AgrupacionesInfo> AgrupacionesList { get; set; }
        public List<CLS_CompConInfo> CompanyList { get; set; }

        string UUID;
        List<CLS_ImpuestosTrasladosInfo> Traslados = new List<CLS_ImpuestosTrasladosInfo>();
        List<CLS_ImpuestosRetencionesInfo> Retenciones = new List<CLS_ImpuestosRetencionesInfo>();
        List<CLS_PagoSATInfo> Pagos = new List<CLS_PagoSATInfo>();
        List<CLS_ComercioExteriorSATInfo> ComercioExterior = new List<CLS_ComercioExteriorSATInfo>();

        /// <summary>
        /// True for an existing, non-empty .xml file.
        /// </summary>
        public bool IsValid(string FileName)
        {
            FileInfo File = new FileInfo(FileName);
            return File.Exists && File.Length > 0 && File.Extension.Equals(".xml", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The whole text of a file (UTF-8 unless another encoding is given); empty when it is missing or
        /// cannot be read.
        /// </summary>
        public string ReadTextFile(string FileName, Encoding FileEncoding = null)
        {
            try
            {
                return File.Exists(FileName) ? File.ReadAllText(FileName, FileEncoding ?? Encoding.UTF8) : string.Empty;
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("ReadTextFile: {0}", ex.Message));
                return string.Empty;
            }
        }

        public CLS_gMaestraInfo GetXMLInfo3_3(CLS_gMaestraInfo Info, cfdv3_3.Comprobante Comprobante, CLS_BitacoraInfo Bitacora)
        {
            try
            {
                List<XmlElement> Complementos = Comprobante.Complemento?.Any ?? new List<XmlElement>();
                SetMaestra(Info, Complementos, Comprobante.TipoDeComprobante, Comprobante.Fecha, Comprobante.Total,
                           Comprobante.Emisor.Rfc, Comprobante.Emisor.Nombre, Comprobante.Receptor.Rfc, Comprobante.Receptor.Nombre);
                foreach (var Tax in Comprobante.Impuestos?.Traslados ?? new List<cfdv3_3.ComprobanteImpuestosTraslado>())
                    Traslados.Add(new CLS_ImpuestosTrasladosInfo { UUID = UUID, Impuesto = Tax.Impuesto, TipoFactor = Tax.TipoFactor, TasaOCuota = Tax.TasaOCuota, Importe = Tax.Importe });
                foreach (var Tax in Comprobante.Impuestos?.Retenciones ?? new List<cfdv3_3.ComprobanteImpuestosTraslado>())
                    Retenciones.Add(new CLS_ImpuestosRetencionesInfo { UUID = UUID, Impuesto = Tax.Impuesto, Importe = Tax.Importe });
                return Info;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetXMLInfo3_3: {0}", ex.Message));
            }
        }

        public CLS_gMaestraInfo GetXMLInfo(CLS_gMaestraInfo Info, cfdv3_2.Comprobante Comprobante, CLS_BitacoraInfo Bitacora)
        {
            try
            {
                List<XmlElement> Complementos = Comprobante.Complemento?.Any ?? new List<XmlElement>();
                SetMaestra(Info, Complementos, Efecto(Comprobante.tipoDeComprobante), Comprobante.fecha, Comprobante.total,
                           Comprobante.Emisor.rfc, Comprobante.Emisor.nombre, Comprobante.Receptor.rfc, Comprobante.Receptor.nombre);
                foreach (var Tax in Comprobante.Impuestos?.Traslados ?? new List<cfdv3_2.ComprobanteImpuestosTraslado>())
                    Traslados.Add(new CLS_ImpuestosTrasladosInfo { UUID = UUID, Impuesto = Tax.impuesto, TipoFactor = "Tasa", TasaOCuota = Tax.tasa / 100, Importe = Tax.importe });
                foreach (var Tax in Comprobante.Impuestos?.Retenciones ?? new List<cfdv3_2.ComprobanteImpuestosTraslado>())
                    Retenciones.Add(new CLS_ImpuestosRetencionesInfo { UUID = UUID, Impuesto = Tax.impuesto, Importe = Tax.importe });
                return Info;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetXMLInfo: {0}", ex.Message));
            }
        }

        //datos del book gMaestraSAT, el Origen (complemento listado, agrupación del tipo, o emitido/recibido por la compañía), pagos y comercio exterior
        void SetMaestra(CLS_gMaestraInfo Info, List<XmlElement> Complementos, string Tipo, string Fecha, decimal Total, string RfcEmisor, string NombreEmisor, string RfcReceptor, string NombreReceptor)
        {
            XmlElement Timbre = Find(Complementos, "TimbreFiscalDigital").FirstOrDefault();
            if (Timbre == null)
                throw new Exception("El CFDI no tiene timbre fiscal digital.");
            UUID = Info.uuid = Timbre.GetAttribute("UUID");
            Info.FechaCertificacion = DateTime.Parse(Timbre.GetAttribute("FechaTimbrado"), CultureInfo.InvariantCulture);
            Info.FechaEmision = DateTime.Parse(Fecha, CultureInfo.InvariantCulture);
            Info.RfcEmisor = RfcEmisor;
            Info.NombreEmisor = NombreEmisor;
            Info.RfcReceptor = RfcReceptor;
            Info.NombreReceptor = NombreReceptor;
            Info.Monto = Total;
            Info.EfectoComprobante = Tipo;
            Info.Estatus = "Vigente";
            if (GralConfig != null)
            {
                //mes y año contable por el tipo de fecha ("Fecha de Timbrado" o vacío: timbrado; otro: emisión); sin configuración
                //(importación del portal) quedan los que dio la lista del portal
                DateTime FechaDoc = string.IsNullOrEmpty(GralConfig.TipoFecha) || GralConfig.TipoFecha == "Fecha de Timbrado" ? Info.FechaCertificacion : Info.FechaEmision;
                Info.Mes = CultureInfo.GetCultureInfo("es-MX").TextInfo.ToTitleCase(CultureInfo.GetCultureInfo("es-MX").DateTimeFormat.GetMonthName(FechaDoc.Month));
                Info.Año = FechaDoc.Year;
            }
            CLS_CompConInfo Complemento = (CompanyList ?? new List<CLS_CompConInfo>()).FirstOrDefault(x => Find(Complementos, x.Elemento).Any());
            CLS_AgrupacionesInfo Agrupacion = (AgrupacionesList ?? new List<CLS_AgrupacionesInfo>()).FirstOrDefault(x => x.TipoDeComprobante == Tipo);
            Info.Origen = Complemento != null ? Complemento.Nombre : Agrupacion != null ? Agrupacion.Origen
                        : FacturakInfo != null && string.Equals(FacturakInfo.Rfc, RfcEmisor, StringComparison.OrdinalIgnoreCase) ? "Clientes" : "Proveedores";

            foreach (XmlElement Pago in Find(Complementos, "Pago"))
            {
                XmlElement Impuestos = Children(Pago, "Impuestos").FirstOrDefault();
                Pagos.Add(new CLS_PagoSATInfo
                {
                    Pago = Attributes(Pago, "SAT"),
                    DoctosRelacionados = Children(Pago, "DoctoRelacionado").Select(x => Attributes(x, "SAT")).ToList(),
                    Impuestos = Impuestos == null ? null : Attributes(Impuestos, "SAT"),
                    Traslados = Find(Children(Pago, "Impuestos"), "Traslado").Select(x => Attributes(x, "SAT")).ToList(),
                    Retenciones = Find(Children(Pago, "Impuestos"), "Retencion").Select(x => Attributes(x, "SAT")).ToList()
                });
            }
            foreach (XmlElement Comercio in Find(Complementos, "ComercioExterior"))
            {
                List<XmlElement> Mercancias = Find(new List<XmlElement> { Comercio }, "Mercancia").ToList();
                ComercioExterior.Add(new CLS_ComercioExteriorSATInfo
                {
                    Campos = Attributes(Comercio, ""),
                    Mercancias = Mercancias.Select(x => Attributes(x, "")).ToList(),
                    Descripciones = Mercancias.SelectMany(x => Children(x, "DescripcionesEspecificas").Select(d => { var Row = Attributes(d, ""); Row["NoIdentificacion"] = x.GetAttribute("NoIdentificacion"); return Row; })).ToList()
                });
            }
        }

        //"ingreso" -> "I" (3.2)
        static string Efecto(string Tipo)
        {
            return string.IsNullOrEmpty(Tipo) ? Tipo : Tipo.Substring(0, 1).ToUpper();
        }

        //elementos con ese nombre local dentro de los dados (incluidos)
        static IEnumerable<XmlElement> Find(IEnumerable<XmlElement> Elements, string LocalName)
        {
            foreach (XmlElement Element in Elements)
            {
                if (Element.LocalName == LocalName) yield return Element;
                foreach (XmlElement Child in Element.GetElementsByTagName("*").OfType<XmlElement>().Where(x => x.LocalName == LocalName))
                    yield return Child;
            }
        }

        static IEnumerable<XmlElement> Children(XmlElement Element, string LocalName)
        {
            return Element.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == LocalName);
        }

        //atributos por columna: nombre del atributo + sufijo
        static Dictionary<string, object> Attributes(XmlElement Element, string Suffix)
        {
            return Element.Attributes.Cast<XmlAttribute>().Where(x => x.Prefix != "xmlns" && x.Name != "xmlns").ToDictionary(x => x.LocalName + Suffix, x => (object)x.Value);
        }

        //impuestos locales (implocal) de un tipo: "TrasladosLocales" o "RetencionesLocales"; ISH aparte
        IEnumerable<XmlElement> Locales(List<XmlElement> Complementos, string Tipo, bool ISH)
        {
            return Find(Complementos ?? new List<XmlElement>(), Tipo).Where(x => (x.GetAttribute("ImpLocTrasladado") == "ISH") == ISH);
        }

        void AddTrasladosLocales(List<XmlElement> Complementos, bool ISH)
        {
            foreach (XmlElement Tax in Locales(Complementos, "TrasladosLocales", ISH))
                Traslados.Add(new CLS_ImpuestosTrasladosInfo { UUID = UUID, Impuesto = Tax.GetAttribute("ImpLocTrasladado"), TipoFactor = "Tasa", TasaOCuota = Number(Tax.GetAttribute("TasadeTraslado")), Importe = Number(Tax.GetAttribute("Importe")), ImpuestoLocal = true });
        }

        static decimal Number(string Text)
        {
            decimal Value;
            return decimal.TryParse(Text, NumberStyles.Any, CultureInfo.InvariantCulture, out Value) ? Value : 0;
        }

        /// <summary>
        /// Adds the local tax on lodging (ISH) to the transferred taxes.
        /// </summary>
        public void SetImpuestoISH(ref CLS_gMaestraInfo Info, cfdv3_3.Comprobante Comprobante)
        {
            AddTrasladosLocales(Comprobante.Complemento?.Any, true);
        }

        public void SetImpuestoISH(ref CLS_gMaestraInfo Info, cfdv3_2.Comprobante Comprobante)
        {
            AddTrasladosLocales(Comprobante.Complemento?.Any, true);
        }

        public void SetTrasladosLocales33(cfdv3_3.Comprobante Comprobante)
        {
            AddTrasladosLocales(Comprobante.Complemento?.Any, false);
        }

        public void SetTrasladosLocales32(cfdv3_2.Comprobante Comprobante)
        {
            AddTrasladosLocales(Comprobante.Complemento?.Any, false);
        }

        public void SetRetencionesLocales33(cfdv3_3.Comprobante Comprobante)
        {
            foreach (XmlElement Tax in Locales(Comprobante.Complemento?.Any, "RetencionesLocales", false))
                Retenciones.Add(new CLS_ImpuestosRetencionesInfo { UUID = UUID, Impuesto = Tax.GetAttribute("ImpLocRetenido"), TasaOCuota = Number(Tax.GetAttribute("TasadeRetencion")), Importe = Number(Tax.GetAttribute("Importe")), ImpuestoLocal = true });
        }

        public List<CLS_ImpuestosTrasladosInfo> GetImpuestosTrasladados() { return Traslados; }

        public List<CLS_ImpuestosRetencionesInfo> GetImpuestosRetenidos() { return Retenciones; }

        public List<CLS_PagoSATInfo> GetPagos() { return Pagos; }

        public List<CLS_ComercioExteriorSATInfo> GetComercioExteriorList() { return ComercioExterior; }

        /// <summary>
        /// A gComprobanteSATENC record for the master record (its UUID and Origen so far).
        /// </summary>
        public static CLS_gComprobanteInfo CreategComprobanteObject(CLS_gComprobanteInfo Info, CLS_gMaestraInfo Maestra, int Type)
        {
            Info = Info ?? new CLS_gComprobanteInfo();
            Info.UUID = Maestra.uuid;
            Info.Origen = Maestra.Origen;
            return Info;
        }

        public CLS_gComprobanteInfo CreategComprobanteObject3_3(CLS_gComprobanteInfo Info, cfdv3_3.Comprobante C, string FileName)
        {
            Info = Header(Info, C.Complemento?.Any, C.Version, C.Serie, C.Folio, C.Fecha, C.TipoDeComprobante, C.Emisor.Rfc, C.Emisor.Nombre, C.Receptor.Rfc, C.Receptor.Nombre,
                          C.MetodoPago, C.FormaPago, C.Moneda, C.TipoCambio, C.SubTotal, C.Total);
            foreach (var Concepto in C.Conceptos ?? new List<cfdv3_3.ComprobanteConcepto>())
            {
                Info.Conceptos.Add(new Dictionary<string, object> { { "UUID", Info.UUID }, { "ClaveProdServ", Concepto.ClaveProdServ }, { "NoIdentificacion", Concepto.NoIdentificacion }, { "Cantidad", Concepto.Cantidad },
                                                                    { "Unidad", Concepto.ClaveUnidad }, { "Descripcion", Concepto.Descripcion }, { "ValorUnitario", Concepto.ValorUnitario }, { "Importe", Concepto.Importe } });
                foreach (var Tax in Concepto.Impuestos?.Traslados ?? new List<cfdv3_3.ComprobanteImpuestosTraslado>())
                    Info.ImpuestosConceptos.Add(new Dictionary<string, object> { { "UUID", Info.UUID }, { "NoIdentificacion", Concepto.NoIdentificacion }, { "Impuesto", Tax.Impuesto }, { "TipoFactor", Tax.TipoFactor },
                                                                                 { "TasaOCuota", Tax.TasaOCuota }, { "Base", Tax.Base }, { "Importe", Tax.Importe } });
            }
            return Info;
        }

        public static CLS_gComprobanteInfo CreategComprobanteObject(CLS_gComprobanteInfo Info, cfdv3_2.Comprobante C, string FileName)
        {
            decimal TipoCambio = Number(C.TipoCambio);
            Info = Header(Info, C.Complemento?.Any, C.version, C.serie, C.folio, C.fecha, Efecto(C.tipoDeComprobante), C.Emisor.rfc, C.Emisor.nombre, C.Receptor.rfc, C.Receptor.nombre,
                          Funciones.StringLimit(C.metodoDePago, 5, ""), Funciones.StringLimit(C.formaDePago, 5, ""), Funciones.StringLimit(C.Moneda, 5, ""), TipoCambio, C.subTotal, C.total);
            foreach (var Concepto in C.Conceptos ?? new List<cfdv3_2.ComprobanteConcepto>())
                Info.Conceptos.Add(new Dictionary<string, object> { { "UUID", Info.UUID }, { "NoIdentificacion", Concepto.noIdentificacion }, { "Cantidad", Concepto.cantidad },
                                                                    { "Unidad", Concepto.unidad }, { "Descripcion", Concepto.descripcion }, { "ValorUnitario", Concepto.valorUnitario }, { "Importe", Concepto.importe } });
            return Info;
        }

        static CLS_gComprobanteInfo Header(CLS_gComprobanteInfo Info, List<XmlElement> Complementos, string Version, string Serie, string Folio, string Fecha, string Tipo,
                                           string RfcEmisor, string NombreEmisor, string RfcReceptor, string NombreReceptor, string MetodoPago, string FormaPago, string Moneda,
                                           decimal TipoCambio, decimal SubTotal, decimal Total)
        {
            Info = Info ?? new CLS_gComprobanteInfo();
            XmlElement Timbre = Find(Complementos ?? new List<XmlElement>(), "TimbreFiscalDigital").FirstOrDefault();
            Info.UUID = Timbre == null ? Info.UUID : Timbre.GetAttribute("UUID");
            Info.Version = Version;
            Info.Serie = Serie;
            Info.Folio = Folio;
            Info.Fecha = DateTime.Parse(Fecha, CultureInfo.InvariantCulture);
            Info.TipoDeComprobante = Tipo;
            Info.RfcEmisor = RfcEmisor;
            Info.NombreEmisor = NombreEmisor;
            Info.RfcReceptor = RfcReceptor;
            Info.NombreReceptor = NombreReceptor;
            Info.MetodoPago = MetodoPago;
            Info.FormaPago = FormaPago;
            Info.Moneda = Moneda;
            Info.TipoCambio = TipoCambio;
            Info.SubTotal = SubTotal;
            Info.Total = Total;
            Info.Conceptos = new List<Dictionary<string, object>>();
            Info.ImpuestosConceptos = new List<Dictionary<string, object>>();
            return Info;
        }
    }
}
