using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.DataLayer
{
    /// <summary>
    /// The six books of a payment complement (header, payment, paid invoice, taxes, withholding,
    /// transfer) and the column names of each; a program gives its own books by overriding them.
    /// </summary>
    public abstract class CLS_ComplementosPagosDAL
    {
        public abstract string BookName { get; }
        public abstract string BookName2 { get; }
        public abstract string BookName3 { get; }
        public abstract string BookName4 { get; }
        public abstract string BookName5 { get; }
        public abstract string BookName6 { get; }

        public abstract CLS_ComplementosPagosInfo.FieldNames FieldName { get; }
        public abstract CLS_Pago.FieldNames FieldName2 { get; }
        public abstract CLS_DoctoRelacionado.FieldNames FieldName3 { get; }
        public abstract CLS_Impuestos.FieldNames FieldName4 { get; }
        public abstract CLS_Retencion.FieldNames FieldName5 { get; }
        public abstract CLS_Traslado.FieldNames FieldName6 { get; }
    }
}
