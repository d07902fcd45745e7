/*
 * Maps the Impuestos record's logical field names to SAT book columns, with each property
 * returning a nested Fields constant. CLS_ComplementosPagosSATDAL exposes it as FieldName4 beside
 * BookName4, "ComplementosPagosImpuestosSAT".
 */
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.EntityObjects.Complementos.Pagos
{
    public class CLS_ImpuestosSATFieldsName : CLS_Impuestos.FieldNames
    {
        public override string ID
        {
            get
            {
                return CLS_ImpuestosSATFieldsName.Fields.ID;
            }
        }
        public override string TotalImpuestosRetenidos
        {
            get
            {
                return CLS_ImpuestosSATFieldsName.Fields.TotalImpuestosRetenidos;
            }
        }
        public override string TotalImpuestosTrasladados
        {
            get
            {
                return CLS_ImpuestosSATFieldsName.Fields.TotalImpuestosTrasladados;
            }
        }
        public override string OperacionId
        {
            get
            {
                return CLS_ImpuestosSATFieldsName.Fields.OperacionId;
            }
        }
        /// <summary>
        /// ID maps to "NUM_DOC" as in the sibling maps. The rest add "SAT", so
        /// TotalImpuestosRetenidos gives "TotalImpuestosRetenidosSAT".
        /// </summary>
        public class Fields
        {
            public const string ID = "NUM_DOC";
            public const string TotalImpuestosRetenidos = "TotalImpuestosRetenidosSAT";
            public const string TotalImpuestosTrasladados = "TotalImpuestosTrasladadosSAT";
            public const string OperacionId = "OperacionIdSAT";
        }
    }
}
