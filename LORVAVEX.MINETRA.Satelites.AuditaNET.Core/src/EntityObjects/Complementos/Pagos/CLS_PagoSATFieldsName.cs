/*
 * Maps the payment record's logical field names to the SAT book's column names, with each
 * overridden property returning a constant from the nested Fields class.
 * CLS_ComplementosPagosSATDAL exposes one instance through FieldName2, paired with BookName2,
 * "ComplementosPagosPagoSAT", whose header table also feeds the payment report. Code written
 * against the base CLS_Pago.FieldNames reaches these names without knowing the SAT type.
 */
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.EntityObjects.Complementos.Pagos
{
    public class CLS_PagoSATFieldsName: CLS_Pago.FieldNames
    {
        /// <summary>
        /// ID is the one name without the "SAT" suffix. It maps to "NUM_DOC", the same key column
        /// name as in the DoctoRelacionado, Impuestos, Retencion and Traslado maps.
        /// </summary>
        public override string ID
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.ID;
            }
        }
        public override string FechaPago
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.FechaPago;
            }
        }
        public override string FormaDePagoP
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.FormaDePagoP;
            }
        }
        public override string MonedaP
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.MonedaP;
            }
        }
        public override string TipoCambioP
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.TipoCambioP;
            }
        }
        public override string Monto
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.Monto;
            }
        }
        public override string NumOperacion
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.NumOperacion;
            }
        }
        public override string RfcEmisorCtaOrd
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.RfcEmisorCtaOrd;
            }
        }
        public override string NomBancoOrdExt
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.NomBancoOrdExt;
            }
        }
        public override string CtaOrdenante
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.CtaOrdenante;
            }
        }
        public override string RfcEmisorCtaBen
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.RfcEmisorCtaBen;
            }
        }
        public override string CtaBeneficiario
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.CtaBeneficiario;
            }
        }
        /// <summary>
        /// TipoCadPago, CertPago, CadPago and SelloPago map to four separate columns under the same
        /// suffix rule.
        /// </summary>
        public override string TipoCadPago
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.TipoCadPago;
            }
        }
        public override string CertPago
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.CertPago;
            }
        }
        public override string CadPago
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.CadPago;
            }
        }
        public override string SelloPago
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.SelloPago;
            }
        }
        /// <summary>
        /// OperacionId gives "OperacionIdSAT", the same column name that the header and every other
        /// SAT map return for their OperacionId.
        /// </summary>
        public override string OperacionId
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.OperacionId;
            }
        }
        /// <summary>
        /// RFC keeps its upper-case spelling in the column name "RFCSAT", while RfcEmisorCtaOrd and
        /// RfcEmisorCtaBen keep their mixed case.
        /// </summary>
        public override string RFC
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.RFC;
            }
        }

        public override string IsGenerated
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.IsGenerated;
            }
        }

        /// <summary>
        /// ComprobanteId and ComprobanteBookId mirror the OperacionId and OperacionBookId pair in
        /// the header map, and each has its own "SAT" column.
        /// </summary>
        public override string ComprobanteId
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.ComprobanteId;
            }
        }

        public override string ComprobanteBookId
        {
            get
            {
                return CLS_PagoSATFieldsName.Fields.ComprobanteBookId;
            }
        }

        /// <summary>
        /// These constants are the single source for the names: the properties above only return
        /// them, and code that needs compile-time strings can read them directly. Every entry
        /// except ID is the property name followed by "SAT", as FechaPago becomes "FechaPagoSAT".
        /// </summary>
        public class Fields
        {
            public const string ID = "NUM_DOC";
            public const string FechaPago = "FechaPagoSAT";
            public const string FormaDePagoP = "FormaDePagoPSAT";
            public const string MonedaP = "MonedaPSAT";
            public const string TipoCambioP = "TipoCambioPSAT";
            public const string Monto = "MontoSAT";
            public const string NumOperacion = "NumOperacionSAT";
            public const string RfcEmisorCtaOrd = "RfcEmisorCtaOrdSAT";
            public const string NomBancoOrdExt = "NomBancoOrdExtSAT";
            public const string CtaOrdenante = "CtaOrdenanteSAT";
            public const string RfcEmisorCtaBen = "RfcEmisorCtaBenSAT";
            public const string CtaBeneficiario = "CtaBeneficiarioSAT";
            public const string TipoCadPago = "TipoCadPagoSAT";
            public const string CertPago = "CertPagoSAT";
            public const string CadPago = "CadPagoSAT";
            public const string SelloPago = "SelloPagoSAT";
            public const string OperacionId = "OperacionIdSAT";
            public const string RFC = "RFCSAT";
            public const string IsGenerated = "IsGeneratedSAT";

            public const string ComprobanteId = "ComprobanteIdSAT";
            public const string ComprobanteBookId = "ComprobanteBookIdSAT";
        }
    }
}
