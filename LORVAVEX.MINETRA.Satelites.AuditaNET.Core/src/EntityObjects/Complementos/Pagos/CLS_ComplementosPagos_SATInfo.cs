/*
 * Declares a SAT-specific subclass of CLS_ComplementosPagosInfo that adds no members; its empty
 * constructor leaves all state to the base class.
 */
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using System.Data.SqlClient;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.EntityObjects.Complementos.Pagos
{
    public class CLS_ComplementosPagos_SATInfo: CLS_ComplementosPagosInfo
    {
        public CLS_ComplementosPagos_SATInfo()
        {

        }
    }
}
