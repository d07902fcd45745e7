/*
 * Supplies the SAT variant of the payment-complement data layer by overriding the base class's six
 * book names and six field-name maps. Book names are fixed strings. Each FieldName property
 * returns a map object created once per DAL instance, so repeated calls on one instance return the
 * same object. The numbering pairs up: BookName2 with FieldName2 for Pago, BookName3 with
 * FieldName3 for DoctoRelacionado, and so on through Impuestos, Retencion and Traslado.
 * CLS_gMaestraSAT_BAL reads BookName2 and BookName3 to find the header tables for its report.
 */
using System.Data.SqlClient;
using DAO = LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.Clases;

using LORVAVEX.MINETRA.Satelites.Guardata.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.EntityObjects.Complementos.Pagos;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.DataLayer.Complementos.Pagos
{
    public class CLS_ComplementosPagosSATDAL : CLS_ComplementosPagosDAL
    {
        public override string BookName
        {
            get
            {
                return "ComplementosPagosSAT";
            }
        }
        public override string BookName2
        {
            get
            {
                return "ComplementosPagosPagoSAT";
            }
        }
        /// <summary>
        /// Renaming this book breaks report creation, which throws when no book with this name is
        /// found.
        /// </summary>
        public override string BookName3
        {
            get
            {
                return "ComplementosPagosDoctoRelacionadoSAT";
            }
        }
        public override string BookName4
        {
            get
            {
                return "ComplementosPagosImpuestosSAT";
            }
        }
        public override string BookName5
        {
            get
            {
                return "ComplementosPagosRetencionSAT";
            }
        }
        public override string BookName6
        {
            get
            {
                return "ComplementosPagosTrasladoSAT";
            }
        }
        /// <summary>
        /// Each map returns column names such as "NUM_DOC" from its nested Fields constants. This
        /// field is only assigned here, so every caller of FieldName shares this one instance.
        /// </summary>
        private CLS_ComplementosPagosSATFieldsName fieldNames = new CLS_ComplementosPagosSATFieldsName();
        public override DAO.CLS_ComplementosPagosInfo.FieldNames FieldName
        {
            get
            {
                return fieldNames;
            }
        }

        // - Pago
        private CLS_PagoSATFieldsName fieldNames2 = new CLS_PagoSATFieldsName();
        public override DAO.CLS_Pago.FieldNames FieldName2
        {
            get
            {
                return fieldNames2;
            }
        }

        // - DoctoRelacionado
        private CLS_DoctoRelacionadoSATFieldsName fieldNames3 = new CLS_DoctoRelacionadoSATFieldsName();
        public override DAO.CLS_DoctoRelacionado.FieldNames FieldName3
        {
            get
            {
                return fieldNames3;
            }
        }

        // - Impuestos
        private CLS_ImpuestosSATFieldsName fieldNames4 = new CLS_ImpuestosSATFieldsName();
        public override DAO.CLS_Impuestos.FieldNames FieldName4
        {
            get
            {
                return fieldNames4;
            }
        }

        //- Retencion
        private CLS_RetencionSATFieldsName fieldNames5 = new CLS_RetencionSATFieldsName();
        public override DAO.CLS_Retencion.FieldNames FieldName5
        {
            get
            {
                return fieldNames5;
            }
        }

        //- Traslado
        private CLS_TrasladoSATFieldsName fieldNames6 = new CLS_TrasladoSATFieldsName();
        public override DAO.CLS_Traslado.FieldNames FieldName6
        {
            get
            {
                return fieldNames6;
            }
        }
    }
}
