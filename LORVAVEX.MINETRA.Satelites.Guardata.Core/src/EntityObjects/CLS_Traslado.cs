namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
    /// <summary>
    /// A tax transferred on a payment; FieldNames gives the column of each field in its book.
    /// </summary>
    public class CLS_Traslado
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

            public virtual string TipoFactor
            {
                get { return "TipoFactor"; }
            }

            public virtual string TasaOCuota
            {
                get { return "TasaOCuota"; }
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
