/*
 * Maps the Retencion record's logical field names to SAT book columns through nested Fields
 * constants. CLS_ComplementosPagosSATDAL exposes it as FieldName5 beside BookName5,
 * "ComplementosPagosRetencionSAT".
 */
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.EntityObjects.Complementos.Pagos
{
    public class CLS_RetencionSATFieldsName : CLS_Retencion.FieldNames
    {
        public override string ID
        {
            get
            {
                return CLS_RetencionSATFieldsName.Fields.ID;
            }
        }
        public override string Impuesto
        {
            get
            {
                return CLS_RetencionSATFieldsName.Fields.Impuesto;
            }
        }
        public override string Importe
        {
            get
            {
                return CLS_RetencionSATFieldsName.Fields.Importe;
            }
        }
        public override string OperacionId
        {
            get
            {
                return CLS_RetencionSATFieldsName.Fields.OperacionId;
            }
        }
        /// <summary>
        /// The Traslado map returns the same "ImpuestoSAT" and "ImporteSAT" names for its book,
        /// BookName6; ID again maps to "NUM_DOC".
        /// </summary>
        public class Fields
        {
            public const string ID = "NUM_DOC";
            public const string Impuesto = "ImpuestoSAT";
            public const string Importe = "ImporteSAT";
            public const string OperacionId = "OperacionIdSAT";
        }
    }
}
