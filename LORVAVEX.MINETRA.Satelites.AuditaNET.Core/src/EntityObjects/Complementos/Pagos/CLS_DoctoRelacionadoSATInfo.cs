/*
 * Declares an empty SAT subclass of CLS_DoctoRelacionado; all state and behavior come from the
 * base class.
 */
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.EntityObjects.Complementos.Pagos
{
    public  class CLS_DoctoRelacionadoSATInfo: CLS_DoctoRelacionado
    {
        public CLS_DoctoRelacionadoSATInfo()
        {

        }
    }
}
