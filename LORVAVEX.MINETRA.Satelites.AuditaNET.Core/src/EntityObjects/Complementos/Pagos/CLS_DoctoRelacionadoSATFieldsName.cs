/*
 * Maps the related-document record's logical field names to the SAT book's column names. Each
 * overridden property of the base CLS_DoctoRelacionado.FieldNames returns a constant from the
 * nested Fields class. CLS_ComplementosPagosSATDAL hands out one instance of this map through
 * FieldName3, next to BookName3, "ComplementosPagosDoctoRelacionadoSAT". Changing a constant
 * changes the column name that every caller of that property receives.
 */
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.EntityObjects.Complementos.Pagos
{
    public class CLS_DoctoRelacionadoSATFieldsName: CLS_DoctoRelacionado.FieldNames
    {
        public override string ID
        {
            get
            {
                return CLS_DoctoRelacionadoSATFieldsName.Fields.ID;
            }
        }
        /// <summary>
        /// IdDocumento maps to its own column, "IdDocumentoSAT", not to the key column "NUM_DOC"
        /// that ID returns.
        /// </summary>
        public override string IdDocumento
        {
            get
            {
                return CLS_DoctoRelacionadoSATFieldsName.Fields.IdDocumento;
            }
        }
        public override string Serie
        {
            get
            {
                return CLS_DoctoRelacionadoSATFieldsName.Fields.Serie;
            }
        }
        public override string Folio
        {
            get
            {
                return CLS_DoctoRelacionadoSATFieldsName.Fields.Folio;
            }
        }
        public override string MonedaDR
        {
            get
            {
                return CLS_DoctoRelacionadoSATFieldsName.Fields.MonedaDR;
            }
        }
        public override string TipoCambioDR
        {
            get
            {
                return CLS_DoctoRelacionadoSATFieldsName.Fields.TipoCambioDR;
            }
        }
        public override string MetodoDePagoDR
        {
            get
            {
                return CLS_DoctoRelacionadoSATFieldsName.Fields.MetodoDePagoDR;
            }
        }
        public override string NumParcialidad
        {
            get
            {
                return CLS_DoctoRelacionadoSATFieldsName.Fields.NumParcialidad;
            }
        }
        public override string ImpSaldoAnt
        {
            get
            {
                return CLS_DoctoRelacionadoSATFieldsName.Fields.ImpSaldoAnt;
            }
        }
        public override string ImpPagado
        {
            get
            {
                return CLS_DoctoRelacionadoSATFieldsName.Fields.ImpPagado;
            }
        }
        public override string ImpSaldoInsoluto
        {
            get
            {
                return CLS_DoctoRelacionadoSATFieldsName.Fields.ImpSaldoInsoluto;
            }
        }
        public override string OperacionId
        {
            get
            {
                return CLS_DoctoRelacionadoSATFieldsName.Fields.OperacionId;
            }
        }

        #region Fields
        /// <summary>
        /// Names follow the pattern of property name plus "SAT", so ImpPagado gives "ImpPagadoSAT".
        /// ID is the exception and maps to "NUM_DOC", the same key column name used by the Pago,
        /// Impuestos, Retencion and Traslado maps.
        /// </summary>
        public class Fields
        {
            public const string ID = "NUM_DOC";
            public const string IdDocumento = "IdDocumentoSAT";
            public const string Serie = "SerieSAT";
            public const string Folio = "FolioSAT";
            public const string MonedaDR = "MonedaDRSAT";
            public const string TipoCambioDR = "TipoCambioDRSAT";
            public const string MetodoDePagoDR = "MetodoDePagoDRSAT";
            public const string NumParcialidad = "NumParcialidadSAT";
            public const string ImpSaldoAnt = "ImpSaldoAntSAT";
            public const string ImpPagado = "ImpPagadoSAT";
            public const string ImpSaldoInsoluto = "ImpSaldoInsolutoSAT";
            /// <summary>
            /// "OperacionIdSAT" is also the OperacionId column name in every other SAT map here,
            /// including the header map.
            /// </summary>
            public const string OperacionId = "OperacionIdSAT";
        }
        #endregion

    }
}
