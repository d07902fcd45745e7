/*
 * Declares an empty SAT subclass of CLS_Impuestos; all behavior comes from the base class.
 */
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.EntityObjects.Complementos.Pagos
{
    public class CLS_ImpuestosSATInfo : CLS_Impuestos
    {
        public CLS_ImpuestosSATInfo()
        {

        }
    }
}
