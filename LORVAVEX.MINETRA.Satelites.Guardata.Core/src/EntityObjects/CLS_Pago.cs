namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
    /// <summary>
    /// One payment of a payment complement; FieldNames gives the column of each field in its book.
    /// </summary>
    public class CLS_Pago
    {
        public class FieldNames
        {
            public virtual string ID
            {
                get { return "NUM_DOC"; }
            }

            public virtual string FechaPago
            {
                get { return "FechaPago"; }
            }

            public virtual string FormaDePagoP
            {
                get { return "FormaDePagoP"; }
            }

            public virtual string MonedaP
            {
                get { return "MonedaP"; }
            }

            public virtual string TipoCambioP
            {
                get { return "TipoCambioP"; }
            }

            public virtual string Monto
            {
                get { return "Monto"; }
            }

            public virtual string NumOperacion
            {
                get { return "NumOperacion"; }
            }

            public virtual string RfcEmisorCtaOrd
            {
                get { return "RfcEmisorCtaOrd"; }
            }

            public virtual string NomBancoOrdExt
            {
                get { return "NomBancoOrdExt"; }
            }

            public virtual string CtaOrdenante
            {
                get { return "CtaOrdenante"; }
            }

            public virtual string RfcEmisorCtaBen
            {
                get { return "RfcEmisorCtaBen"; }
            }

            public virtual string CtaBeneficiario
            {
                get { return "CtaBeneficiario"; }
            }

            public virtual string TipoCadPago
            {
                get { return "TipoCadPago"; }
            }

            public virtual string CertPago
            {
                get { return "CertPago"; }
            }

            public virtual string CadPago
            {
                get { return "CadPago"; }
            }

            public virtual string SelloPago
            {
                get { return "SelloPago"; }
            }

            public virtual string OperacionId
            {
                get { return "OperacionId"; }
            }

            public virtual string RFC
            {
                get { return "RFC"; }
            }

            public virtual string IsGenerated
            {
                get { return "IsGenerated"; }
            }

            public virtual string ComprobanteId
            {
                get { return "ComprobanteId"; }
            }

            public virtual string ComprobanteBookId
            {
                get { return "ComprobanteBookId"; }
            }
        }
    }
}
