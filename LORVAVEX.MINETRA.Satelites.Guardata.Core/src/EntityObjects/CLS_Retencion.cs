namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
    /// <summary>
    /// A tax withheld on a payment; FieldNames gives the column of each field in its book.
    /// </summary>
    public class CLS_Retencion
    {
        public class FieldNames
        {
            public virtual string ID
            {
                get { return "NUM_DOC"; }
            }

            public virtual string Impuesto
            {
                get { return "Impuesto"; }
            }

            public virtual string Importe
            {
                get { return "Importe"; }
            }

            public virtual string OperacionId
            {
                get { return "OperacionId"; }
            }
        }
    }
}
