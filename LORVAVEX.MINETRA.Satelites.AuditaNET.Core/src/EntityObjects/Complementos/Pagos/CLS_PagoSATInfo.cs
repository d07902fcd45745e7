/*
 * Declares an empty SAT subclass of CLS_Pago; state and behavior come from the base class.
 */
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.EntityObjects.Complementos.Pagos
{
    public class CLS_PagoSATInfo : CLS_Pago
    {
        public CLS_PagoSATInfo()
        {

        }
    }
}
