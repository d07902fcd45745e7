/*
 * Maps the payment-complement header's logical field names to the column names used by the SAT
 * book. Each overridden property returns a constant from the nested Fields class, so code holding
 * the base FieldNames type gets these names through FieldName.
 */
using System;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.EntityObjects.Complementos.Pagos
{
    public class CLS_ComplementosPagosSATFieldsName: CLS_ComplementosPagosInfo.FieldNames
    {
        public override String Id
        {
            get
            {
                return CLS_ComplementosPagosSATFieldsName.Fields.Id;
            }
        }
        public override String Version
        {
            get
            {
                return CLS_ComplementosPagosSATFieldsName.Fields.Version;
            }
        }
        public override String OperacionId
        {
            get
            {
                return CLS_ComplementosPagosSATFieldsName.Fields.OperacionId;
            }
        }
        public override String OperacionBookId
        {
            get
            {
                return CLS_ComplementosPagosSATFieldsName.Fields.OperacionBookId;
            }
        }
        public override string OperacionGenericId
        {
            get
            {
                return CLS_ComplementosPagosSATFieldsName.Fields.OperacionGenericId;
            }
        }
        /// <summary>
        /// Every name here is the property name plus "SAT", except Id, which maps to "Num_Doc"; for
        /// example, OperacionBookId gives "OperacionBookIdSAT".
        /// </summary>
        public class Fields
        {
            public const String Id = "Num_Doc";
            public const String Version = "VersionSAT";
            public const String OperacionId = "OperacionIdSAT";
            public const String OperacionBookId = "OperacionBookIdSAT";
            public const String OperacionGenericId = "OperacionGenericIdSAT";
        }
    }
}
