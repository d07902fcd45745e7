/*
 * Maps the Traslado record's logical field names to SAT book columns, with each overridden
 * property returning a nested Fields constant. CLS_ComplementosPagosSATDAL exposes it as
 * FieldName6 beside BookName6, "ComplementosPagosTrasladoSAT".
 */
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.EntityObjects.Complementos.Pagos
{
    public class CLS_TrasladoSATFieldsName : CLS_Traslado.FieldNames
    {
        public override string ID
        {
            get
            {
                return CLS_TrasladoSATFieldsName.Fields.ID;
            }
        }
        public override string Impuesto
        {
            get
            {
                return CLS_TrasladoSATFieldsName.Fields.Impuesto;
            }
        }
        public override string TipoFactor
        {
            get
            {
                return CLS_TrasladoSATFieldsName.Fields.TipoFactor;
            }
        }
        public override string TasaOCuota
        {
            get
            {
                return CLS_TrasladoSATFieldsName.Fields.TasaOCuota;
            }
        }
        public override string Importe
        {
            get
            {
                return CLS_TrasladoSATFieldsName.Fields.Importe;
            }
        }
        public override string OperacionId
        {
            get
            {
                return CLS_TrasladoSATFieldsName.Fields.OperacionId;
            }
        }
        /// <summary>
        /// ID maps to "NUM_DOC", and every other entry is the property name plus "SAT", so
        /// TasaOCuota gives "TasaOCuotaSAT". Impuesto and Importe match the column names in the
        /// Retencion map.
        /// </summary>
        public class Fields
        {
            public const string ID = "NUM_DOC";
            public const string Impuesto = "ImpuestoSAT";
            public const string TipoFactor = "TipoFactorSAT";
            public const string TasaOCuota = "TasaOCuotaSAT";
            public const string Importe = "ImporteSAT";
            public const string OperacionId = "OperacionIdSAT";
        }
    }
}
