namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
    /// <summary>
    /// An invoice paid by a payment; FieldNames gives the column of each field in its book.
    /// </summary>
    public class CLS_DoctoRelacionado
    {
        public class FieldNames
        {
            public virtual string ID
            {
                get { return "NUM_DOC"; }
            }

            public virtual string IdDocumento
            {
                get { return "IdDocumento"; }
            }

            public virtual string Serie
            {
                get { return "Serie"; }
            }

            public virtual string Folio
            {
                get { return "Folio"; }
            }

            public virtual string MonedaDR
            {
                get { return "MonedaDR"; }
            }

            public virtual string TipoCambioDR
            {
                get { return "TipoCambioDR"; }
            }

            public virtual string MetodoDePagoDR
            {
                get { return "MetodoDePagoDR"; }
            }

            public virtual string NumParcialidad
            {
                get { return "NumParcialidad"; }
            }

            public virtual string ImpSaldoAnt
            {
                get { return "ImpSaldoAnt"; }
            }

            public virtual string ImpPagado
            {
                get { return "ImpPagado"; }
            }

            public virtual string ImpSaldoInsoluto
            {
                get { return "ImpSaldoInsoluto"; }
            }

            public virtual string OperacionId
            {
                get { return "OperacionId"; }
            }
        }
    }
}
