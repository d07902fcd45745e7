namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
    /// <summary>
    /// Header of a payment complement (CFDI "Pagos"); FieldNames gives the column of each field in its book.
    /// </summary>
    public class CLS_ComplementosPagosInfo
    {
        public class FieldNames
        {
            public virtual string Id
            {
                get { return "Num_Doc"; }
            }

            public virtual string Version
            {
                get { return "Version"; }
            }

            public virtual string OperacionId
            {
                get { return "OperacionId"; }
            }

            public virtual string OperacionBookId
            {
                get { return "OperacionBookId"; }
            }

            public virtual string OperacionGenericId
            {
                get { return "OperacionGenericId"; }
            }
        }
    }
}
