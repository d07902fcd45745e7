namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
    /// <summary>
    /// Tax totals of a payment; FieldNames gives the column of each field in its book.
    /// </summary>
    public class CLS_Impuestos
    {
        public class FieldNames
        {
            public virtual string ID
            {
                get { return "NUM_DOC"; }
            }

            public virtual string TotalImpuestosRetenidos
            {
                get { return "TotalImpuestosRetenidos"; }
            }

            public virtual string TotalImpuestosTrasladados
            {
                get { return "TotalImpuestosTrasladados"; }
            }

            public virtual string OperacionId
            {
                get { return "OperacionId"; }
            }
        }
    }
}
