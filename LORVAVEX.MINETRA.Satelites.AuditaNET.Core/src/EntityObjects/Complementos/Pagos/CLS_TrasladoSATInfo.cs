/*
 * Declares an empty SAT subclass of CLS_Traslado; all behavior comes from the base class.
 */
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.EntityObjects.Complementos.Pagos
{
    public class CLS_TrasladoSATInfo : CLS_Traslado
    {
        public CLS_TrasladoSATInfo()
        {

        }
    }
}
